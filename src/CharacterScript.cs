using UnityEngine;
//THIS CLASS CONTROL THE MOVEMENT OF THE CHARACTER (AND THE POSITION)
//WE CAN USE PLATFORMS TOUCH BASED OR PC BASED (KEYBOARD) BASED, CHECK THE
//INSPECTOR FOR CHARACTER AND SET THE VALUE.
public class CharacterScript : MonoBehaviour
{
    /// <summary>
    /// Picks keyboard or touch input; the touch path needs all joystick and sprite references
    /// assigned.
    /// </summary>
    public bool useTouch = false;
    private int currentLevel;
	//ESP: MAX SPEED ASSIGNED AS BASE SPEED FOR THE CHARACTER
	public float maxSpeed = 10f;
    public float jumpForce = 700f;
	public Transform groundCheck;
	public LayerMask whatIsGround;


    //ESP: OBJECT SCREEN FADER
    public ScreenFaderInOut screenFader;
    //CONTROL SPRITE FOR BUTTON JUMP
    public GameObject jumpObject;
    //CONTROL SPRITE FOR LEFT OBJECT
    public GameObject leftObject;
    //CONTROL SPRITE FOR RIGHT OBJECT
    public GameObject rightObject;
    //CONTROL SPRITE FOR MENU OBJECT
    public GameObject menuObject;
    //CONTROL SPRITE FOR RELOAD OBJECT
    public GameObject reloadObject;


    //ESP: TOUCH CONTROL FOR JUMP
    public JoystickSprite jumpButton;
    //ESP: TOUCH CONTROL FOR LEFT 
    public JoystickSprite leftButton;
    //ESP: TOUCH CONTROL FOR RIGHT
    public JoystickSprite rightButton;
    //ESP: TOUCH CONTROL FOR MENU
    public JoystickSprite menuButton;
    //ESP: TOUCH CONTROL FOR RELOAD
    public JoystickSprite reloadButton;

    //ESP: INSTANCE VARIABLE FOR THE MOVING DIRECTION
    public float move;

    //SOUNDS FOR JUMP AND DOUBLE JUMP
    public AudioClip jumpSound;
    public AudioClip doubleJumpSound;
    AudioClip internalJumpSound;

    //ESP: COUNT VARIABLES FOR CHECKING THE TAP COUNT OF THE JOYSTICKS
    int jumpCount;
    int menuCount;
    int leftCount;
    int rightCount;

    //ESP: INSTANCE VARIABLE FOR THE ANIMATOR
    private Animator anim;
    //ESP: GROUND CHECK BOOLEAN
	private bool grounded = false;
    //ESP: CHECK IF DOUBLE JUMP IS ENABLED
    bool doubleJump = false;
   
    //ESP: KNOW WHICH WAY THE CHARACTER IS FACING
    private bool facingRight = true;
    //ESP: GROUND RADIUS
	float groundRadius = 0.2f;

    //ESP: EST METHOD TO START OBJECTS
	void Start ()
    {
        //ESP: GET THE ANIMATOR
        anim = GetComponent<Animator>();
        // The level that R or the reload button restarts is read from PlayerPrefs, not from the
        // loaded scene.
        currentLevel = PlayerPrefs.GetInt("CurrentLevel");
	}

    //ESP: TEST GUI METHOD, NO IMPLEMENTATION INTENDED
    void OnGUI()
    {
        
    }

    //ESP: FIXED UPDATE OBJECT
	void FixedUpdate ()
    {
        //ESP: ISGROUNDED?
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
        
        //ESP: SET INSTANCE VARIABLE TO HANDLE THE ISGROUNDED BOOLEAN
		anim.SetBool("Ground", grounded);
        //ESP: SET THE Y SPEED ACCORDING TO VELOCITY
        anim.SetFloat("vSpeed", rigidbody2D.velocity.y);

        //ESP: IF THE CHARACTER IS GROUNDED, RESET THE DOUBLEJUMP INSTANCE VARIABLE TO FALSE
        if(grounded)
        {
            doubleJump = false;
        }

        //ESP: IF TOUCH IS NOT USED, USE KEYBOARD
        if (!useTouch)
        {
            // Input is read on the physics step so the velocity set below uses the latest move.
            MovePlayer();
        }
        else //ELSE, USE TOUCH
        {
            MovePlayerTouch();
        }

        //ESP: IF THE CHARACTER WANTS TO GO RIGHT, BUT THE CHARACTER IS NOT FACING RIGHT, FLIP HIM
        if (move > 0 && !facingRight)
        {
            Flip();
        }
        //ESP: IF THE CHARACTER WANTS TO GO LEFT, BUT THE CHARACTER IS NOT FACING LEFT, FLIP HIM
        else if (move < 0 && facingRight)
        {
            Flip();
        }
	}

