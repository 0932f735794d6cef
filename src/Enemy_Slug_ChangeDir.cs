using UnityEngine;

public class Enemy_Slug_ChangeDir : MonoBehaviour {

	Enemy_Slug slugScript;
	public bool flip = true;
	
	// Use this for initialization
	void Start () {
		// Must sit on a child of the slug.
		slugScript = transform.parent.GetComponent<Enemy_Slug>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "ChangeDir"){
			slugScript.dir *= -1;
			// With flip off, the slug reverses without mirroring.
			if(flip){
				slugScript.Flip();
			}
		}
	}
}
