/*
 * Spawns GoopDrop copies 0.2 units above itself. The first drop comes after maxTimer seconds, and
 * later drops follow every 2×maxTimer, which is 0.4 s and then 0.8 s with the defaults.
 */
using UnityEngine;

public class Enemy_Goop : MonoBehaviour {

	float timer;
	public float maxTimer = 0.4f;
	bool first = true;
	public Rigidbody2D GoopDrop;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if(first){
			if(timer >= maxTimer){
				timer = 0.0f;
				Drop ();	
				first = false;
			}
		}else{
			if(timer >= maxTimer * 2.0f){
				timer = 0.0f;
				Drop ();
			}
		}
	}
	
	void Drop(){
			Vector3 newVec = new Vector3 (0.0f,0.2f,0.0f);
			Instantiate(GoopDrop, transform.position + newVec, transform.rotation);
	}
}