    //ESP: MOVE PLAYER BASED ON TOUCH
    void MovePlayerTouch()
    {
        //ESP: IF THE CHARACTER IS DEAD
        if(anim.GetBool("Dead"))
        {
            //ESP: SET THE MOVE TO 0
            move = 0;

            //ESP: DISABLE ALL THE LEFT, RIGHT AND JUMP BUTTONS
            leftObject.guiTexture.enabled = false;
            // On death the movement buttons are hidden; only menu and reload stay usable.
            rightObject.guiTexture.enabled = false;
            jumpObject.guiTexture.enabled = false;

            //ESP: IF THE RELOAD OBJECT CONTROL TOUCH IS FIRED
            if (reloadButton.IsFingerDown())
            {
                // Reload works only while the reloadButton component is enabled.
                if (reloadButton.enabled == true)
                {
                    //ESP: DISABLE THE MENU OBJECT CONTROL AND THE RELOAD OBJECT CONTROL
                    menuObject.guiTexture.enabled = false;
                    reloadObject.guiTexture.enabled = false;
                    //ESP: END THE SCENE AND RETURN TO CURRENT LEVEL
                    screenFader.EndScene(currentLevel);
                }
            }
            //ESP: IF THE MENU OBJECT CONTROL TOUCH IS FIRED
            else if (menuButton.IsFingerDown())
            {
                //ESP: DISABLE THE MENU OBJECT CONTROL AND THE RELOAD OBJECT CONTROL
                menuObject.guiTexture.enabled = false;
                reloadObject.guiTexture.enabled = false;
                //ESP: END THE SCENE AND RETURN TO MAIN MENU
                screenFader.EndScene(0);
            }
        }
        //ESP: IF THE CHARACTER IS NOT DEAD
        else
        {
            //IF THE LEFT BUTTON IS PRESSED
            if(leftButton.IsFingerDown())
            {
                //ESP: RESET THE LEFT BUTTON AND THE RIGHT BUTTON
                leftButton.ResetJoystick();
                // Resetting both sticks each step makes direction buttons act as held states, with
                // left winning over right.
                rightButton.ResetJoystick();
                //ESP: SET THE MOVE VALUE TO -1 ON THE X COORDINATE
                move = -1;
            }
            //IF THE RIGHT BUTTON IS PRESSED
            else if (rightButton.IsFingerDown())
            {
                //ESP: RESET THE RIGHT BUTTON AND THE LEFT BUTTON
                rightButton.ResetJoystick();
                leftButton.ResetJoystick();
                //ESP: SET THE MOVE VALUE TO 1 ON THE X COORDINATE
                move = 1;
            }
            //IF THE MENU BUTTON IS CLICKED
            else if(menuButton.IsFingerDown())
            {
                //ESP: TURN OFF ALL THE SPRITES IN THE SCREEN
                menuObject.guiTexture.enabled = false;
                leftObject.guiTexture.enabled = false;
                rightObject.guiTexture.enabled = false;
                jumpObject.guiTexture.enabled = false;
                reloadObject.guiTexture.enabled = false;

                //ESP: END THE SCENE AND RETURN TO THE MAIN MENU
                screenFader.EndScene(0);
            }
            //ESP: IF NOTHING IS PRESSED, RESET BOTH JOYSTICKS
            else
            {
                leftButton.ResetJoystick();
                rightButton.ResetJoystick();
                // With no button held, the character stops at once and does not slide.
                move = 0;
            }

            //ESP: ASSIGN THE TAPCOUNT OF THE BUTTONS IN LOCAL VALUES
            leftCount = leftButton.tapCount;
            // These counts are stored but not read anywhere here.
            rightCount = rightButton.tapCount;
            menuCount = menuButton.tapCount;

            
        }
        //ESP: SET THE VALUE OF THE IN TAPCOUNT THE RESPECTIVE VALUES OF TAPCOUNT
        leftCount = leftButton.tapCount;

        //ESP: SET THE INSTANCE VARIABLE OF ANIMATOR TO ABSOLUTE FOR CHECKING SPEED VALUE
        anim.SetFloat("Speed", Mathf.Abs(move));
        //ESP: SET THE VELOCITY ON THE VECTOR, ON HORIZONTAL USE MOVE.
        rigidbody2D.velocity = new Vector2(move * maxSpeed, rigidbody2D.velocity.y);
    }

