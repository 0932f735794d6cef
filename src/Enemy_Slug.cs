/*
 * Slides a slug along its local x axis in the direction dir. Touching the player sets the
 * Transforming animator flag, which switches it from crawlSpeed to runSpeed. Enemy_Slug_ChangeDir
 * negates dir and calls Flip.
 */
using UnityEngine;

public class Enemy_Slug : MonoBehaviour {

	public float crawlSpeed = 3;
	public float runSpeed = 10;
	float currentSpeed;
	Animator anim;
	
	public int dir = -1;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(anim.GetBool("Transforming")){
			currentSpeed = runSpeed;
		}else{
			currentSpeed = crawlSpeed;
		}
		// The distance scales with frame time, for example 3 × 0.02 = 0.06 units per frame while
		// crawling.
		transform.Translate(dir*currentSpeed*Time.deltaTime, 0, 0);	
	}
	
	public void Flip(){
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
	
	void OnTriggerEnter2D( Collider2D other){
		if(other.gameObject.tag == "Player"){
			anim.SetBool("Transforming",true);
		}
		
	}
}
