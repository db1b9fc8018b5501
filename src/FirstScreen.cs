using UnityEngine;
using UnityEngine.SceneManagement;

public class FirstScreen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Input.anyKey is also true for mouse buttons. Any press loads build index 1.
        if (Input.anyKey)
        {
            SceneManager.LoadScene(1);
        }
    }
}