    //ESP: MOVE PLAYER BASED ON KEYBOARD
    void MovePlayer()
    {
        //ESP: IF THE CHARACTER IS DEAD, DONT ALLOW MOVEMENT
        if (anim.GetBool("Dead"))
        {
            // While dead, horizontal velocity is zeroed each step, leaving only vertical motion.
            move = 0;

            leftObject.guiTexture.enabled = false;
            rightObject.guiTexture.enabled = false;
            jumpObject.guiTexture.enabled = false;

        }
        //ELSE THE CHARACTER IS NOT DEAD, ALLOW THE MOVEMENT
        else
        {
            //ESP: GET MOVEMENT FROM KEYBOARD
            move = Input.GetAxis("Horizontal");
        }

        //ESP: SET THE INSTANCE VARIABLE OF ANIMATOR TO ABSOLUTE FOR CHECKING SPEED VALUE
        anim.SetFloat("Speed", Mathf.Abs(move));
        //ESP: SET THE VELOCITY ON THE VECTOR, ON HORIZONTAL USE MOVE.
        rigidbody2D.velocity = new Vector2(move * maxSpeed, rigidbody2D.velocity.y);

    }

    void Update()
    {
        if (!grounded)
        {
            // Any jump started in the air plays the double-jump sound.
            internalJumpSound = doubleJumpSound;
        }
        else
        {
            internalJumpSound = jumpSound;
        }

        //ESP: IF WE WANT TO USE KEYBOARD JUMP, IT WILL CHECK ALL THE TIME OR UNTIL WE CLICK THE JUMP BUTTON
        if (!useTouch)
        {
            // Keyboard jump is read in Update so GetButtonDown presses are not missed between
            // physics steps.
            PlayerJump();

            //ESP: IF THE "P" KEY IS PRESSED
            if (Input.GetKeyDown(KeyCode.P))
            {
                //ESP: TURN OFF ALL THE SPRITES IN THE SCREEN
                menuObject.guiTexture.enabled = false;
                leftObject.guiTexture.enabled = false;
                rightObject.guiTexture.enabled = false;
                jumpObject.guiTexture.enabled = false;
                reloadObject.guiTexture.enabled = false;

                //ESP: END THE SCENE AND GO TO THE MAIN MENU
                screenFader.EndScene(0);
            }
            //ESP: IF THE "R" KEY IS PRESSED
            else if (Input.GetKeyDown(KeyCode.R))
            {
                //ESP: TURN OFF ALL THE SPRITES IN THE SCREEN
                menuObject.guiTexture.enabled = false;
                leftObject.guiTexture.enabled = false;
                rightObject.guiTexture.enabled = false;
                jumpObject.guiTexture.enabled = false;
                reloadObject.guiTexture.enabled = false;

                //ESP: END THE SCENE AND RELOAD THE CURRENT LEVEL
                screenFader.EndScene(currentLevel);
            }
        }
        //ESP: USE TOUCH BASED CONTROL TO JUMP
        else
        {
            // Taps are found by comparing tapCount with the last value seen, so a count that rises
            // between frames still gives one jump.
            PlayerJumpTouch();
        }

	}

