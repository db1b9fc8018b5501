/*
 * A reduced head controller for trying out the controls. Every 4 seconds the head moves one
 * 100-unit cell in the direction of the last accepted button press. Unlike the game snake, a
 * button press rotates the head at once instead of on the next step. Pressing Escape twice within
 * half a second quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Test_1 : MonoBehaviour
{
    private bool escapePressed;


    private bool playerCanPressMovementButtons;


    [SerializeField] private GameObject onePrefab1;
    [SerializeField] private GameObject onePrefab2;
    [SerializeField] private GameObject snakeBody1;
    [SerializeField] private GameObject snakeBody2;

    private List<GameObject> bodyOfSnake;
    private RectTransform rtrHead;
    private int currentDirectionOfHeadMovement;
    private int directionOfHeadMovementFromButtons;
    private int moveX;
    private int moveY;

    // Start is called before the first frame update
    void Start()
    {
        escapePressed = false;

        playerCanPressMovementButtons = true;

        bodyOfSnake = new List<GameObject>();
        bodyOfSnake.Add(snakeBody1);
        bodyOfSnake.Add(snakeBody2);

        rtrHead = gameObject.GetComponent<RectTransform>();
        // Direction starts as right, so the first step keeps it and a reverse press is refused.
        currentDirectionOfHeadMovement = 3;
        directionOfHeadMovementFromButtons = 3;
        moveX = 100;
        moveY = 0;

        StartCoroutine(Movement());
    }

    // Update is called once per frame
    void Update()
    {
        //Escape
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // A second press while the flag is set quits; each press starts its own 0.5-second
            // reset.
            if (escapePressed == true)
            {
                Application.Quit();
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
    private IEnumerator Movement()
    {
        while (true)
        {
            playerCanPressMovementButtons = false;

            // The pending choice becomes the current direction before the move, so the buttons'
            // reverse checks compare against the step just taken.
            currentDirectionOfHeadMovement = directionOfHeadMovementFromButtons;

            rtrHead.localPosition = rtrHead.localPosition + new Vector3(moveX, moveY, 0);

            playerCanPressMovementButtons = true;

            yield return new WaitForSeconds(4);
        }
    }


    //Control
    //Buttons
    public void ButttonUp()
    {
        // Each button refuses its opposite of the last step's direction, using the codes 1 up, 2
        // down, 3 right, 4 left; Up is refused after a step down.
        if(currentDirectionOfHeadMovement != 2 && playerCanPressMovementButtons == true)
        {
            directionOfHeadMovementFromButtons = 1;

            moveX = 0;
            moveY = 100;
            // The rotation changes at the press while the move waits for the next step, so the
            // head can face its new way for up to 4 seconds before moving.
            rtrHead.localRotation = Quaternion.Euler(0, 0, 90);
        }
    }

    public void ButttonDown()
    {
        if (currentDirectionOfHeadMovement != 1 && playerCanPressMovementButtons == true)
        {
            directionOfHeadMovementFromButtons = 2;

            moveX = 0;
            moveY = -100;
            rtrHead.localRotation = Quaternion.Euler(0, 0, -90);
        }
    }

    public void ButttonRight()
    {
        if (currentDirectionOfHeadMovement != 4 && playerCanPressMovementButtons == true)
        {
            directionOfHeadMovementFromButtons = 3;

            moveX = 100;
            moveY = 0;
            rtrHead.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    public void ButttonLeft()
    {
        if (currentDirectionOfHeadMovement != 3 && playerCanPressMovementButtons == true)
        {
            directionOfHeadMovementFromButtons = 4;

            moveX = -100;
            moveY = 0;
            rtrHead.localRotation = Quaternion.Euler(0, 0, 180);
        }
    }
}
