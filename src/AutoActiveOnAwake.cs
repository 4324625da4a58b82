/*
 * On awake, activates every GameObject in the assigned array; a null array is skipped.
 */
using UnityEngine;

public class AutoActiveOnAwake : MonoBehaviour
{
    public GameObject[] gameObjects;

    void Awake()
    {
        if (gameObjects != null)
        {
            foreach (var obj in gameObjects)
            {
                obj.SetActive(true);
            }
        }
    }
}
