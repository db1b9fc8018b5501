/*
 * Shows the score and the time text that the snake and timer saved in PlayerPrefs before game
 * over. Its buttons load build index 0, or replay build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mobile_GameOver : MonoBehaviour
{
    private int _score;
    [SerializeField] private Text textScore;

    private string _time;
    [SerializeField] private Text textTime;

    void Start()
    {
        //PlayerPrefs Score and Time
        _score = PlayerPrefs.GetInt("Score");
        textScore.text = _score.ToString();
        _time = PlayerPrefs.GetString("Time");
        textTime.text = _time;
    }

    public void ButtonMenuPressed()
    {
        SceneManager.LoadScene(0);
    }

    public void ButtonReplayPressed()
    {
        SceneManager.LoadScene(1);
    }
}
