/*
 * Removes the pickup as soon as any 2D trigger touches it.
 */
using UnityEngine;

public class Game_Pickup : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(gameObject);
    }
}