    void PlayJumpSound()
    {
        audio.PlayOneShot(internalJumpSound);
    }

    //ESP: PLAYER JUMP BASED ON TOUCH
    void PlayerJumpTouch()
    {
        //ESP: IF IS GROUNDED OR IF IS NOT DOUBLEJUMP
        if (grounded || !doubleJump)
        {
            //ESP: IF THE JUMPBUTTON IS CLICKED AND THE PLAYER IS NOT DEAD
            if (jumpButton.tapCount > jumpCount && !anim.GetBool("Dead"))
            {
                //ESP: SET THE INSTANCE VARIABLE OF DOUBLEJUMP TO IS TRUE
                doubleJump = true;

                //ESP: SET THE INSTANCE VARIABLE OF GROUND TO FALSE
                anim.SetBool("Ground", false);

                //ESP: SET THE VALUES OF THE VELOCITY OF THE VECTOR
                rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0f);

                //ESP: IF THE GRAVITY IS ON THE NORMAL DIRECTION (TO THE GROUND)
                if (Physics2D.gravity.y < 0)
                {
                    //ESP: ADD FORCE TO Y 
                    rigidbody2D.AddForce(new Vector2(0f, jumpForce));
                }
                else //OTHERWISE THE GRAVITY IS IN THE TOP, AND THE FORCE MUST BE THE NEGATIVE OF JUMPFORCE
                {
                    // Under flipped gravity the impulse is reversed so the jump still goes away
                    // from the ceiling surface.
                    rigidbody2D.AddForce(new Vector2(0f, -jumpForce));
                }

                //ESP: PLAY THE JUMP SOUND
                PlayJumpSound();
            }
        }

        //ESP: SET THE INSTANCE VARIABLE OF JUMPCOUNT TO THE RESPECTIVE VALUE OF TAP COUNT FROM JUMP BUTTON
        jumpCount = jumpButton.tapCount;
    }

    //ESP: PLAYER JUMP BASED ON KEYBOARD INPUT
    void PlayerJump()
    {
        //ESP: IF THE CHARACTER IS GROUNDED OR CAN DO DOUBLEJUMP
        if (grounded || !doubleJump)
        {
            //ESP: CHECK IF JUMP BUTTON IS PRESSED AND THE PLAYER IS NOT DEAD
            if (Input.GetButtonDown("Jump") && !anim.GetBool("Dead"))
            {
                //ESP: SET DOUBLEJUMP TO TRUE, SO WE CANT DO DOUBLE JUMP
                doubleJump = true;
                //ESP: SET THE ISGROUND INSTANCE VARIABLE TO FALSE
                anim.SetBool("Ground", false);
                //ESP: SET THE VALUES OF THE VELOCITY VECTOR
                rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0f);

                //ESP: IF THE CHARACTER IS IN COMMON GRAVITY
                if (Physics2D.gravity.y < 0)
                {
                    //ESP: ADD FORCE TO Y, JUMP TO THE TOP
                    rigidbody2D.AddForce(new Vector2(0f, jumpForce));
                }
                else //OTHERWISE THE CHARACTER IS IN INVERTED GRAVITY
                {
                    //ESP: ADD FORCE TO Y, BUT IN NEGATIVE VALUE TO THE BOTTOM
                    rigidbody2D.AddForce(new Vector2(0f, -jumpForce));
                }

                //ESP: PLAY JUMP SOUND
                PlayJumpSound();
            }
        }
        
    }

	/// <summary>
	/// Mirrors the sprite horizontally; facingRight must stay in step with the sign of
	/// localScale.x.
	/// </summary>
	void Flip()
	{
		//ESP: IS NOT FACING RIGHT
        facingRight = !facingRight;
        //ESP: GET THE LOCAL SCALE
		Vector3 theScale = transform.localScale;
        //ESP: ON THE X COORDINATE, MULTIPLY NEGATIVE
		theScale.x *= -1;
        //ESP: SET THE LOCAL SCALE TO THE THESCALE VECTOR, THIS WILL TURN THE CHARACTER
		transform.localScale = theScale;
	}
}
