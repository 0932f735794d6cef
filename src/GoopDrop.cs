using UnityEngine;

public class GoopDrop : MonoBehaviour {
	
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Any collision removes the drop, whatever it hits.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col){
		Destroy(gameObject);
	}

}
