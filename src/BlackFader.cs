using UnityEngine;

//THIS CLASS HANDLE THE BLACK FADING IN AND OUT OF THE GAME AT STARTUP
public class BlackFader : MonoBehaviour {
    private float blackTimer = 0f;
    public float fadeSpeed = 1.5f;
    public float maxTimer = 3f;
    private bool isBlack = true;
    private bool startTimer = true;
    
    private SpriteRenderer spriteRenderer;

	void Start () {
        //FIND THE SPRITE RENDERER
        spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	/// <summary>
	/// Cycle: wait maxTimer seconds on black, fade to clear, then fade back to black and restart
	/// the wait.
	/// </summary>
	void Update () {
        //CHECK IF WE CAN START THE TIMER
        if (startTimer)
        {
            blackTimer += Time.deltaTime;
            if (blackTimer >= maxTimer)
            {
                startTimer = false;
                blackTimer = 0f;
            }
        }
        else
        {
            //IF THE TIMER IS UP, FADE TO BLACK OR FADE TO CLEAR
            if (isBlack)
            { 
                FadeToClear();
            }
            else
            {
                FadeToBlack();
            }
        }
	}

    //FADE TO CLEAR
    void FadeToClear()
    {
        // Lerp by a per-frame fraction eases toward clear and never reaches it exactly, hence the
        // 0.05 cutoff below.
        spriteRenderer.color = Color.Lerp(spriteRenderer.color, Color.clear, fadeSpeed * Time.deltaTime);
        if (spriteRenderer.color.a <= 0.05f)
        {
            spriteRenderer.color = Color.clear;
            isBlack = false;
        }
    }

    //FADE TO BLACK
    void FadeToBlack()
    {
        spriteRenderer.color = Color.Lerp(spriteRenderer.color, Color.black, fadeSpeed * Time.deltaTime);
        // Lerp only nears black, so 0.95 alpha is treated as fully black and snapped to it.
        if (spriteRenderer.color.a >= 0.95f)
        {
            spriteRenderer.color = Color.black;
            isBlack = true;
            startTimer = true;
        }
    }
}
