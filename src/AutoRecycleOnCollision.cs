/*
 * Deactivates this object when it collides with a collider that has any of the listed tags.
 */
using UnityEngine;

public class AutoRecycleOnCollision : MonoBehaviour 
{
    public string[] collisonTags;

    void OnCollisionEnter(Collision coll)
    {
        for (int i = 0; i < collisonTags.Length;i++ )
        {
            if(coll.collider.CompareTag(collisonTags[i]))
            {
                gameObject.SetActive(false);
            }
        }
    }
}
