/*
 * Drives the player character each frame from either the keyboard or on-screen touch buttons,
 * depending on useTouch. FixedUpdate tests for ground, applies horizontal movement and flips the
 * sprite. Update handles jumps and menu or reload requests once a one-second load delay has
 * passed. The fields move, grounded and doubleJump are shared between the two loops. Level
 * progress and the effects volume are read from and written to PlayerPrefs at start.
 */
using UnityEngine;

public class CharacterScriptSprite : MonoBehaviour 
{
	
	public float maxSpeed = 10f;
	
	
	public bool useTouch;
	
	public Transform groundCheck;
	float groundRadius = 0.2f;
	public LayerMask whatIsGround;
	public float jumpForce = 700f;
	public ScreenFaderInOut screenFader;
	public bool OnIce;
	

	
	
	public JoystickSprite jumpButton;
	public JoystickSprite leftButton;
	public JoystickSprite rightButton;
	public JoystickSprite menuButton;
	public JoystickSprite reloadButton;
	
	int jumpCount = 0;
	int menuCount = 0;
	int leftCount = 0;
	int rightCount = 0;
	
	void Start ()
	{
		Physics2D.gravity = new Vector2(0,-30);
		anim = GetComponent<Animator>();	
		if(Physics2D.gravity.y > 0){
			Physics2D.gravity = -Physics2D.gravity;
		}
	
		
		CheckIfWeShouldSaveLevel();
		SetFXVolume();
	}
	
	void SetFXVolume(){
			// A stored value of 0, which is also what a missing key returns, is treated as full
			// volume: unset gives 1, while 0.5 gives 0.5.
			audio.volume = PlayerPrefs.GetFloat("AudioFX") == 0 ? 1 : PlayerPrefs.GetFloat("AudioFX");
	}
	
	void CheckIfWeShouldSaveLevel(){
		// Records progress only forward: with HighestLevel 3, loading scene index 5 stores 5 and
		// that scene's name, while loading scene 2 changes nothing.
		if(Application.loadedLevel > PlayerPrefs.GetInt("HighestLevel")){
		PlayerPrefs.SetInt("HighestLevel", Application.loadedLevel);
		PlayerPrefs.SetString("SavedLevel", Application.loadedLevelName);
		}	
	}
	
	void OnGUI ()
	{
	}

	void FixedUpdate ()
	{
		// Grounded means any collider on the whatIsGround layers lies within 0.2 units of
		// groundCheck.
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);	
		
		anim.SetBool("Ground", grounded);
		
		anim.SetFloat("vSpeed", rigidbody2D.velocity.y);
		
		// Landing re-arms the extra jump that PlayerJump and PlayerJumpTouch allow.
		if (grounded)
			doubleJump = false;
		

		// Touch input is ignored until Update has counted off maxLoadTimer seconds.
		if (!useTouch)
		MovePlayer ();
		else if (levelIsLoaded)
		MovePlayerTouch ();

