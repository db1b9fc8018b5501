/*
 * Moves a mouse pickup right in bursts and removes it on any trigger contact. Each second starts a
 * burst of six 20-unit steps 0.1 seconds apart, so the mouse advances 120 units per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mobile_Game_Pickup_Mouse : MonoBehaviour
{
    private RectTransform rtrMouse;

    private int counter;

    void Start()
    {
        rtrMouse = gameObject.GetComponent<RectTransform>();

        StartCoroutine(MouseStartMovement());
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        //destroy
        print("Triggered by: " + collision.name);
        Destroy(gameObject);
    }

    private IEnumerator MouseStartMovement()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            // Resetting the shared counter is enough, because a burst ends after about 0.6
            // seconds, before the next reset.
            counter = 0;
            StartCoroutine(MouseChangePosition());
        }

    }

    private IEnumerator MouseChangePosition()
    {
        while (counter < 6)
        {
            counter++;
            rtrMouse.localPosition = rtrMouse.localPosition + new Vector3(20, 0, 0);

            yield return new WaitForSeconds(0.1f);
        }
    }

}
