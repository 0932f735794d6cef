using UnityEngine;
//THIS CLASS MAKE THE CHAINSAW ATACHED TO ROTATE IN AN SPECIFIED SPEED
public class Chainsaw : MonoBehaviour {
    public float speed = -250f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Rotates by speed degrees per second, whatever the frame rate.
        transform.Rotate(0f, 0f, speed * Time.deltaTime);
	}
}
