/*
 * Runs the snake. A coroutine moves the head one 100-unit cell per tick in the last accepted
 * button direction. After the move it either drags the tail segment into the head's old cell or,
 * after eating, adds a new segment there. Pickup triggers change the score and set an eating flag
 * that the next tick consumes. Any solid collision saves score and time and loads build index 2.
 * On level 6 the tick interval also shrinks over time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mobile_Game_Snake : MonoBehaviour
{
    //Level
    private int _level;
    //Timer
    Mobile_Game_Timer scriptMobile_Game_Timer;

    //Score
    private int _score;
    [SerializeField] private Text textScore;
    /// <summary>
    /// Set by the first Escape press and cleared 0.5 seconds later. A second press while it is set
    /// returns to the menu.
    /// </summary>
    private bool escapePressed;


    private bool playerCanPressMovementButtons;


    //Body of snake
    [SerializeField] private GameObject snakeEmpty;
    [SerializeField] private GameObject snakeBody1;
    [SerializeField] private GameObject snakeBody2;

    /// <summary>
    /// Index 0 is the segment directly behind the head and the last index is the tail. The list
    /// starts with the two scene segments and only grows, so it always holds at least two entries,
    /// which the tail sprite code needs.
    /// </summary>
    private List<GameObject> bodyOfSnake;
    /// <summary>
    /// Both this array and imagesForStatesOfSnakeBody are indexed by the 0..5 body-piece value, so
    /// each needs six entries in the same order.
    /// </summary>
    [SerializeField] private GameObject[] prefabsOfBody;


    //Snake movement
    private RectTransform rtrHead;

    /// <summary>
    /// Direction codes used throughout this class: 1 up, 2 down, 3 right, 4 left.
    /// </summary>
    private int previousDirectionOfHeadMovement;
    private int currentDirectionOfHeadMovement;
    /// <summary>
    /// The pending direction set by the buttons; it is copied into currentDirectionOfHeadMovement
    /// at the start of the next tick.
    /// </summary>
    private int directionOfHeadMovementFromButtons;

    /// <summary>
    /// Head offset and rotation for each tick, matching directionOfHeadMovementFromButtons. The
    /// buttons set all three together, and only the next tick applies them.
    /// </summary>
    private int moveX;
    private int moveY;
    private int rotateZ;

    /// <summary>
    /// Seconds between ticks. Awake overwrites any inspector value with 1.0.
    /// </summary>
    [SerializeField] private float _speedMovement;


    /// <summary>
    /// The head's position before the current tick's move; the moved tail or the new segment is
    /// placed here.
    /// </summary>
    private Vector3 lastPositionOfHead;
    private RectTransform lastPartOfSnake;
    private RectTransform newPartOfBody;

    private GameObject bufferForList1;
    private GameObject bufferForList2;

    /// <summary>
    /// Set by a spray or mouse contact and cleared by the next tick, which then grows the snake by
    /// one instead of moving the tail.
    /// </summary>
    private bool eating;

    /// <summary>
    /// The body piece chosen from the previous and current directions: 0 vertical, 1 horizontal, 2
    /// to 5 the four corner pieces.
    /// </summary>
    private int whichPartOfTheBodyAccordingToTheDirectionOfMovement;

    //Animation
    [SerializeField] private Sprite[] imagesForStatesOfSnakeBody;

    //Buffer for ChangeLastPartOfBodyToImageOfTail()
    private Image imageBufferForBufferForList;
    [SerializeField] private Sprite[] imagesOfTail;

    //Pickups
    [SerializeField] private GameObject border;
    private Mobile_Game_Level_Manager scriptMobile_Game_Level_Manager;

    [SerializeField] private GameObject prefabSpraySmoke;

    //Bottle water effect
    [SerializeField] private Animation effectBottleWaterSplash;


    void Awake()
    {
        _speedMovement = 1.0f;
        //PlayerPrefs Level
        _level = PlayerPrefs.GetInt("Level");

        //If level is 6 increase speed
        if(_level == 6)
        {
            // _speedMovement must be set before this coroutine starts. Its first pass runs at once
            // and subtracts 0.02, so level 6 begins at 0.98 seconds.
            StartCoroutine(IncreasSpeedPerSeconds());
        }
        scriptMobile_Game_Timer = gameObject.GetComponent<Mobile_Game_Timer>();
    }

    void Start()
    {
        eating = false;

        escapePressed = false;

        playerCanPressMovementButtons = true;

        //Body of snake
        bodyOfSnake = new List<GameObject>();
        bodyOfSnake.Add(snakeBody1);
        bodyOfSnake.Add(snakeBody2);

        //Snake movement
        rtrHead = gameObject.GetComponent<RectTransform>();

        // Starts moving right, matching moveX 100, so the first tick is a straight horizontal move
        // and Left is refused until the snake turns.
        previousDirectionOfHeadMovement = 3;
        currentDirectionOfHeadMovement = 3;
        directionOfHeadMovementFromButtons = 3;

        moveX = 100;
        moveY = 0;

        // Started only after the body list and head transform exist, because the coroutine's first
        // tick runs inside this call.
        StartCoroutine(MovementOfHead());


        //Pickups
        scriptMobile_Game_Level_Manager = border.GetComponent<Mobile_Game_Level_Manager>();

        _score = 0;
        //textScore
        textScore.text = _score.ToString();
    }

    private void Update()
    {
        //Escape
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // A second Escape within 0.5 seconds of the previous one loads the menu. Each press
            // starts its own reset coroutine.
            if (escapePressed == true)
            {
                ButttonEscape();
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

    //Movement
    private IEnumerator MovementOfHead()
    {
        while (true)
        {
            playerCanPressMovementButtons = false;

            // Order matters. The old head position and the direction pair are captured before the
            // head moves, and the body piece is computed before the body step that uses it.
            lastPositionOfHead = rtrHead.localPosition;
            previousDirectionOfHeadMovement = currentDirectionOfHeadMovement;
            // Shifts both directions each tick. For example, moving right (3) and then pressing Up
            // gives previous 3 and current 1 on the next tick, which selects corner piece 2.
            currentDirectionOfHeadMovement = directionOfHeadMovementFromButtons;

            rtrHead.localPosition = rtrHead.localPosition + new Vector3(moveX, moveY, 0);
            rtrHead.localRotation = Quaternion.Euler(0, 0, rotateZ);


            checkDirectionForNewPartOfBodyAccordingPreviousAndCurrentDirectionsOfHead();



            //If snake is eating
            if (eating == true)
            {
                // eating is cleared before growing, so each tick adds at most one segment, even if
                // two pickups were touched during one interval.
                eating = false;
                MovementOfBodyIfEating();
            }
            //If snake is not eating
            else
            {
                MovementOfBodyWithoutEating();
            }


            playerCanPressMovementButtons = true;

            // Re-read on every loop, so level 6's shrinking interval takes effect at the next
            // wait.
            yield return new WaitForSeconds(_speedMovement);
        }
    }


    //Movement of body if snake is not eating
    private void MovementOfBodyWithoutEating()
    {
        //Move the last part of List "bodyOfSnake" to the old position of head
        lastPartOfSnake = bodyOfSnake[bodyOfSnake.Count - 1].GetComponent<RectTransform>();
        lastPartOfSnake.localPosition = lastPositionOfHead;
        //Move the last part of List "bodyOfSnake" to the first position in this List
        bufferForList1 = bodyOfSnake[bodyOfSnake.Count - 1];
        // Example: with body [A, B] and B as the tail, B moves into the head's old cell and the
        // list becomes [B, A]. A is then the tail, and every other segment keeps its cell.
        bodyOfSnake.RemoveAt(bodyOfSnake.Count - 1);
       
        //Change animation direction of list
        bodyOfSnake.Insert(0, bufferForList1);
        imageBufferForBufferForList = bufferForList1.GetComponent<Image>();

        // Only the moved segment gets a new sprite, chosen from this tick's direction pair; the
        // other segments keep the sprites they got when they were at the front.
        if (whichPartOfTheBodyAccordingToTheDirectionOfMovement == 0)
        {
            //bodyOfSnake vertical
            imageBufferForBufferForList.sprite = imagesForStatesOfSnakeBody[0];
        }
        else if (whichPartOfTheBodyAccordingToTheDirectionOfMovement == 1)
        {
            //bodyOfSnake horizontal
            imageBufferForBufferForList.sprite = imagesForStatesOfSnakeBody[1];
        }
        else if (whichPartOfTheBodyAccordingToTheDirectionOfMovement == 2)
        {
            //bodyOfSnake turn right
            imageBufferForBufferForList.sprite = imagesForStatesOfSnakeBody[2];
        }
        else if (whichPartOfTheBodyAccordingToTheDirectionOfMovement == 3)
        {
            //bodyOfSnake turn up
            imageBufferForBufferForList.sprite = imagesForStatesOfSnakeBody[3];
        }
        else if (whichPartOfTheBodyAccordingToTheDirectionOfMovement == 4)
        {
            //bodyOfSnake turn left
            imageBufferForBufferForList.sprite = imagesForStatesOfSnakeBody[4];
        }
        else
        {
            // Index 5 covers the remaining turns, up then left and right then down.
            imageBufferForBufferForList.sprite = imagesForStatesOfSnakeBody[5];
        }


        //Change sprite attribute for the last part (tail) of snake
        ChangeLastPartOfBodyToImageOfTail();
    }

    //Movement of body if snake is eatting
    private void MovementOfBodyIfEating()
    {
        // Grows by inserting a new prefab instance, parented to snakeEmpty, at the front. The tail
        // does not move, so the snake is one cell longer after this tick.
        if (whichPartOfTheBodyAccordingToTheDirectionOfMovement == 0)
        {
            //bodyOfSnake vertical
            bodyOfSnake.Insert(0, Instantiate(prefabsOfBody[0], snakeEmpty.transform));
        }
        else if (whichPartOfTheBodyAccordingToTheDirectionOfMovement == 1)
        {
            //bodyOfSnake horizontal
            bodyOfSnake.Insert(0, Instantiate(prefabsOfBody[1], snakeEmpty.transform));
        }
        else if (whichPartOfTheBodyAccordingToTheDirectionOfMovement == 2)
        {
            //bodyOfSnake turn right
            bodyOfSnake.Insert(0, Instantiate(prefabsOfBody[2], snakeEmpty.transform));
        }
        else if (whichPartOfTheBodyAccordingToTheDirectionOfMovement == 3)
        {
            //bodyOfSnake turn up
            bodyOfSnake.Insert(0, Instantiate(prefabsOfBody[3], snakeEmpty.transform));
        }
        else if (whichPartOfTheBodyAccordingToTheDirectionOfMovement == 4)
        {
            //bodyOfSnake turn left
            bodyOfSnake.Insert(0, Instantiate(prefabsOfBody[4], snakeEmpty.transform));
        }
        else
        {
            bodyOfSnake.Insert(0, Instantiate(prefabsOfBody[5], snakeEmpty.transform));
        }


        //Move new part of bodyOfSnake to the last position of head
        newPartOfBody = bodyOfSnake[0].GetComponent<RectTransform>();
        // Placed in the head's old cell, the same cell a moved tail would take.
        newPartOfBody.localPosition = lastPositionOfHead;
    }

    //Crash and eatting
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Unity names instances "<prefab name>(Clone)", so these checks depend on the pickup
        // prefabs keeping their names.
        if (collision.name == "Pickup Spray(Clone)")
        {
            //Crash with Spray
            //Spawn new Spray
            eating = true;
            // A replacement spray spawns at once; the eaten spray removes itself through its own
            // trigger handler.
            scriptMobile_Game_Level_Manager.SpawnPickupsSpray();

            //Spray smoke after car wash
            Instantiate(prefabSpraySmoke, gameObject.transform);

            //Score
            _score += 10;
            textScore.text = _score.ToString();
        }
        else if(collision.name == "Pickup Mouse(Clone)")
        {
            //Crash with Mouse
            eating = true;
            // Eating a mouse spawns a spray, not a mouse; mice come only from the level manager's
            // 6-second loop.
            scriptMobile_Game_Level_Manager.SpawnPickupsSpray();

            //Spray smoke after car wash
            Instantiate(prefabSpraySmoke, gameObject.transform);

            //Score
            _score += 30;
            textScore.text = _score.ToString();
        }
        else if(collision.name == "Pickup Water(Clone)" && _score > 0)
        {
            //Crash with Water
            _score += -5;
            textScore.text = _score.ToString();
            effectBottleWaterSplash.Play();
        }
    }

    //Crash border
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //PlayerPrefs Score and time
        scriptMobile_Game_Timer.TimeForGameOverScene();
        // Score and time are saved before LoadScene so the game-over scene can read them in its
        // Start.
        ScoreForGameOverScene();

        //Crash with Border
        //LoadScene GameOver
        SceneManager.LoadScene(2);
    }

    //Direction for new Part of Body
    private void checkDirectionForNewPartOfBodyAccordingPreviousAndCurrentDirectionsOfHead()
    {
        //Cond_1
        if (currentDirectionOfHeadMovement == 1 && previousDirectionOfHeadMovement == 1)
        {
            // Pairs are (previous, current). (1,1) and (2,2) give the vertical piece 0; (3,3) and
            // (4,4) give the horizontal piece 1.
            whichPartOfTheBodyAccordingToTheDirectionOfMovement = 0;
            return;
        }


        //Cond_2
        if (currentDirectionOfHeadMovement == 2 && previousDirectionOfHeadMovement == 2)
        {
            whichPartOfTheBodyAccordingToTheDirectionOfMovement = 0;
            return;
        }


        //Cond_3
        if (currentDirectionOfHeadMovement == 3 && previousDirectionOfHeadMovement == 3)
        {
            whichPartOfTheBodyAccordingToTheDirectionOfMovement = 1;
            return;
        }


        //Cond_4
        if (currentDirectionOfHeadMovement == 4 && previousDirectionOfHeadMovement == 4)
        {
            whichPartOfTheBodyAccordingToTheDirectionOfMovement = 1;
            return;
        }


        //Cond_5
        if (currentDirectionOfHeadMovement == 1 && previousDirectionOfHeadMovement == 3)
        {
            // Turns that join the same two cell sides share an index. Right then up, and down then
            // left, both join the left and top sides and give 2.
            whichPartOfTheBodyAccordingToTheDirectionOfMovement = 2;
            return;
        }


        //Cond_6
        if (currentDirectionOfHeadMovement == 4 && previousDirectionOfHeadMovement == 2)
        {
            whichPartOfTheBodyAccordingToTheDirectionOfMovement = 2;
            return;
        }


        //Cond_7
        if (currentDirectionOfHeadMovement == 3 && previousDirectionOfHeadMovement == 2)
        {
            // Down then right, and left then up, both join the top and right sides and give 3.
            whichPartOfTheBodyAccordingToTheDirectionOfMovement = 3;
            return;
        }


        //Cond_8
        if (currentDirectionOfHeadMovement == 1 && previousDirectionOfHeadMovement == 4)
        {
            whichPartOfTheBodyAccordingToTheDirectionOfMovement = 3;
            return;
        }


        //Cond_9
        if (currentDirectionOfHeadMovement == 3 && previousDirectionOfHeadMovement == 1)
        {
            // Up then right, and left then down, both join the bottom and right sides and give 4.
            whichPartOfTheBodyAccordingToTheDirectionOfMovement = 4;
            return;
        }


        //Cond_10
        if (currentDirectionOfHeadMovement == 2 && previousDirectionOfHeadMovement == 4)
        {
            whichPartOfTheBodyAccordingToTheDirectionOfMovement = 4;
            return;
        }

        // Any other pair, such as up then left or right then down (bottom and left sides), gives
        // 5.
        whichPartOfTheBodyAccordingToTheDirectionOfMovement = 5;
    }

    //Change sprite attribute for the last part (tail) of snake
    private void ChangeLastPartOfBodyToImageOfTail()
    {
        bufferForList1 = bodyOfSnake[bodyOfSnake.Count - 1];
        imageBufferForBufferForList = bufferForList1.GetComponent<Image>();

        // Needs at least two segments; the list starts with two and never shrinks.
        bufferForList2 = bodyOfSnake[bodyOfSnake.Count - 2];

        // The tail sprite points by where its neighbour lies in world space. A neighbour to the
        // right uses imagesOfTail[2], to the left [3], and above [0]; otherwise [1] is used. x is
        // tested before y.
        if (bufferForList1.transform.position.x < bufferForList2.transform.position.x)
        {
            imageBufferForBufferForList.sprite = imagesOfTail[2];
            print("State of tail: Right");
        }
        else if (bufferForList1.transform.position.x > bufferForList2.transform.position.x)
        {
            imageBufferForBufferForList.sprite = imagesOfTail[3];
            print("State of tail: Left");
        }
        else if (bufferForList1.transform.position.y < bufferForList2.transform.position.y)
        {
            imageBufferForBufferForList.sprite = imagesOfTail[0];
            print("State of tail: Up");
        }
        else
        {
            imageBufferForBufferForList.sprite = imagesOfTail[1];
            print("State of tail: Down");
        }
    }

    //Level 6
    private IEnumerator IncreasSpeedPerSeconds()
    {
        // Lowers the interval by 0.02 every 2 seconds while it is above 0.1. From 1.0 that takes
        // about 45 steps, roughly 90 seconds.
        while (_speedMovement > 0.1f)
        {
            _speedMovement -= 0.02f;
            yield return new WaitForSeconds(2);
        }
    }


    //Control
    //Buttons
    public void ButttonUp()
    {
        // Refuses the reverse of the direction of the last completed tick. Several presses within
        // one interval are all checked against that same direction, and the last accepted press
        // wins.
        if(currentDirectionOfHeadMovement != 2 && playerCanPressMovementButtons == true)
        {
            directionOfHeadMovementFromButtons = 1;

            moveX = 0;
            moveY = 100;

            rotateZ = 90;
        }
    }

    public void ButttonDown()
    {
        if (currentDirectionOfHeadMovement != 1 && playerCanPressMovementButtons == true)
        {
            directionOfHeadMovementFromButtons = 2;

            moveX = 0;
            moveY = -100;

            rotateZ = -90;
        }
    }

    public void ButttonRight()
    {
        if (currentDirectionOfHeadMovement != 4 && playerCanPressMovementButtons == true)
        {
            directionOfHeadMovementFromButtons = 3;

            moveX = 100;
            moveY = 0;

            rotateZ = 0;
        }
    }

    public void ButttonLeft()
    {
        if (currentDirectionOfHeadMovement != 3 && playerCanPressMovementButtons == true)
        {
            directionOfHeadMovementFromButtons = 4;

            moveX = -100;
            moveY = 0;

            rotateZ = 180;
        }
    }


    //Escape
    public void ButttonEscape()
    {
        //LoadScene Menu
        SceneManager.LoadScene(0);
    }

    //PlayerPrefs Score for GameOver Scene
    public void ScoreForGameOverScene()
    {
        // Called on a crash and by the timer when the countdown ends; the game-over scene reads
        // this key.
        PlayerPrefs.SetInt("Score", _score);
    }
}
