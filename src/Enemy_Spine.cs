/*
 * An enemy that keeps turning to face the player. Once the player enters its trigger, it also
 * chases the player through a chain of iTween moves. FixedUpdate turns it, and Update starts the
 * chase only once.
 */
using UnityEngine;

public class Enemy_Spine : MonoBehaviour {

	Animator anim;
	public Transform player;
	public float time = 10.0f;
	 bool move;
	 bool moved;
	
	float i = 0.0f;
	float rate;
	Vector3 vectorToTarget;
	float angle;
	Quaternion q;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		rate = 1.0f/time;
		
		Vector3 theScale = transform.localScale;
	    theScale.x *= -1;
	    transform.localScale = theScale;
	}
	
	void MoveToComplete(){
		// Each leg targets where the player is at that moment, and on completion the next leg is
		// started from the player's new position.
		iTween.MoveTo(gameObject, iTween.Hash("position",player.position, "time", time, "onComplete", "MoveToComplete", "onCompleteTarget", gameObject));
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "Player"){
			move = true;
			anim.SetBool("ToClose",true);
		}
	}
	
    void Update () {
		
		// moved keeps later frames from starting extra, overlapping chase chains.
		if(move && !moved){
			MoveToComplete();
			moved = true;
		}

	}
	
	void FixedUpdate(){
		vectorToTarget = player.position - transform.position;
    	// Atan2 of the offset gives the facing angle in degrees about the z axis.
    	angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
    	q = Quaternion.AngleAxis(angle, Vector3.forward);
    	// Turns a fraction of the way each step instead of snapping, so the rotation lags behind a
    	// moving player.
    	transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * 3);
	}
}
