/*
 * Makes a fireball hop in place. Ground detection runs in FixedUpdate, and Update jumps once it
 * has spent jumpTimer seconds on the ground. The vertical scale follows the direction of travel,
 * and flipMe gives a one-shot vertical mirror.
 */
using UnityEngine;

public class Enemy_FireBall : MonoBehaviour {
	
	public Transform groundCheck;
	public LayerMask whatIsGround;
	public bool flipMe;
	float timer;
	public float jumpTimer = 2.0f;
	public float jumpForce = 500.0f;
	float groundRadius = 0.2f;
	bool grounded;
	Transform trans;
	Animator anim;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		trans = transform.GetChild(0);
	}
	
	void OnGUI () {
		
	}
	
	void FixedUpdate(){
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
		anim.SetBool("isGrounded",grounded);
	}

	// Update is called once per frame
	void Update () {
		
		// Outside a dead zone of ±2, the vertical speed sets the y scale to 0.6 while rising or
		// -0.6 while falling. Inside it, the last scale stays.
		if(rigidbody2D.velocity.y > 2.0f){
			Vector3 theScale = transform.localScale;
			theScale.y = 0.6f;
			transform.localScale = theScale;
		}else if(rigidbody2D.velocity.y < -2.0f){
			Vector3 theScale = transform.localScale;
			theScale.y = -0.6f;
			transform.localScale = theScale;
		}
		
		if(grounded && timer >= jumpTimer){
			anim.SetBool("isGrounded",false);
			Jump();
			timer = 0.0f;
		}
		// Time is counted only while grounded. With jumpTimer 2, the ball rests two seconds of
		// ground time between hops.
		if(grounded){
			timer += Time.deltaTime;
		}
		
		Flip();
		
	}
	
	void Jump(){
		if(Physics2D.gravity.y < 0){
			rigidbody2D.AddForce (new Vector2(0, jumpForce));	
		}else{
			rigidbody2D.AddForce (new Vector2(0, -jumpForce));
		}
	}
	
	void Flip(){
		// The flag is cleared after one flip, so setting it again flips once more.
		if(flipMe){
			Vector3 theScale = transform.localScale;
			theScale.y *= -1;
			transform.localScale = theScale;
			
			flipMe = false;
		}
	}
	
}