		// Only a sign that disagrees with facingRight flips the sprite, so a move of 0 keeps the
		// last facing.
		if (move > 0 && !facingRight)
		Flip ();
		else if (move < 0 && facingRight)
		Flip ();
		
	}


	
	void ReleaseGameMusic(){
		
		GameObject gameMusic = GameObject.Find("GameMusic");

		if (gameMusic != null)
			
		{
			
			GameObject character = GameObject.Find("Character");

			if (character != null) 
			
			{
				
				// Unparenting the music object takes it out of its parent's hierarchy before the
				// scene fader ends the scene.
				gameMusic.transform.parent = null;
				
			}
		}
	}
	
	
	void MovePlayerTouch(){
		
		if (anim.GetBool("Dead")) 
			
		{

			move = 0f;
			
			// While dead, the movement buttons are hidden and only reload or menu respond.
			leftButton.GetComponent<Renderer>().enabled = false;
			rightButton.GetComponent<Renderer>().enabled = false;
			jumpButton.GetComponent<Renderer>().enabled = false;
			
			if(reloadButton.IsFingerDown()) {
						if (reloadButton.enabled){
							ReleaseGameMusic();
							menuButton.GetComponent<Renderer>().enabled = false;
							reloadButton.GetComponent<Renderer>().enabled = false;
							screenFader.EndScene(Application.loadedLevel);	
						}
					}
				else if (menuButton.IsFingerDown()) 
					{
						ReleaseGameMusic();
						menuButton.GetComponent<Renderer>().enabled = false;
						reloadButton.GetComponent<Renderer>().enabled = false;
						screenFader.EndScene("StartGame");
					}

		}
		else 
			
		{	
						
			// Left wins over right, and right over menu, when several are touched at once.
			if (leftButton.IsPressedOnImage())
				move = -1f;
			else if (rightButton.IsPressedOnImage())
				move = 1f;
			else if (menuButton.IsFingerDown())
				{
					ReleaseGameMusic();
					menuButton.GetComponent<Renderer>().enabled = false;
					leftButton.GetComponent<Renderer>().enabled = false;
					rightButton.GetComponent<Renderer>().enabled = false;
					jumpButton.GetComponent<Renderer>().enabled = false;
					reloadButton.GetComponent<Renderer>().enabled = false;
					screenFader.EndScene("StartGame");
				}
			else 
				{
					// With no button held, the joysticks are reset and horizontal motion stops.
					leftButton.ResetJoystick();
					rightButton.ResetJoystick();
					move = 0f;
				} 
			leftCount = leftButton.tapCount;
			rightCount = rightButton.tapCount;
			menuCount = menuButton.tapCount;
		}
		
	 	leftCount = leftButton.tapCount;
	
		if (!OnIce) {
		anim.SetFloat ("Speed", Mathf.Abs (move));
		rigidbody2D.velocity = new Vector2 (move * maxSpeed, rigidbody2D.velocity.y);
		}else{
			Vector2 currentVelocity = rigidbody2D.velocity;
			// On ice the body keeps its current direction and only eases toward maxSpeed: with
			// deltaTime 0.02 the blend factor is 0.004 per call. A body at rest stays at rest,
			// because a zero vector normalizes to zero.
			Vector2 targetVelocity = currentVelocity.normalized * maxSpeed;
			rigidbody2D.velocity = Vector2.Lerp(currentVelocity, targetVelocity, Time.deltaTime * 0.2f);
		}


	}
	
	void MovePlayer(){
		
		if (anim.GetBool("Dead"))
		{

		move = 0f;
			
		leftButton.GetComponent<Renderer>().enabled = false;
		rightButton.GetComponent<Renderer>().enabled = false;
		jumpButton.GetComponent<Renderer>().enabled = false;

		}
		else 
			move = Input.GetAxis ("Horizontal");

	
		if (!OnIce) {
		anim.SetFloat ("Speed", Mathf.Abs (move));
		rigidbody2D.velocity = new Vector2 (move * maxSpeed, rigidbody2D.velocity.y);
		}else{
			Vector2 currentVelocity = rigidbody2D.velocity;
			Vector2 targetVelocity = currentVelocity.normalized * maxSpeed;
			rigidbody2D.velocity = Vector2.Lerp(currentVelocity, targetVelocity, Time.deltaTime * 0.2f);
		}
	}

	float theTimer;
	float maxLoadTimer = 1;
	bool levelIsLoaded;

	void Update ()
	{
		
		// After one second of accumulated frame time, the flag latches true and the timer stops
		// growing.
		if (theTimer >= maxLoadTimer) 
		
			levelIsLoaded = true;
		
		else 
		
			theTimer += Time.deltaTime;
		
		if (levelIsLoaded) {
			
			// A jump started in the air uses doubleJumpSound.
			if (!grounded) 
			
				internalJumpSound = doubleJumpSound;
			
			else 
			
				internalJumpSound = jumpSound;
			
			if (!useTouch) 
			
			{
	
			
				PlayerJump ();
				
			
				if (Input.GetKeyDown (KeyCode.P)) 
			
				{
					
				
					ReleaseGameMusic();
				
					menuButton.GetComponent<Renderer>().enabled = false;
					leftButton.GetComponent<Renderer>().enabled = false;
					rightButton.GetComponent<Renderer>().enabled = false;
					jumpButton.GetComponent<Renderer>().enabled = false;
					reloadButton.GetComponent<Renderer>().enabled = false;
					screenFader.EndScene("StartGame");
					
				}
				else if (Input.GetKeyDown (KeyCode.R)) 
			
				{
				
					ReleaseGameMusic();
					
					menuButton.GetComponent<Renderer>().enabled = false;
					leftButton.GetComponent<Renderer>().enabled = false;
					rightButton.GetComponent<Renderer>().enabled = false;
					jumpButton.GetComponent<Renderer>().enabled = false;
					reloadButton.GetComponent<Renderer>().enabled = false;
					screenFader.EndScene(Application.loadedLevel);
					
				}
			}
			else 
			
				PlayerJumpTouch ();
		}
		
		
	}
	

	void PlayJumpSound(){
		if(!anim.GetBool("Swim")){
			audio.PlayOneShot(internalJumpSound);
		}else if(anim.GetBool("Swim")){
			// Random.Range with integer bounds excludes the upper bound, so every clip index from
			// 0 to Length-1 can be picked.
			audio.PlayOneShot(swimSounds[Random.Range(0, swimSounds.Length)]);
		}
	

	}

	void PlayerJumpTouch(){
		
		// A jump is allowed while grounded, or in the air while doubleJump is still false. Each
		// jump sets it, and FixedUpdate clears it whenever ground is detected.
		if (grounded || !doubleJump) 
			{
			

				// A jump fires when the button's tapCount has risen since the previous call.
				if (jumpButton.tapCount > jumpCount && !anim.GetBool("Dead"))
				{
					doubleJump = true;
					anim.SetBool("Ground", false);
					// Zeroing vertical velocity first gives every jump the same height, whatever
					// the current fall speed.
					rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, 0);
					// The force is applied against gravity, so jumping still works if gravity is
					// inverted.
					if(Physics2D.gravity.y < 0){
					rigidbody2D.AddForce (new Vector2 (0, jumpForce));	
					}else{
					rigidbody2D.AddForce (new Vector2 (0,-jumpForce));	
					}
				PlayJumpSound();			
				}

		}
				// The count is synced on every call, so taps made while a jump is not allowed are
				// dropped rather than queued.
				jumpCount = jumpButton.tapCount;
	}
	
	void PlayerJump(){
		
		if (grounded || !doubleJump) 
		{
			
			if (Input.GetButtonDown ("Jump") && !anim.GetBool("Dead")) 
			{
				doubleJump = true;
				anim.SetBool("Ground", false);
				rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, 0);
				if(Physics2D.gravity.y < 0){
					rigidbody2D.AddForce (new Vector2 (0, jumpForce));	
					}else{
						rigidbody2D.AddForce (new Vector2 (0,-jumpForce));	
					}
				PlayJumpSound();
			}
		}
	}
	
	void Flip (){
		
		facingRight = !facingRight;
		
		Vector3 theScale = transform.localScale;
		
		// Negating the x scale mirrors the sprite together with all of its children.
		theScale.x *= -1;
		
		transform.localScale = theScale;
		
	}
	
	public float move;
	public AudioClip jumpSound;
	public AudioClip doubleJumpSound;
	private AudioClip internalJumpSound;
	public AudioClip[] swimSounds;
	
	public Animator anim;
	/// <summary>
	/// Starts true, so the sprite is taken to face right when the level begins.
	/// </summary>
	private bool facingRight = true;
	bool grounded;
	bool doubleJump;
	
	



}
