/*
 * Holds a skybox name on a ground object and has no other behaviour.
 */
using UnityEngine;

public class Ground : MonoBehaviour
{
    public string skyboxName;
}
