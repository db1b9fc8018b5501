/*
 * Removes the spray on any trigger contact except with a water pickup clone.
 */
using UnityEngine;

public class Mobile_Game_Pickup_Spray : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.name != "Pickup Water(Clone)")
        {
            Destroy(gameObject);
        }
    }
}
