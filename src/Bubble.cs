using UnityEngine;
//THIS CLASS MAKES A BUBBLE FLOAT UP TO THE TOP
public class Bubble : MonoBehaviour {
    public float bubbleSpeed = 1f;
    
	// Update is called once per frame
	void Update () {
        // Moves up in world space at bubbleSpeed units per second, whatever the bubble's rotation.
        transform.position += Vector3.up * bubbleSpeed * Time.deltaTime;
	}

    //DELETE THE BUBBLE
    public void DeleteBubble()
    {
        Destroy(gameObject);
    }
}
