using UnityEngine;
//THIS CLASS MAKE THE CHAINSAW ATACHED TO ROTATE IN AN SPECIFIED SPEED
public class Chainsaw : MonoBehaviour {
    public float speed = -5f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Rotates by speed degrees per frame, not per second, so the spin rate depends on frame
        // rate.
        transform.Rotate(0f, 0f, speed);
	}
}
