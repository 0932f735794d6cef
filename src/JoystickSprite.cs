using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/* A so so advanced movement system, working with GameObjects, not screen positions. But it is easy to treat input as a Screen based UI.
 * This version has Sprite specific code.
 * Not handling max draggable range at the moment.
 * 
 * */


/// <summary>
/// Sprite joystick driven by world-space colliders under the touches rather than screen
/// rectangles. It records which finger holds it and counts quick repeated presses.
/// </summary>
public class JoystickSprite : MonoBehaviour
{
    public GameObject joystick;
    public float radius = 1;

    public float deadzone;

    public Camera cam;

    public int tapCount;
    /// <summary>
    /// Tap window in seconds. With presses at 0 s and 0.2 s, tapCount becomes 2. Once 0.3 s pass
    /// without the window restarting, Update clears tapCount to 0.
    /// </summary>
    static float tapTimeDelta = 0.3f;

    protected UnityEngine.Collider2D joyCol;

    /// <summary>
    /// A value of -1 means no finger holds the joystick.
    /// </summary>
    protected int lastfingerid = -1; // Finger last used for this joystick
    public Vector2 position = Vector2.zero;

    float tapTimeWindow;

    void Awake()
    {
        joyCol = joystick.GetComponent<Collider2D>();
    }

    public void Disable()
    {
        this.gameObject.active = false;
    }

    public void ResetJoystick()
    {
        lastfingerid = -1;
    }

    public bool IsFingerDown()
    {
        return (lastfingerid != -1);
    }

    /// <summary>
    /// Reports whether any current touch is over the joystick, whether or not that finger holds it.
    /// </summary>
    public bool IsPressedOnImage()
    {
        bool hit = false;
        // input
        if (Input.touchCount > 0)
        {
            // Handle finger movements based on touch phase.
            for (var i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);

                Vector2 touchPos = cam.ScreenToWorldPoint(t.position);

                // A zero direction makes this a point test at the touch. Only the first collider
                // found is compared, so another collider there can hide the joystick.
                RaycastHit2D hit2d = Physics2D.Raycast(touchPos, Vector2.zero);

                if (hit2d)
                {
                    if (hit2d.collider == joyCol)
                    {
                        hit = true;
                    }
                }
            }
        }
        return hit;
    }

    void Update()
    {
        // The window only counts down. Only the first press after it expires opens a new one, so
        // later presses extend the count but not the time.
        if (tapTimeWindow > 0)
        {
            tapTimeWindow -= Time.deltaTime;
        }
        else
        {
            tapCount = 0;
        }

        // With no touches at all, the held finger is dropped even if its Ended phase was never
        // seen.
        if (Input.touchCount == 0)
        {
            ResetJoystick();
        }

        if (Input.touchCount > 0)
        {
            // Handle finger movements based on touch phase.
            for (var i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);

                // Check if finger is over the button
                bool hit = false;

                Vector2 touchPos = cam.ScreenToWorldPoint(t.position);


                RaycastHit2D hit2d = Physics2D.Raycast(touchPos, Vector2.zero);

                if (hit2d)
                {
                    if (hit2d.collider == joyCol)
                    {
                        hit = true;
                    }
                }

                if (hit == true)
                {
                    // A free joystick is taken by any finger over it; a held one only by a
                    // finger that has just come down. A finger held over the sprite is not
                    // recounted every frame.
                    if (lastfingerid == -1 || (lastfingerid != t.fingerId && t.phase == TouchPhase.Began))
                    {
                        lastfingerid = t.fingerId;

                        if (tapTimeWindow > 0f)
                        {
                            tapCount += 1;
                        }
                        else
                        {
                            tapCount = 1;
                            tapTimeWindow = tapTimeDelta;
                        }
                    }
                }

                // Only the finger that holds the joystick can release it.
                if (lastfingerid == t.fingerId)
                {
                    // Finger is no longer down
                    if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                    {
                        ResetJoystick();
                    }
                }
            }

        }
    }
}
