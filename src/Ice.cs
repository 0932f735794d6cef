/*
 * Marks the player as on ice while it overlaps this trigger. Both CharacterScriptSprite.OnIce and
 * the animator's OnIce flag are set on entry and cleared on exit. The Player-tagged object is
 * expected to carry both components.
 */
using UnityEngine;

public class Ice : MonoBehaviour {

	public PhysicsMaterial2D ice;
	public PhysicsMaterial2D wall;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "Player"){
			CharacterScriptSprite charScript = other.GetComponent<CharacterScriptSprite>();
			charScript.OnIce = true;
			Animator anim = other.GetComponent<Animator>();
			anim.SetBool("OnIce",true);
		}
	}
	
	void OnTriggerExit2D(Collider2D other){
		if(other.gameObject.tag == "Player"){
			CharacterScriptSprite charScript = other.GetComponent<CharacterScriptSprite>();
			charScript.OnIce = false;
			Animator anim = other.GetComponent<Animator>();
			anim.SetBool("OnIce",false);
		}
	}

}
