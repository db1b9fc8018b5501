using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Runs one play session: the score, pickup spawning and the hazards chosen by the saved "Level"
/// value.
/// </summary>
public class Game_Manager : MonoBehaviour
{
    [SerializeField] GameObject pickup; //prefab for pickup
    [SerializeField] GameObject pickupWater; //prefab for pickup water
    [SerializeField] GameObject prefabSplashWater; //prefab for splash water
    [SerializeField] GameObject textEffectMinusScore; //animation text of minus score for Splash Water
    private Animator animatorMinusScore; //animator of text MinusScore (above)

    [SerializeField] GameObject _crack;
    [SerializeField] GameObject _mouse;

    private int _score; //extra points
    [SerializeField] private Text textScore; //text information of extra points (_score)

    private Game_Timer scriptTimer;
    private Game_TimerForEndless scriptTimerForEndless;

    private int _level; //seems level

    private void Awake()
    {
        // Read in Awake so _level is already set when Start picks the level setup.
        _level = PlayerPrefs.GetInt("Level");
    }

    // Start is called before the first frame update
    void Start()
    {
        animatorMinusScore = textEffectMinusScore.GetComponent<Animator>();
        _score = 0;
        textScore.text = _score.ToString();
        PlayerPrefs.SetInt("Score", _score); //in case if the level is interrupted, _score = 0 and it is saved for the next transition to the "end of game" scene
        
        //changed position of the first pickup
        int x = Random.Range(-8, 6);
        int y = Random.Range( 4, -5);
        //creating the first prefab with extra points
        Instantiate(pickup, new Vector3(x, y, 0), Quaternion.identity);

        // Levels 1-4 use the 120 s Game_Timer. Levels 5 and 6 use Game_TimerForEndless with
        // speedLevel off or on. Any other value enables no timer.
        if (_level == 1)
        {
            //activates a timer for levels with a time limit
            scriptTimer = GetComponent<Game_Timer>();
            scriptTimer.enabled = true;
            scriptTimer.timerIsRunning = true;
        } else if (_level == 2)
        {
            scriptTimer = GetComponent<Game_Timer>();
            scriptTimer.enabled = true;
            scriptTimer.timerIsRunning = true;
            StartCoroutine(Water());
        } else if (_level == 3)
        {
            scriptTimer = GetComponent<Game_Timer>();
            scriptTimer.enabled = true;
            scriptTimer.timerIsRunning = true;
            CreateCrackOnMap();
        } else if (_level == 4)
        {
            scriptTimer = GetComponent<Game_Timer>();
            scriptTimer.enabled = true;
            scriptTimer.timerIsRunning = true;
            CreateMouseOnMap();
        } else if (_level == 5)
        {
            scriptTimerForEndless = GetComponent<Game_TimerForEndless>();
            scriptTimerForEndless.enabled = true;
            scriptTimerForEndless.speedLevel = false;
        } else if (_level == 6)
        {
            scriptTimerForEndless = GetComponent<Game_TimerForEndless>();
            scriptTimerForEndless.enabled = true;
            scriptTimerForEndless.speedLevel = true;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        { 
            print("test animation");
            animatorMinusScore.Play("TextMinusScore");
        }
    }

    public void PickupWasEarned()
    {
        // Each pickup is worth 10 points and is replaced by a new one at once.
        _score += 10;
        textScore.text = _score.ToString();

        //changed position of next pickup
        int x = Random.Range(-8, 6);
        int y = Random.Range(4, -5);
        Instantiate(pickup, new Vector3(x, y, 0), Quaternion.identity);
    }
    public void MouseWasEarned()
    {
        // A mouse is worth 50 points. Game_Mouse spawns the next mouse itself.
        _score += 50;
        textScore.text = _score.ToString();
    }

    //generates droplets of water
    IEnumerator Water()
    {
        // Runs for the whole scene: one new drop every 5 s. Each drop removes itself after 4 s.
        while(true)
        {
        int x = Random.Range(-5, 9);
        int y = Random.Range(4, -5);
        Instantiate(pickupWater, new Vector3(x, y, 0), Quaternion.identity);

        yield return new WaitForSeconds(5f);
        }
        
    }

    //runs when the snake eat a drop of water
    public void SplashWater()
    {
        // A drop costs nothing unless the score is above 5. For example, 10 becomes 5, while 5
        // stays 5.
        if (_score > 5)
        {
            //creating prefab with the animation of sprinkling of the snake
            Instantiate(prefabSplashWater, new Vector3(0f, 0f, 0f), Quaternion.identity);
            StartCoroutine(SplashWaterLogic());
        }
    }

    //running during the animation of the snake sprinkling
    IEnumerator SplashWaterLogic()
    {
        // The 0.5 s wait matches the moment Game_SplashWater empties the bottle.
        yield return new WaitForSeconds(0.5f);
        
            _score -= 5;
            textScore.text = _score.ToString();

            //creating a text window with an animation of deducting points from the total points of the game
            //for that purpose there is the Animator component in the game's scene
            animatorMinusScore.Play("TextMinusScore");
        
    }

    private void CreateCrackOnMap()
    {
        _crack.SetActive(true);
        // Integer Random.Range excludes the upper bound, so x here is 2 or 3.
        _crack.transform.position = new Vector3(Random.Range(2, 4), Random.Range(3, -4), 0);
    }

    /// <summary>
    /// Called at the start of level 4 and whenever a mouse leaves or is touched, so one mouse
    /// replaces the last. Random.Range(1, 5) gives 1-4, which picks one of four edge spots. Each
    /// rotation points the mouse's local right toward the origin.
    /// </summary>
    public void CreateMouseOnMap()
    {
        int x = Random.Range(1, 5);
        if (x == 1)
        {
            Instantiate(_mouse, new Vector3(0f, 5f, 0f), Quaternion.Euler(0f, 0f, -90f));
        } else if (x == 2)
        {
            Instantiate(_mouse, new Vector3(0f, -5f, 0f), Quaternion.Euler(0f, 0f, 90f));
        } else if (x == 3)
        {
            Instantiate(_mouse, new Vector3(6f, 0f, 0f), Quaternion.Euler(0f, 0f, 180f));
        } else
        {
            Instantiate(_mouse, new Vector3(-9, 0f, 0f), Quaternion.identity);
        }
        
    }

    public void ActivationGameOverScene()
    {
        // Saves the final score before loading the game-over scene at build index 3.
        PlayerPrefs.SetInt("Score", _score);
        SceneManager.LoadScene(3);
    }

}
