using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grid-step snake on a UI RectTransform. Once a second the head moves 100 units, and only the last
/// listed body segment is moved, into the cell the head just left.
/// </summary>
public class Test_2 : MonoBehaviour
{
    private bool escapePressed;
    private bool playerCanPressMovementButtons;
    [SerializeField] private GameObject onePrefab1;
    [SerializeField] private GameObject onePrefab2;


    [SerializeField] private GameObject snakeBody1;
    [SerializeField] private GameObject snakeBody2;
    private List<GameObject> bodyOfSnake;

    private RectTransform rtrHead;

    /// <summary>
    /// Direction codes used by the buttons and the step loop: 1 up, 2 down, 3 right, 4 left.
    /// </summary>
    private int currentDirectionOfHeadMovement;
    private int directionOfHeadMovementFromButtons;
    private int moveX;
    private int moveY;

    private RectTransform lastPositionOfHead2;
    private Vector3 lastPositionOfHead;

    private RectTransform lastPartOfSnake;






    // Start is called before the first frame update
    void Start()
    {
        escapePressed = false;
        playerCanPressMovementButtons = true;
        bodyOfSnake = new List<GameObject>();

        bodyOfSnake.Add(snakeBody1);
        bodyOfSnake.Add(snakeBody2);

        rtrHead = gameObject.GetComponent<RectTransform>();

        // Starts heading right, which matches moveX = 100 and moveY = 0 below.
        currentDirectionOfHeadMovement = 3;
        directionOfHeadMovementFromButtons = 3;
        moveX = 100;
        moveY = 0;
        

        StartCoroutine(Movement());
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // A second Escape press quits. Every press starts its own 0.5 s reset, so an older
            // reset can clear the flag early.
            if (escapePressed)
            {
                Application.Quit();
            } else
            {
                escapePressed = true;
            }

            StartCoroutine(EscapeBoolFalse());
        }

    }

    IEnumerator EscapeBoolFalse()
    {
        yield return new WaitForSeconds(0.5f);
        escapePressed = false;
    }
    //preventing the player from pressing movement buttons while 
    //there is a movement of a certain prefab

    //Let the player press buttons
    IEnumerator Movement()
    {
        while (true)
        {
            playerCanPressMovementButtons = false;
                //do not let the player press buttons
                //otherwise, it will conflict with the already given commands
            lastPositionOfHead = rtrHead.localPosition;
                //save the position of the head
                //then set the segment to that position
            currentDirectionOfHeadMovement = directionOfHeadMovementFromButtons;
                //so that the second segment repeats the direction of the head with a delay in one second
            rtrHead.localPosition += new Vector3(moveX, moveY, 0);
                //movement starts
            lastPartOfSnake = bodyOfSnake[bodyOfSnake.Count - 1].GetComponent<RectTransform>();
            // The last segment takes the head's previous cell. With the two preset segments, only
            // snakeBody2 ever moves.
            lastPartOfSnake.localPosition = lastPositionOfHead;

            // Buttons stay open for the whole 1 s wait. Only the last press before the next step
            // counts.
            playerCanPressMovementButtons = true;
                //allow the player to move

            //and the second segment begins to move in the same way, but with a delay of one second
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Each button sets the pending direction, the step vector and the head rotation. The move
    /// itself happens at the next Movement step.
    /// </summary>
    public void ButttonUp()
    {
        // The reversal check uses the direction applied at the last step, not the pending one.
        if (currentDirectionOfHeadMovement != 2 && playerCanPressMovementButtons)
        {
            //segment are allow to move only up/right/left (but not 
            //to the opposite direction), because the snake will
            //collide to himself
            directionOfHeadMovementFromButtons = 1; //1 - движется вверх
            moveX = 0;
            moveY = 100;
            rtrHead.localRotation = Quaternion.Euler(0, 0, 90); //поворот головы
        }
    }

    public void ButttonDown()
    {
        if (currentDirectionOfHeadMovement != 1 && playerCanPressMovementButtons)
        {

            directionOfHeadMovementFromButtons = 2;
            moveX = 0;
            moveY = -100;
            rtrHead.localRotation = Quaternion.Euler(0, 0, -90); //поворот головы
        }
    }

    public void ButttonRight()
    {
        if (currentDirectionOfHeadMovement != 4 && playerCanPressMovementButtons)
        {

            directionOfHeadMovementFromButtons = 3;
            moveX = 100;
            moveY = 0;
            rtrHead.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    public void ButttonLeft()
    {
        if (currentDirectionOfHeadMovement != 3 && playerCanPressMovementButtons)
        {

            directionOfHeadMovementFromButtons = 4; //4 - движется налево
            moveX = -100;
            moveY = 0;
            rtrHead.localRotation = Quaternion.Euler(0, 0, 180);
        }
    }
}
