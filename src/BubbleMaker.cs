using UnityEngine;
//CLASS THATS HANDLE THE BUBBLE SPAWN EVERY 
//SECOND MAXBUBBLETIME
public class BubbleMaker : MonoBehaviour
{
    private float bubbleTimer = 0f;
    public Bubble bubble; //THE BUBBLE OBJECT
    public Animator characterAnimator; //THE ANIMATOR THAT WE CHECK OUT IF SWIM ANIMATION IS SET
    public float maxBubbleTimer = 1f;
    public float bubbleSpeed = 0.5f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // With an animator assigned, bubbles spawn only while "Swim" is true; without one they
        // spawn on every interval.
        if (characterAnimator != null)
        {
            //IF THE ANIMATOR IS ASSIGNED
            if (characterAnimator.GetBool("Swim"))
            {
                //THEN, IF THE SWIM IS SET BOOLEAN TO TRUE IN THE ANIMATOR,
                //ADD TO THE ACCUMULATION OF THE TIMER
                bubbleTimer += Time.deltaTime;
                
                if (bubbleTimer >= maxBubbleTimer)
                {
                    //IF THE TIMER IS EQUAL OR BIGGER THAN MAXTIME BUBBLE
                    //THEN RESET THE TIMER AND SET THE BUBBLE IN THE POSITION WE WANT
                    bubbleTimer = 0f;
                    // Each new bubble takes this maker's speed, overriding the prefab's own
                    // bubbleSpeed.
                    Bubble bubbly = (Bubble)Instantiate(bubble,
                        transform.position,
                        transform.rotation);
                    bubbly.bubbleSpeed = bubbleSpeed;
                }
            }
        }
        else
        {
            // Without an animator, a bubble spawns every maxBubbleTimer seconds without stopping.
            bubbleTimer += Time.deltaTime;
            if (bubbleTimer >= maxBubbleTimer)
            {
                //IF THE TIMER IS EQUAL OR BIGGER THAN MAXTIME BUBBLE
                //THEN RESET THE TIMER AND SET THE BUBBLE IN THE POSITION WE WANT
                bubbleTimer = 0f;
                Bubble bubbly = (Bubble)Instantiate(bubble,
                    transform.position,
                    transform.rotation);

                bubbly.bubbleSpeed = bubbleSpeed;
            }
        }
	}
}
