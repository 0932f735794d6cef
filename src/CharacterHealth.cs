/*
 * Handles the player's death, level exits, gravity flips, breakable blocks and moving platforms
 * from collisions and triggers. It also keeps the death count and the play time in PlayerPrefs.
 * gameTime counts seconds while the player is alive, and SetTheTime adds it to currentGameTime,
 * saves the sum and resets it. SetTheTime runs on death, on reaching the next level, and when the
 * menu or reload input is used. Both death paths set Dead, restore downward gravity, show the
 * death camera and skull, and save the count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CharacterHealth : MonoBehaviour
{
    public float health = 100f;
    public float repeatDamagePeriod = 2f;
    public float hurtForce = 10f;
    public float damageAmount = 100f;
    public AudioClip[] ouchClips;
    public AudioClip dieSound;
    public ScreenFaderInOut screenFaderScript;
    /// <summary>
    /// Every slimey gets flipMe set whenever this script flips gravity.
    /// </summary>
    public List<Enemy_FireBall> slimeys;

    public Camera CameraDeath;
    public SpriteRenderer DeathSkull;
    public Text DeathScullText;
    public SpriteRenderer Reload;

    /// <summary>
    /// Loaded from PlayerPrefs in Start and raised by one on each death.
    /// </summary>
    private int deathCount;
    public Transform theMainCamera;
    private SpriteRenderer healthBar;
    private float lastHitTime;

    private Vector3 healthScale;
    private CharacterScriptSprite playerControl;
    private Animator anim;
    private bool dead;
    private bool loadedTouched;

    /// <summary>
    /// Seconds alive since the last save; SetTheTime moves them into currentGameTime.
    /// </summary>
    private float gameTime = 0f;
    private float currentGameTime = 0f;

    void Awake()
    {
        playerControl = GetComponent<CharacterScriptSprite>();
        anim = GetComponent<Animator>();
    }
    void Start()
    {
        deathCount = PlayerPrefs.GetInt("DeathCount");
        currentGameTime = PlayerPrefs.GetFloat("CurrentGameTime");
        gameTime = 0f;
        SetFXVolume();
    }

    void SetFXVolume()
    {
        audio.volume = PlayerPrefs.GetFloat("AudioFX") == 0 ? 1 : PlayerPrefs.GetFloat("AudioFX");
    }


    void FixedUpdate()
    {
        // Play time is saved when the player leaves for the menu or reloads, using the same input
        // as the movement script; the keys are read in Update, where each press is seen once.
        if (playerControl.useTouch)
        {
            if (!anim.GetBool("Dead"))
            {
                // The finger can stay down across several physics steps, so the time may be saved
                // more than once. Each save adds only the seconds since the one before.
                if (playerControl.menuButton.IsFingerDown())
                {
                    SetTheTime();
                }
            }
        }
    }

    void Update()
    {
        // Once the player is dead and back on the ground, the body is frozen in place by making it
        // kinematic.
        if (dead && anim.GetBool("Ground"))
        {
            rigidbody2D.isKinematic = true;
        }

        if (!dead)
        {
            gameTime += Time.deltaTime;
        }

        if (!playerControl.useTouch)
        {
            // Keys are ignored after death because the death path has already saved the time.
            if (!anim.GetBool("Dead"))
            {
                if (Input.GetKeyDown(KeyCode.R) || Input.GetKeyDown(KeyCode.P))
                {
                    SetTheTime();
                }
            }
        }
    }

    //GUI
    void OnGUI()
    {

    }

    void SetTheTime()
    {
        // Adds the time since the last save to the running total and saves it, updating
        // currentGameTime too.
        PlayerPrefs.SetFloat("CurrentGameTime", currentGameTime += gameTime);
        // Resetting gameTime keeps the same seconds from being added twice. Example: a total of 40
        // and a gameTime of 5 saves 45 and leaves gameTime at 0.
        gameTime = 0f;
    }
    //COLISION
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            // The dead flag stops a second hit from raising the count again or flipping gravity
            // again.
            if (!dead)
            {
                anim.SetBool("Dead", true);
                anim.SetTrigger("Die");

                // Death puts gravity, the sprite and the slimeys back to normal so the body falls
                // down and the next scene starts upright.
                if (Physics2D.gravity.y > 0)
                {
                    Physics2D.gravity = -Physics2D.gravity;
                    Flip();

                    foreach (Enemy_FireBall slimey in slimeys)
                    {
                        slimey.flipMe = true;
                    }
                }

                dead = true;

                audio.PlayOneShot(dieSound);

                CameraDeath.enabled = true;
                DeathSkull.enabled = true;
                Reload.enabled = true;

                // Example: a saved count of 3 becomes 4 and is written at once, so it survives the
                // scene reload.
                deathCount += 1;
                PlayerPrefs.SetInt("DeathCount", deathCount);

                SetTheTime();

                DeathScullText.text = "Death count: " + PlayerPrefs.GetInt("DeathCount");
            }
        }
        else if (col.gameObject.tag == "LoadLevel")
        {
            if (!dead)
            {
                // loadedTouched makes the exit fire only once, even if the goal is touched again
                // before the scene changes.
                if (!loadedTouched)
                {
                    GameObject gameObjectMusic = GameObject.Find("GameMusic");
                    if (gameObjectMusic != null)
                    {
                        GameObject gameObjectCharacter = GameObject.Find("Character");
                        if (gameObjectCharacter != null)
                        {
                            // The music object is detached from its parent only when both
                            // GameMusic and Character are found.
                            gameObjectMusic.transform.parent = null;
                        }
                    }

                    SetTheTime();
                    // Application.loadedLevel + 1 asks for the next scene in build order.
                    screenFaderScript.EndScene(Application.loadedLevel + 1);
                }

                loadedTouched = true;

            }
        }
        else if (col.gameObject.tag == "GravityShifter")
        {
            // Unlike the death path, this flips gravity in either direction, so each shifter touch
            // toggles gravity, the sprite and every slimey.
            Physics2D.gravity = -Physics2D.gravity;
            Flip();

            foreach (Enemy_FireBall slimey in slimeys)
            {
                slimey.flipMe = true;
            }
        }
        else if (col.gameObject.tag == "BlockBreak")
        {
            BlockBreak blockBreak = col.gameObject.GetComponent<BlockBreak>();
            // Once touched is set, the block runs its own timer and destroys itself.
            blockBreak.touched = true;
        }
        else if (col.gameObject.tag == "MovingPlatform")
        {

            // Parenting makes the player ride along with the platform until OnCollisionExit2D
            // clears it.
            gameObject.transform.parent = col.gameObject.transform;

        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "EnemyTrigger")
        {
            if (!dead)
            {
                anim.SetBool("Dead", true);
                anim.SetTrigger("Die");

                if (Physics2D.gravity.y > 0)
                {
                    Physics2D.gravity = -Physics2D.gravity;
                    Flip();

                    foreach (Enemy_FireBall slimey in slimeys)
                    {
                        slimey.flipMe = true;
                    }
                }

                dead = true;

                audio.PlayOneShot(dieSound);

                CameraDeath.enabled = true;
                DeathSkull.enabled = true;
                Reload.enabled = true;

                deathCount += 1;
                PlayerPrefs.SetInt("DeathCount", deathCount);

                SetTheTime();

                DeathScullText.text = "Death Count: " + PlayerPrefs.GetInt("DeathCount");
            }
        }
    }

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "MovingPlatform")
        {
            gameObject.transform.parent = null;
        }
    }

    void Flip()
    {
        Vector3 theScale = transform.localScale;
        // Mirroring y turns the sprite upside down to match flipped gravity. Nothing else is
        // stored, so each call undoes the previous one.
        theScale.y *= -1;
        transform.localScale = theScale;
    }
}
