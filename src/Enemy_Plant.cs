/*
 * A plant that shoots seeds when the player lines up with it on the side it faces. The Shoot
 * animator flag starts a timer, and after maxShootTimer seconds a seed is spawned and the flag is
 * cleared.
 */
using UnityEngine;

public class Enemy_Plant : MonoBehaviour {

	public Transform player;
	public Animator anim;
	public bool shootRight = true;
	public Rigidbody2D seed;
	float shootTimer;
	public float maxShootTimer = 1.0f;
	
	// Use this for initialization
	void Start () {
	}
	
	void OnGUI () {
		
	}

	void Update () {
	
		// The casts truncate toward zero, so y values of 2.1 and 2.9 match, and so do -0.5 and
		// 0.5.
		if((int)player.position.y == (int)transform.position.y){
			if(shootRight){
				if((int)player.position.x > (int)transform.position.x){
					anim.SetBool("Shoot",true);
				}
			}else{
				if((int)player.position.x < (int)transform.position.x){
					anim.SetBool("Shoot",true);
				}
			}
		}
		if(anim.GetBool("Shoot")){
			shootTimer += Time.deltaTime;
		}
		// The timer only grows while Shoot is set, so the seed fires maxShootTimer seconds after
		// the player first lines up.
		if(shootTimer >= maxShootTimer){
			ShootSeed();
			shootTimer = 0.0f;
			anim.SetBool("Shoot",false);
		}
	}
	
	void ShootSeed(){
		Rigidbody2D seedClone;
		Vector3 newVec;
		if(shootRight){
			newVec = new Vector3 (0.2f,-0.05f,0.0f);
		}else{
			newVec = new Vector3 (-1.2f,-0.05f,0.0f);
		}
		seedClone = Instantiate(seed, transform.position + newVec, transform.rotation) as Rigidbody2D;
		Seed seedScript = seedClone.GetComponent<Seed>();
		// The new seed is told which way to travel.
		seedScript.facingRight = shootRight;
	}
}
