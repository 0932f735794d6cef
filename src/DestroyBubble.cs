/*
 * Destroys any object tagged Bubble that enters this object's 2D trigger.
 */
using UnityEngine;

public class DestroyBubble : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "Bubble"){
			Destroy(other.gameObject);
		}
	}

}
