/*
 * Starts the menu music using the saved volume. After a one-second delay, the touch buttons or the
 * P, L, C and S keys pass a scene name to the screen fader. Touch buttons are checked before keys,
 * and each group acts only on its first match.
 */
using UnityEngine;
//THIS CLASS CHECK IF ANY BUTTON IN THE MENU IS TOUCH, AND OPEN THE "LEVEL" BASED
//ON THE BUTTON CLICKED
public class ButtonPlay : MonoBehaviour {
    public AudioClip mainMusic;

    public ScreenFaderInOut screenFader;
    public JoystickSprite buttonCredits;
    public JoystickSprite buttonLoad;
    public JoystickSprite buttonPlay;
    public JoystickSprite buttonSettings;
    private bool levelIsLoaded = false;
    private float theTimer = 0f;
    private float maxLoadTimer = 1f;
    void Start()
    {
        GameObject gameObjectMusic = GameObject.Find("GameMusic");
        float volume = PlayerPrefs.GetFloat("MusicVolume");
        // A saved 0, which a missing key also reads as, is replaced by 1 and written back, so
        // later reads agree.
        if (volume == 0)
        {
            PlayerPrefs.SetFloat("MusicVolume", 1);
            volume = 1;
        }

        if(gameObjectMusic != null)
        {
            gameObjectMusic.transform.position = new Vector3(10f, 0f, -10f);
            gameObjectMusic.audio.volume = volume;
            gameObjectMusic.audio.loop = true;
            gameObjectMusic.audio.clip = mainMusic;

            gameObjectMusic.audio.Play();
        }
        
    }

    //HANDLE THE MENU ACTION
	void Update ()
    {
        // Input is ignored until theTimer reaches maxLoadTimer. Once levelIsLoaded is set it stays
        // true and the timer stops growing.
        if (theTimer >= maxLoadTimer)
        {
            levelIsLoaded = true;
        }
        else
        {
            theTimer += Time.deltaTime;
        }

        if (levelIsLoaded)
        {
            //CHECK THE TOUCH
            if (buttonPlay.IsFingerDown())
            {
                // The touch chain and the key chain are separate, so a tap and a key press in the
                // same frame both call EndScene.
                screenFader.EndScene("StartNewGame");
            }
            else if (buttonLoad.IsFingerDown())
            {
                screenFader.EndScene("LoadLevelNames");
            }
            else if (buttonCredits.IsFingerDown())
            {
                screenFader.EndScene("Credits");
            }
            else if (buttonSettings.IsFingerDown())
            {
                screenFader.EndScene("Settings");
            }

            //CHECK THE KEYBOARD

            //ESP: IF P IS PRESSED, START A NEW GAME
            if (Input.GetKeyDown(KeyCode.P))
            {
                screenFader.EndScene("StartNewGame");
            }
            else if (Input.GetKeyDown(KeyCode.L))
            {
                screenFader.EndScene("LoadLevelNames");
            }
            else if (Input.GetKeyDown(KeyCode.C))
            {
                screenFader.EndScene("Credits");
            }
            else if (Input.GetKeyDown(KeyCode.S))
            {
                screenFader.EndScene("Settings");
            }
        }
	}
}
