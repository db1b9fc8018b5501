/*
 * Shows elapsed play time as mm:ss in a UI text by counting whole seconds in a coroutine. When
 * speedLevel is set, it also lowers speedOfSnake on the Game_Snake on the same object every ten
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game_TimerForEndless : MonoBehaviour
{
    [SerializeField] private Text _timeText;

    private float _minutes, _seconds, _time;

    public bool speedLevel;
    Game_Snake scriptGameSnake;

    void Start()
    {
        _minutes = 0;
        _seconds = 0;
        _time = 0;
        _timeText.text = $"{_minutes:00}:{_seconds:00}";

        StartCoroutine(TimerRun());

        if (speedLevel)
        {
            scriptGameSnake = GetComponent<Game_Snake>();
            StartCoroutine(IncreaseSpeedOfSnake());
        }
    }

    void Update()
    {
    }

    IEnumerator TimerRun()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            _time++;
            // Example: a _time of 125 gives 2 minutes and 5 seconds, shown as 02:05.
            _minutes = Mathf.FloorToInt(_time / 60);
            _seconds = Mathf.FloorToInt(_time % 60);

            _timeText.text = string.Format("{0:00}:{1:00}", _minutes, _seconds);
        }
    }

    IEnumerator IncreaseSpeedOfSnake()
    {
        while (true)
        {
            // The first cut happens right away, before any wait, and cuts stop once the value is
            // below 0.1.
            if (scriptGameSnake.speedOfSnake >= 0.1f)
            {
                scriptGameSnake.speedOfSnake -= 0.05f;
            }

            yield return new WaitForSeconds(10f);
        }
    }
}
