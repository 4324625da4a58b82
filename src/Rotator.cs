/*
 * Spins its object by speed degrees per second; the default is 360 around x.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public Vector3 speed = new Vector3(360, 0, 0);

    void Update()
    {
        transform.Rotate(speed * Time.deltaTime);
    }
}
