using UnityEngine;
//THIS CLASS DESTROYS THE BLOCK IF THE CHARACTER STEP ON IT
public class BlockBreak : MonoBehaviour {
    public bool touched = false;
    private float theTimer = 0f;
    public float maxTimer = 1f;

	// Use this for initialization
	void Start () {	}

    void OnGUI()
    {
    }
	
    //CHECK THE TIMER
	void Update () {
        if (touched)
        {
            theTimer += Time.deltaTime;
            // Color takes 0 to 1 channels, so 255 is clamped to white; this only halves the alpha
            // while the timer runs.
            GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.5f);
        }
        
        // Once touched, the block is destroyed maxTimer seconds later, 1 second by default.
        if (theTimer >= maxTimer)
        {
            touched = false;
            theTimer = 0f;
            Destroy(gameObject);
        }
	}
}
