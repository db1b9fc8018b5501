/*
 * Removes the water pickup on its first trigger contact of any kind.
 */
using UnityEngine;

public class Mobile_Game_Pickup_Water : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(gameObject);
    }

}
