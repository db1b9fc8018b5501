using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A one-second effect that Game_Manager.SplashWater spawns at the origin. After 0.5 s the full
/// bottle becomes the empty one and the splash appears. 0.5 s later the whole object is removed.
/// </summary>
public class Game_SplashWater : MonoBehaviour
{
    //animation of the snake sprinkling, which will work with the next objects
    [SerializeField] private GameObject bottleFull;
    [SerializeField] private GameObject bottleEmpty;
    [SerializeField] private GameObject splashWater;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SplashWaterAnimation());
    }
    
    //Update is not using
    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator SplashWaterAnimation()
    {
        //animation's lengths periods:
        //0.5f - the snake is preparing to do the animation
        //0.5f - the snake is doing the animation
        yield return new WaitForSeconds(0.5f);
        // This swap happens at the same 0.5 s mark at which Game_Manager takes off the 5 points.
        bottleFull.SetActive(false);
        bottleEmpty.SetActive(true);
        splashWater.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

}
