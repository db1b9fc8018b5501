/*
 * Removes the smoke effect once animationFinished becomes true, polling every 0.1 seconds. This
 * class never sets that flag itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mobile_Game_Spray_Smoke : MonoBehaviour
{
    [SerializeField] private bool animationFinished;

    private void Start()
    {
        //Destroy after
        StartCoroutine(CheckForFinishOfAnimation());
    }

    private IEnumerator CheckForFinishOfAnimation()
    {
        while (true)
        {
            if(animationFinished == true)
            {
                Destroy(gameObject);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
