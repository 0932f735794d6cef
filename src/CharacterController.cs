/*
 * Moves a 2D character using the public move value and jumps whenever isJumping is set.
 * FixedUpdate tests the ground, feeds the animator and sets horizontal speed. Update picks the
 * jump sound, then runs CheckJump.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour {

	public float maxSpeed = 10f;
    public float jumpForce = 640f;
    public float move;
    public bool isJumping = false;
	public bool facingRight = true;
	
	Animator animator;
	bool grounded = false;
	public Transform groundCheck;
	float groundRadius = 0.2f;
	public LayerMask whatIsGround;

    bool doubleJump = false;
    public AudioClip jumpSound;
    public AudioClip doubleJumpSound;
    AudioClip internalJumpSound;
	// Use this for initialization
	void Start ()
    {
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (!grounded)
        {
            // The sound is chosen before CheckJump, so a jump made in the air plays the
            // double-jump clip.
            internalJumpSound = doubleJumpSound;
        }
        else
        {
            internalJumpSound = jumpSound;
        }

        CheckJump();
	}
	
	void FixedUpdate () {
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
        
		animator.SetFloat("Speed", Mathf.Abs(move));
		animator.SetBool("Ground", grounded);
        animator.SetFloat("vSpeed", rigidbody2D.velocity.y);

        if (grounded)
        {
            doubleJump = false;
        }

        if (!animator.GetBool("Dead"))
        {
		    rigidbody2D.velocity = new Vector2(move * maxSpeed, rigidbody2D.velocity.y);
		
		    if (move > 0 && !facingRight)
			    Flip ();
		
		    else if (move < 0 && facingRight)
			    Flip ();
        }
	}

    void CheckJump()
    {
        // A jump is allowed while grounded or while doubleJump is false, and FixedUpdate clears
        // doubleJump on every grounded step. If neither condition holds, isJumping stays set and
        // fires once one does, such as on landing.
        if (grounded || !doubleJump)
        {
            if (isJumping)
            {
                isJumping = false;
                if (!animator.GetBool("Dead"))
                {
                    doubleJump = true;
                    animator.SetBool("Ground", false);
                    // Vertical speed is zeroed first, so each jump gets the same lift whether the
                    // body was rising or falling.
                    rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0f);

                    // When gravity points upward, the force is negated so the jump still pushes
                    // away from the ground.
                    if (Physics2D.gravity.y < 0)
                    {
                        rigidbody2D.AddForce(new Vector2(0f, jumpForce));
                    }
                    else
                    {
                        rigidbody2D.AddForce(new Vector2(0f, -jumpForce));
                    }

                    PlayJumpSound();
                }
            }
        }
    }
    void PlayJumpSound()
    {
        audio.PlayOneShot(internalJumpSound);
    }

	void Flip()
	{
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		// Negating the x scale mirrors the sprite and its children.
		theScale.x *= -1;
		transform.localScale = theScale;
	}
}
