using UnityEngine;

//THIS CLASS FADES THE SCREEN IN FROM BLACK WHEN THE SCENE STARTS, AND OUT TO BLACK BEFORE THE NEXT SCENE LOADS
public class ScreenFaderInOut : MonoBehaviour {
    public float fadeSpeed = 1.5f;
    private bool sceneStarting = true;
    private bool sceneEnding = false;
    private bool sceneLoaded = false;
    private string nextSceneName;
    private int nextSceneIndex;

    private SpriteRenderer spriteRenderer;

	void Start () {
        //FIND THE SPRITE RENDERER AND START ON BLACK
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.color = Color.black;
	}

	/// <summary>
	/// Fades in from black when the scene starts; once EndScene is called, fades to black and
	/// then loads the next scene, once.
	/// </summary>
	void Update () {
        if (sceneEnding)
        {
            FadeToBlack();
        }
        else if (sceneStarting)
        {
            FadeToClear();
        }
	}

    //FADE TO CLEAR
    void FadeToClear()
    {
        spriteRenderer.color = Color.Lerp(spriteRenderer.color, Color.clear, fadeSpeed * Time.deltaTime);
        if (spriteRenderer.color.a <= 0.05f)
        {
            spriteRenderer.color = Color.clear;
            sceneStarting = false;
        }
    }

    //FADE TO BLACK, THEN LOAD THE NEXT SCENE BY NAME OR BY INDEX
    void FadeToBlack()
    {
        spriteRenderer.color = Color.Lerp(spriteRenderer.color, Color.black, fadeSpeed * Time.deltaTime);
        if (spriteRenderer.color.a >= 0.95f && !sceneLoaded)
        {
            spriteRenderer.color = Color.black;
            sceneLoaded = true;
            if (nextSceneName != null)
            {
                Application.LoadLevel(nextSceneName);
            }
            else
            {
                Application.LoadLevel(nextSceneIndex);
            }
        }
    }

    // Called every frame while a finger stays down: a call while already fading out keeps the
    // first scene asked for.
    public void EndScene(string sceneName)
    {
        if (!sceneEnding)
        {
            sceneEnding = true;
            nextSceneName = sceneName;
        }
    }

    public void EndScene(int sceneIndex)
    {
        if (!sceneEnding)
        {
            sceneEnding = true;
            nextSceneIndex = sceneIndex;
        }
    }
}
