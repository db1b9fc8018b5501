using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grid snake moving one world unit per tick, with speedOfSnake seconds between ticks. Each tick
/// the head jumps into the selection box and a new body part appears on the cell it left. Without
/// eating, the oldest part is removed and the tail takes its cell. After eating, the oldest part
/// stays, so the snake grows by one.
/// </summary>
public class Game_Snake : MonoBehaviour
{
    public GameObject manager; //game manager

    private Game_Manager scriptGameManager; //script with game's logics
    private bool canChangeDirection; //variable for control buttons
    private bool eating;
    /// <summary>
    /// Direction codes 1 up, 2 down, 3 right, 4 left, shared with previousHeadDirection and
    /// currentHeadDirection.
    /// </summary>
    private int stateOfDirection;
    private Vector3 _lastPositionOfHead;
    private List<GameObject> bodyOfSnake;

    public GameObject tailOfSnake;
    public GameObject firstPartOfBody;
    public GameObject effectOfSelectionBox;

    /// <summary>
    /// Equal previous and current values give a straight part. Different values give a corner.
    /// </summary>
    private int previousHeadDirection;
    private int currentHeadDirection;

    private GameObject bufferForNewPartOfSnakeBody;
    private GameObject bufferForLastPartOfSnakeBody;

    private GameObject currentImageForPartOfBodyAfterHeadMoving; //current prefab of new body`s part
    /// <summary>
    /// Order: 0-3 are straight up, down, right, left; 4-11 are corners. CheckForNeededTailDirection
    /// matches the clone names, so the prefabs must stay named PartOfBody_0 to PartOfBody_11.
    /// </summary>
    [SerializeField] private GameObject[] prefabsOfBody; //set of body prefabs
    /// <summary>
    /// Needs at least four sprites. Indices 0-3 are used.
    /// </summary>
    [SerializeField] private Sprite[] spritesOfTail;
    private SpriteRenderer srOfTail;

    [SerializeField] private GameObject prefabWithSprayAnimation; //prefab for every animation, but there is only one animation - 
                                                                  //spray animation, which was created after eating a pickup (with extra points)
                                                                  //or a mouse

    //the level of difficulty, given that extra points
    //and the speed of the snake changes with the change of the game's level
    //from "Very easy" to "Very hard"
    public float speedOfSnake;

    // Start is called before the first frame update
    void Start()
    {
        // Public field, but Start sets it to 0.5 s per tick regardless of the inspector value.
        speedOfSnake = 0.5f;
        srOfTail = tailOfSnake.GetComponent<SpriteRenderer>();
        // Index 2 is the straight right part, matching the initial direction 3.
        currentImageForPartOfBodyAfterHeadMoving = prefabsOfBody[2];
        previousHeadDirection = 3;
        currentHeadDirection = 3;
        eating = false;
        canChangeDirection = true;
        scriptGameManager = gameObject.GetComponent<Game_Manager>();
        stateOfDirection = 3; //snake will move to the right on the first tact
        bodyOfSnake = new List<GameObject>();

        //first part of body (just under the snake's head): preset, because the first tact of
        //snake movement must be clear at a given time and without unforeseen changes in direction
        bodyOfSnake.Add(firstPartOfBody);

        StartCoroutine(SnakeMovement());
    }

