using UnityEngine;

public class JumpController : MonoBehaviour {

    public CharacterController characterController;
    public Camera GuiCamera;
	// Use this for initialization
	void Start () {

    }

    // Update is called once per frame
    void Update()
    {
        // This method is quite different from the buttons as we don't need touches that "belongs" to the jumping control object.
        // For FPS games, usually you don't want any constrains in your movements.

        if (Application.platform == RuntimePlatform.Android)
        {
            // Only the first touch is read, and Began takes priority over Ended in the same frame.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                CheckTouch(Input.GetTouch(0).position, "began");
            }
            else
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                CheckTouch(Input.GetTouch(0).position, "ended");
            }
        }

        // Mouse clicks
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {

            if (Input.GetMouseButtonDown(0))
            {
                CheckTouch(Input.mousePosition, "began");
            }

            if (Input.GetMouseButtonUp(0))
            {
                CheckTouch(Input.mousePosition, "ended");
            }
        }
    }


	void CheckTouch(Vector3 pos, string phase) {
		// The screen position is mapped through the GUI camera, so the jump sprite must be in that
		// camera's world space.
		Vector3 wp = GuiCamera.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		
		Collider2D hit = Physics2D.OverlapPoint(touchPos);

        // The button is found by GameObject name, so renaming it breaks the jump. An "ended" phase
        // passes this check but changes nothing.
        if (hit && hit.gameObject.name == "Jump")
        {
            if (hit && phase == "began")
            {
                characterController.isJumping = true;
            }
        }
	}
}
