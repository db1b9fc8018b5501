/*
 * Each level button stores its own number from 1 to 6 under the "Level" key in PlayerPrefs, then
 * loads the scene at build index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu_Levels : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void ButtonClassicPressed()
    {
        // The key is written before the scene load, so the value is already saved when the new
        // scene starts.
        PlayerPrefs.SetInt("Level", 1);
        SceneManager.LoadScene(2);
    }

    public void ButtonWaterPressed()
    {
        PlayerPrefs.SetInt("Level", 2);
        SceneManager.LoadScene(2);
    }

    public void ButtonCrackPressed()
    {
        PlayerPrefs.SetInt("Level", 3);
        SceneManager.LoadScene(2);
    }

    public void ButtonMousePressed()
    {
        PlayerPrefs.SetInt("Level", 4);
        SceneManager.LoadScene(2);
    }

    public void ButtonEndlessPressed()
    {
        PlayerPrefs.SetInt("Level", 5);
        SceneManager.LoadScene(2);
    }

    public void ButtonSpeedPressed()
    {
        PlayerPrefs.SetInt("Level", 6);
        SceneManager.LoadScene(2);
    }
}