    // Update is called once per frame
        //controlling buttons, which change the direction of snake's movement
    void Update()
    {   
        // One accepted turn per tick. SnakeMovement reopens input at the end of each tick. A
        // refused reverse press reopens it at once.
        if(canChangeDirection)
        {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            canChangeDirection = false;
            // Reversal is checked against stateOfDirection, the latest accepted turn, not the
            // head's actual last move.
            if (stateOfDirection != 2)
            {
                effectOfSelectionBox.transform.position = gameObject.transform.position + Vector3.up;
                    //the player has a visual selection on where the snake will turn - 
                    //it looks like a green box
                    //under the direction where the player wants to send the snake
                stateOfDirection = 1; //1- snake should move to up
                previousHeadDirection = currentHeadDirection; //previous direction of head (before pressing buttons)
                currentHeadDirection = 1; //new direction of snake's head

            } else
            { //snake should not move to the opposite direction, because there is a collision with itself
                canChangeDirection = true; //if the player presses the buttons one after one, the game should
                //not have blocked buttons
            }
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            canChangeDirection = false;
            if (stateOfDirection != 1)
            {
                effectOfSelectionBox.transform.position = gameObject.transform.position + Vector3.down;
                stateOfDirection = 2;
                previousHeadDirection = currentHeadDirection;
                currentHeadDirection = 2;
            }
            else
            {
                canChangeDirection = true;
            }
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            canChangeDirection = false;
            if (stateOfDirection != 4)
            {
                effectOfSelectionBox.transform.position = gameObject.transform.position + Vector3.right;
                stateOfDirection = 3;
                previousHeadDirection = currentHeadDirection;
                currentHeadDirection = 3;
            }
            else
            {
                canChangeDirection = true;
            }
        } 
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            canChangeDirection = false;
            if (stateOfDirection != 3)
            {
                effectOfSelectionBox.transform.position = gameObject.transform.position + Vector3.left;
                stateOfDirection = 4;
                previousHeadDirection = currentHeadDirection;
                currentHeadDirection = 4;
            }
            else
            {
                canChangeDirection = true;
            }
        }
        else
        {
            // Runs every frame while turns are open. A turn is therefore drawn as a corner once,
            // and later ticks draw straight parts.
            previousHeadDirection = currentHeadDirection;
        }
        }
    }

    //if the snake eat one of pickups or drop of water
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Matching is by name. The prefabs must keep the names "Pickup", "Bottle Water" and
        // "Mouse", and Instantiate adds "(Clone)".
        if (collision.name ==  "Pickup(Clone)")
        {
            var transformOfPickup = collision.transform;
            //create the prefab of spray animation in the place of the pickup with extra points
            Instantiate(prefabWithSprayAnimation, transformOfPickup.position, Quaternion.identity);
            // Read by the next tick, which keeps the oldest part, so the length grows by one.
            eating = true;
            scriptGameManager.PickupWasEarned(); //INCREASE EXTRA POINTS OF THE GAME
        }
        else if (collision.name == "Bottle Water(Clone)")
        {
            scriptGameManager.SplashWater(); //DECREASE EXTRA POINTS
        }
        else if (collision.name == "Mouse(Clone)")
        {
            Transform transformOfMouse = collision.transform;
            Instantiate(prefabWithSprayAnimation, transformOfMouse.position, Quaternion.identity);
            eating = true;
            scriptGameManager.MouseWasEarned();
        }
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Any non-trigger collision ends the game. Pickups, drops and mice reach the snake through
        // triggers instead.
        scriptGameManager.ActivationGameOverScene(); //the end of the game: transfer to the third scene of the game - "Game Over"
    }

    IEnumerator SnakeMovement()
    {
        while(true)
        {
        // Order matters: save the old head cell, move the head into the box, then place the box
        // one unit ahead. The new part goes on the saved cell.
        _lastPositionOfHead = gameObject.transform.position;
        gameObject.transform.position = effectOfSelectionBox.transform.position;
            //depending on the direction of movement of the head
        if (stateOfDirection == 1)
        {
                //snake moving is the following string:
                //0 0 0 <- head = selection box of player for next position
                //the head has already moved, so player has to press a new button before the beginning of a next movement
                //if player does not press button, the snake repeat its previous direction 
            //the head was turned
            gameObject.transform.rotation = Quaternion.Euler(0, 0, 90);
                //set a selection box on a new position, if the player doesn`t press a new button
            effectOfSelectionBox.transform.position = gameObject.transform.position + Vector3.up;
        } else if (stateOfDirection == 3)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
            effectOfSelectionBox.transform.position = gameObject.transform.position + Vector3.right;
        } else if(stateOfDirection == 2)
        {
                //before snake`s movement
                //head is currently standing and receives a new position in this script method
                //gameObject - snake head
            gameObject.transform.rotation = Quaternion.Euler(0, 0, -90);
            effectOfSelectionBox.transform.position = gameObject.transform.position + Vector3.down;
        } else if(stateOfDirection == 4)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, 0, 180);
            effectOfSelectionBox.transform.position = gameObject.transform.position + Vector3.left;
        }

        // Must run before a part is created, since both branches instantiate
        // currentImageForPartOfBodyAfterHeadMoving.
        PartOfBodySelectionAccordingToHeadDirection(); //choosing next body`s part image according to new head position
                                            //this information is used inside Coroutine method to draw new part of body

        //eating == bool variable (true, если snake eat somethimg with extra points
        if(eating)
        {
                //the snake has eaten the pickup
                //pickup, it's changing the overall length of the worm
            //pickup was eated in method OnTriggerEnter2D method
            eating = false;
             //+1 snake`s part
                //at the last place of the head should be repeat new part of body
             GameObject newPartOfBody = Instantiate(currentImageForPartOfBodyAfterHeadMoving, _lastPositionOfHead, Quaternion.identity);
            // Index 0 is the part nearest the head and the last element is the oldest. Nothing is
            // removed on this tick.
            bodyOfSnake.Insert(0, newPartOfBody); //list of elements will add +1 element (+1 part of body)
                canChangeDirection = true; //allow the player to change the direction of movement in this tact of game
                    //even if the player has changed the direction there are no changes yet, because
                    //the head of the snake has not yet moved to a new position (at a place of the selection box)
            //END OF THIS TACT of game
        } else
        {
            //new tact of movement without pickups
            //change color of snake`s tail according to the state of movement of the second element of list (first part of body is a tail)
            //sprites of all possible positions of the tail are set in the inspector 
            //in the Game_Snake class`s object at the scene

            NewMovementSystem();

            //allow player to change direction of head`s position during the first part of the tact
            //in that case the player see the difference (the selection box moves to correct position)
            //and the head of the snake made a new movement
            //and new changes will be make during the next tact
            canChangeDirection = true;
        }
        //END of single movement of the snake (1 tact)
        yield return new WaitForSeconds(speedOfSnake);
        }
    }

    private void NewMovementSystem()
    {
        // Insert one part, then remove the oldest, so the length stays the same. Example: [B1]
        // becomes [N, B1]; B1 is destroyed and removed, leaving [N], with the tail on B1's old
        // cell.
        bufferForNewPartOfSnakeBody = Instantiate(currentImageForPartOfBodyAfterHeadMoving);
        bufferForNewPartOfSnakeBody.transform.position = _lastPositionOfHead;
        bodyOfSnake.Insert(0, bufferForNewPartOfSnakeBody);
        bufferForLastPartOfSnakeBody = bodyOfSnake[bodyOfSnake.Count - 1];

        // The tail sprite comes from the part being removed, so the tail shows the direction that
        // part had.
        CheckForNeededTailDirection();

        // The position is read before Destroy, while the part still exists.
        tailOfSnake.transform.position = bufferForLastPartOfSnakeBody.transform.position;
            //the tail and the last part of the body (which is disappear) changes their position together
            //after the last part of snake`s body disappear, the tail takes a disappear part's place
       
        Destroy(bufferForLastPartOfSnakeBody); //remove the last element of the body (it will replaced with the tail)
            //snake`s eating the pickup must change the direction of the tail AFTER pickup`s eating (not before)
        //The next instruction should be after the destroy() command, because the count of list will be +1 bigger,
        //and in this case the last element of the list is a new just created part of body
        //that`s why the list of the game incorrectly handle such situation
        //after the new part of body was created at the place of the former head and the former head changed its place to the empty
        //selection box
        bodyOfSnake.RemoveAt(bodyOfSnake.Count - 1);
    }
    private void CheckForNeededTailDirection()
    {
        // Straight parts map to sprites 0-3, and each corner maps to one of them. An unlisted
        // name, such as the preset firstPartOfBody, keeps the current sprite.
        if (bufferForLastPartOfSnakeBody.name ==  "PartOfBody_0(Clone)")
        {
            srOfTail.sprite = spritesOfTail[0];
        } else if (bufferForLastPartOfSnakeBody.name == "PartOfBody_1(Clone)")
        {
            srOfTail.sprite = spritesOfTail[1];
        } else if (bufferForLastPartOfSnakeBody.name == "PartOfBody_2(Clone)")
        {
            srOfTail.sprite = spritesOfTail[2];
        } else if (bufferForLastPartOfSnakeBody.name == "PartOfBody_3(Clone)")
        {
            srOfTail.sprite = spritesOfTail[3];
        } else if (bufferForLastPartOfSnakeBody.name == "PartOfBody_4(Clone)")
        {
            srOfTail.sprite = spritesOfTail[0];
        } else if (bufferForLastPartOfSnakeBody.name == "PartOfBody_5(Clone)")
        {
            srOfTail.sprite = spritesOfTail[3];
        } else if (bufferForLastPartOfSnakeBody.name == "PartOfBody_6(Clone)")
        {
            srOfTail.sprite = spritesOfTail[0];
        } else if (bufferForLastPartOfSnakeBody.name == "PartOfBody_7(Clone)")
        {
            srOfTail.sprite = spritesOfTail[2];
        } else if (bufferForLastPartOfSnakeBody.name == "PartOfBody_8(Clone)")
        {
            srOfTail.sprite = spritesOfTail[2];
        } else if (bufferForLastPartOfSnakeBody.name == "PartOfBody_9(Clone)")
        {
            srOfTail.sprite = spritesOfTail[1];
        } else if (bufferForLastPartOfSnakeBody.name == "PartOfBody_10(Clone)")
        {
            srOfTail.sprite = spritesOfTail[1];
        } else if (bufferForLastPartOfSnakeBody.name == "PartOfBody_11(Clone)")
        {
            srOfTail.sprite = spritesOfTail[3];
        }
    }

    private void PartOfBodySelectionAccordingToHeadDirection()
    {
        // Any direction pair not listed, such as a reversal, keeps the previously chosen prefab.
        if(previousHeadDirection == 1 && currentHeadDirection == 1)
        {
            //vertical
            currentImageForPartOfBodyAfterHeadMoving = prefabsOfBody[0];
        } else if(previousHeadDirection == 2 && currentHeadDirection == 2)
        {
            //downwards vertical
            currentImageForPartOfBodyAfterHeadMoving = prefabsOfBody[1];
        } else if(previousHeadDirection == 3 && currentHeadDirection == 3)
        {
            //horizontal
            currentImageForPartOfBodyAfterHeadMoving = prefabsOfBody[2];
        } else if(previousHeadDirection == 4 && currentHeadDirection == 4)
        {
            //horizontal left
            currentImageForPartOfBodyAfterHeadMoving = prefabsOfBody[3];
        } else if(previousHeadDirection == 3 && currentHeadDirection == 1)
        {
            //head was moved to the: right -> up
            //      0 0 0
            //        0 \
            //        0 0 
            //        0 0
            currentImageForPartOfBodyAfterHeadMoving = prefabsOfBody[4];
        } else if(previousHeadDirection == 2 && currentHeadDirection == 4)
        {
            //head goes from: down -> left
            //          0 0
            //          0 0
            //          / 0
            //        0 0 0
            currentImageForPartOfBodyAfterHeadMoving = prefabsOfBody[5];
        } else if(previousHeadDirection == 4 && currentHeadDirection == 1)
        {
            // 000 -> /
            //        0
            //        0
            currentImageForPartOfBodyAfterHeadMoving = prefabsOfBody[6];
        } else if(previousHeadDirection == 2 && currentHeadDirection == 3)
        {
            //---0
            //   |0
            //   |0
            currentImageForPartOfBodyAfterHeadMoving = prefabsOfBody[7];
        } else if(previousHeadDirection == 1 && currentHeadDirection == 3)
        {
            //  000---
            //  0
            //  0
            currentImageForPartOfBodyAfterHeadMoving = prefabsOfBody[8];
        } else if(previousHeadDirection == 4 && currentHeadDirection == 2)
        {
            //     |0
            //    /0
            //  000
            currentImageForPartOfBodyAfterHeadMoving = prefabsOfBody[9];
        } else if(previousHeadDirection == 3 && currentHeadDirection == 2)
        {
            //0 0 0
            //  | 0
            //  | 0
            currentImageForPartOfBodyAfterHeadMoving = prefabsOfBody[10];
        } else if(previousHeadDirection == 1 && currentHeadDirection == 4)
        {
            //0
            //0 ----
            //0/
            currentImageForPartOfBodyAfterHeadMoving = prefabsOfBody[11];
        }
    }

    //Control buttons (another)
    public void ButttonUp()
    {
        // The on-screen buttons follow the same rules as the arrow keys. The per-frame sync of
        // previousHeadDirection is done only in Update.
        if (canChangeDirection)
        {
            canChangeDirection = false;
            if (stateOfDirection != 2)
            {
                effectOfSelectionBox.transform.position = gameObject.transform.position + Vector3.up;
                stateOfDirection = 1;
                previousHeadDirection = currentHeadDirection;
                currentHeadDirection = 1;
            }
            else
            { 
                canChangeDirection = true;
            }
        }
    }

    public void ButttonDown()
    {
        if (canChangeDirection)
        {
            canChangeDirection = false;
            if (stateOfDirection != 1)
            {
                effectOfSelectionBox.transform.position = gameObject.transform.position + Vector3.down;
                stateOfDirection = 2;
                previousHeadDirection = currentHeadDirection;
                currentHeadDirection = 2;
            }
            else
            {
                canChangeDirection = true;
            }
        }
    }

    public void ButttonLeft()
    {
        if (canChangeDirection)
        {
            canChangeDirection = false;
            if (stateOfDirection != 3)
            {
                effectOfSelectionBox.transform.position = gameObject.transform.position + Vector3.left;
                stateOfDirection = 4;
                previousHeadDirection = currentHeadDirection;
                currentHeadDirection = 4;
            }
            else
            {
                canChangeDirection = true;
            }
        }
    }

    public void ButttonRight()
    {
        if (canChangeDirection)
        {
            canChangeDirection = false;
            if (stateOfDirection != 4)
            {
                effectOfSelectionBox.transform.position = gameObject.transform.position + Vector3.right;
                stateOfDirection = 3;
                previousHeadDirection = currentHeadDirection;
                currentHeadDirection = 3;
            }
            else
            {
                canChangeDirection = true;
            }
        }
    }
}
