/*
 * On touching a Pickup-tagged trigger, collects the pickup's value and adds it to this player's
 * health.
 */
using UnityEngine;

public class PlayerPickups : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Pickup"))
        {            
            Pickup pickup = other.GetComponent<Pickup>();
            GetComponent<PlayerHealth>().PickValue(pickup.Pick());
        }
    }
}
