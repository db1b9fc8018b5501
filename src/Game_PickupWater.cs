using UnityEngine;

public class Game_PickupWater : MonoBehaviour
{
    private float timeRemaining;

    void Start()
    {
        // A 4 s lifetime, shorter than the 5 s spawn interval in Game_Manager.
        timeRemaining = 4;
    }

    void Update()
    {
        //when the time runs out, eliminate the drop of water, that was unchanged for a long time
        timeRemaining -= Time.deltaTime;

        if (timeRemaining <= 0)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // An eaten drop vanishes at once. The point loss is handled by Game_Snake and
        // Game_Manager.
        Destroy(gameObject);
    }
}
