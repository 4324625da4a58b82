/*
 * Destroys its whole GameObject as soon as the component awakes.
 */
using UnityEngine;

public class DestroyOnAwake : MonoBehaviour
{
    void Awake()
    {
        Destroy(gameObject);
    }
}
