using UnityEngine;

public class BatScript : MonoBehaviour {
    public Vector3 theAngle;
    public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        // Rotating around its own position spins the bat in place about theAngle, at speed degrees
        // per second.
        transform.RotateAround(transform.position, theAngle, speed * Time.deltaTime);
	}
}
