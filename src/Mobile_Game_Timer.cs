/*
 * Shows an mm:ss clock. Levels 5 and 6 count up from 00:00 without end; every other level counts
 * down from 02:00 and ends the game at zero. At the end of the countdown it saves the score
 * through the snake on the same object, saves the displayed time, and loads build index 2. The
 * snake also calls TimeForGameOverScene when it crashes, so the saved time is whatever text is
 * shown at that moment.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mobile_Game_Timer : MonoBehaviour
{
    [SerializeField] private Text _timeText;
    private float _minutes;
    private float _seconds;

    private float _time;

    private int _level;
    //script for TimeForGameOverScene


    Mobile_Game_Snake scriptMobile_Game_Snake;

    void Awake()
    {
        //PlayerPrefs Level
        _level = PlayerPrefs.GetInt("Level");
        scriptMobile_Game_Snake = gameObject.GetComponent<Mobile_Game_Snake>();
    }


    // Start is called before the first frame update
    void Start()
    {
        //Level 5 or 6             
        if (_level == 6 || _level == 5)
        {
            _minutes = 0f;
            _seconds = 0f;

            _time = 0f;

            //TimeText
            _timeText.text = string.Format("{0:00}:{1:00}", _minutes, _seconds);
            StartCoroutine(EndlessTimer());
        }
        //Levels 1, 2, 3, 4
        else
        {
            _minutes = 2f;
            _seconds = 0f;

            _time = 120f;

            //TimeText
            _timeText.text = string.Format("{0:00}:{1:00}", _minutes, _seconds);
            // The countdown's first pass runs inside Start and shows 01:59 at once. The display
            // reaches 00:00 after 119 more seconds, and the next pass ends the game, 120 seconds
            // in total.
            StartCoroutine(NormalTimer());
        }
    }

    //Level 5, 6
    IEnumerator EndlessTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            _time += 1;

            // Example: _time 75 gives 1 minute and 15 seconds, shown as 01:15.
            _minutes = Mathf.FloorToInt(_time / 60);
            _seconds = Mathf.FloorToInt(_time % 60);

            //TimeText
            _timeText.text = string.Format("{0:00}:{1:00}", _minutes, _seconds);
        }
    }


    //Level 1, 2, 3, 4
    IEnumerator NormalTimer()
    {
        while (true)
        {
            //Time <= 0
            if(_time <= 0)
            {
                //PlayerPrefs Score and time
                scriptMobile_Game_Snake.ScoreForGameOverScene();
                TimeForGameOverScene();

                //LoadScene GameOver
                SceneManager.LoadScene(2);
                yield break;
            }

            _time -= 1;

            _minutes = Mathf.FloorToInt(_time / 60);
            _seconds = Mathf.FloorToInt(_time % 60);

            //TimeText
            _timeText.text = string.Format("{0:00}:{1:00}", _minutes, _seconds);
            
            yield return new WaitForSeconds(1);
        }
    }

    //PlayerPrefs Time for GameOverScene
    public void TimeForGameOverScene()
    {
        PlayerPrefs.SetString("Time", _timeText.text);
    }

}
