/*
 * Blinks the laser: every laserTimer seconds it flips between shown and hidden, switching sprite
 * and collider together so a hidden laser neither draws nor collides.
 */
using UnityEngine;

public class Laser : MonoBehaviour {

    private float timer;
    /// <summary>
    /// Seconds per phase; with 2, about 2s on, then 2s off.
    /// </summary>
    public float laserTimer = 2.0f;

    private bool show = true;

    private SpriteRenderer sr;
    private BoxCollider2D bc;

	// Use this for initialization
	void Start () {
        sr = GetComponent<SpriteRenderer>(); 
        bc = GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {

        if (timer >= laserTimer)
        {
            if (show)
            {
                show = false;
            }
            else
            {
                show = true;
            }

            // Any time past laserTimer is dropped, not carried over.
            timer = 0;
        }

        timer += Time.deltaTime;

        if (show)
        {
            sr.enabled = true;
            bc.enabled = true; 
        }
        else
        {
            sr.enabled = false;
            bc.enabled = false;
        }
    }
}
