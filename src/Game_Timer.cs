/*
 * Counts down from 120 seconds and shows the time as minutes and seconds. When the time runs out,
 * it ends the round through the Game_Manager on the same object, or loads the game-over scene
 * itself if there is none.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Game_Timer : MonoBehaviour
{
    public bool timerIsRunning;
    public Text timeText;

    private float timeRemaining = 120;

    private int _score;

    // Start is called before the first frame update
    void Start()
    {
        timerIsRunning = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(timerIsRunning)
        {
            if(timeRemaining > 0)
            {
                timeRemaining -= Time.deltaTime;
                DisplayTime(timeRemaining);
            } else
            {
                Debug.Log("Time has run out!");
                // Setting the time to zero and stopping the timer means the scene change is asked
                // for only once.
                timeRemaining = 0;
                timerIsRunning = false;
                ActivationGameOverScene();
            }
        }
    }

    //displaying the value of the timeRemaining in the scene
    void DisplayTime(float timeToDisplay)
    {
        // Adding one rounds the display up: 59.3 seconds left shows 01:00, and 0.4 shows 00:01.
        timeToDisplay += 1;

        float minutes = Mathf.FloorToInt(timeToDisplay / 60);
        float seconds = Mathf.FloorToInt(timeToDisplay % 60);
        timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public void ActivationGameOverScene()
    {
        Game_Manager scriptGameManager = GetComponent<Game_Manager>();
        if (scriptGameManager != null)
        {
            scriptGameManager.ActivationGameOverScene();
            return;
        }
        PlayerPrefs.SetInt("Score", _score);
        SceneManager.LoadScene(3);
    }
}
