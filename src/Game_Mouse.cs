/*
 * A mouse walks at one unit per second to the world origin, turns there by a random multiple of 90
 * degrees, then runs straight on. When it leaves the main camera's view, or any 2D trigger touches
 * it, it asks the Game_Manager on the snake head to spawn another mouse at a screen edge and
 * destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game_Mouse : MonoBehaviour
{
    private int _randomNamber;
    private Transform target;

    private GameObject snakeHead;
    private Game_Manager scriptGameManager;

    // Start is called before the first frame update
    void Start()
    {
        target = transform;
        snakeHead = GameObject.Find("/Game/Snake/SnakeHead");
        scriptGameManager = snakeHead.GetComponent<Game_Manager>();
        StartCoroutine(MouseRunToZero());
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 point = Camera.main.WorldToViewportPoint(target.position);
        // Viewport coordinates between 0 and 1 on both axes, with the camera behind the mouse,
        // mean it is still visible.
        if (!(point.x >= 0 && point.x <= 1 &&
        point.y >= 0 && point.y <= 1 &&
        Camera.main.transform.position.z < target.position.z))
        {
            scriptGameManager.CreateMouseOnMap();
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        scriptGameManager.CreateMouseOnMap();
        Destroy(gameObject);
        
        
    }

    IEnumerator MouseRunToZero()
    {

        while (true)
        {
            // MoveTowards lands exactly on its target once within one step, so this test ends the
            // walk.
            if (gameObject.transform.position == Vector3.zero)
            {
                SwitchDirection();
                break;
            }
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, Vector3.zero, Time.deltaTime);
            yield return null;
        }
    }

    private void SwitchDirection()
    {
        // The integer form of Random.Range leaves out its upper bound, giving 1 to 4; case 4 keeps
        // the heading the mouse was spawned with.
        _randomNamber = Random.Range(1, 5);
        if (_randomNamber == 1)
        {
            gameObject.transform.Rotate(new Vector3(0, 0, 90));
        } else if (_randomNamber == 2)
        {
            gameObject.transform.Rotate(new Vector3(0, 0, 180));
        } else if (_randomNamber == 3)
        {
            gameObject.transform.Rotate(new Vector3(0, 0, 270));
        } else
        {
            gameObject.transform.Rotate(new Vector3(0, 0, 0));
        }
        StartCoroutine(MouseRunOut());
    }

    IEnumerator MouseRunOut()
    {
        while (true)
        {
            // Translate works in local space, so right follows the rotation set above.
            gameObject.transform.Translate(Vector3.right * Time.deltaTime);
            yield return null;
        }
    }
}
