using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    private int _score;
    [SerializeField] private Text textScore;
    // Start is called before the first frame update
    void Start()
    {
        // Reads the score saved by Game_Manager. If the key was never saved, GetInt returns 0.
        _score = PlayerPrefs.GetInt("Score");
        textScore.text = ": " + _score.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Any key or mouse button starts a new game at build index 1.
        if (Input.anyKey)
        {
            SceneManager.LoadScene(1);
        }
    }
}
