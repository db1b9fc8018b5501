/*
 * Main menu. Each mode button stores a level from 1 to 6 under "Level" and loads build index 1,
 * where the snake, timer and level manager read that value in Awake. Pressing Escape twice within
 * half a second quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mobile_Menu : MonoBehaviour
{
    private bool escapePressed;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //Escape
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // A second press while the flag is set quits. Each press also starts its own
            // 0.5-second reset, so only presses closer together than that count as a double press.
            if (escapePressed == true)
            {
                ButtonExitPressed();
            }
            else
            {
                escapePressed = true;
            }

            StartCoroutine(EscapeBoolFalse());
        }
    }

    //Escape
    private IEnumerator EscapeBoolFalse()
    {
        yield return new WaitForSeconds(0.5f);
        escapePressed = false;
    }


    //Level manager
    public void ButtonClassicPressed()
    {
        //PlayerPrefs Level
        PlayerPrefs.SetInt("Level", 1);

        // The level must be saved before loading, because the game scene's scripts read it in
        // Awake.
        SceneManager.LoadScene(1);
    }

    public void ButtonWaterPressed()
    {
        //PlayerPrefs Level
        PlayerPrefs.SetInt("Level", 2);

        SceneManager.LoadScene(1);
    }

    public void ButtonCrackPressed()
    {
        //PlayerPrefs Level
        PlayerPrefs.SetInt("Level", 3);

        SceneManager.LoadScene(1);
    }

    public void ButtonMousePressed()
    {
        //PlayerPrefs Level
        PlayerPrefs.SetInt("Level", 4);

        SceneManager.LoadScene(1);
    }

    public void ButtonEndlessPressed()
    {
        //PlayerPrefs Level
        PlayerPrefs.SetInt("Level", 5);

        SceneManager.LoadScene(1);
    }

    public void ButtonSpeedPressed()
    {
        //PlayerPrefs Level
        PlayerPrefs.SetInt("Level", 6);

        SceneManager.LoadScene(1);
        print("Button Speed Pressed");
    }

    public void ButtonExitPressed()
    {
        Application.Quit();
    }
}
