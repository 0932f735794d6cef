/*
 * Converts touches on on-screen buttons into characterController.move and isJumping. Every touch
 * is checked each frame by raycasting at its position, converted through GuiCamera, to find the
 * button collider under the finger. Buttons are recognised by the object names Right, Left and
 * Jump. With no touches at all, movement is set to 0.
 */
using UnityEngine;

public class InputController : MonoBehaviour {
	public CharacterController characterController;
	public Camera GuiCamera;
	
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
		
	
		
		if(Input.touchCount > 0)
		{
			
			// Touches are handled in index order, so when several touches write move in one frame,
			// the last one wins.
			for (int i = 0; i < Input.touchCount; i++) {
				
				Touch touch = Input.GetTouch(i);
				if(touch.phase == TouchPhase.Began)
				{
					// A zero-direction 2D raycast only finds a collider that contains the point
					// itself, which acts as a hit test.
					RaycastHit2D hit = Physics2D.Raycast(GuiCamera.ScreenToWorldPoint(touch.position), Vector2.zero);
					
						if(hit)
						{			
							if(hit.transform.gameObject.name == "Right")
							{
								characterController.move = 1;
							}
							else if(hit.transform.gameObject.name == "Left")
							{	
								characterController.move = -1;
							}
						    else if(hit.transform.gameObject.name == "Jump")
							{	
								characterController.isJumping = true;	
							}	
						}
		
					
				}
				else if(touch.phase == TouchPhase.Moved)
				{
					// Sliding a finger onto Left or Right switches direction without a new tap.
					RaycastHit2D hit = Physics2D.Raycast(GuiCamera.ScreenToWorldPoint(touch.position), Vector2.zero);
					
						if(hit)
						{
							if(hit.transform.gameObject.name == "Right")
							{
								characterController.move = 0;
								characterController.move = 1;
							}
							else if(hit.transform.gameObject.name == "Left")
							{	
								characterController.move = 0;
								characterController.move = -1;
							}
								
						}
				}
				else if(touch.phase == TouchPhase.Ended)
				{
					// Lifting a finger off a direction button stops movement. Jump is not cleared
					// here.
					RaycastHit2D hit = Physics2D.Raycast(GuiCamera.ScreenToWorldPoint(touch.position), Vector2.zero);
					
					
						if(hit)
						{
							if(hit.transform.gameObject.name == "Right")
							{
								characterController.move = 0;
				
							}
							else if(hit.transform.gameObject.name == "Left")
							{	
								characterController.move = 0;
							
							}
							
						}
				
					
				}
				else if(touch.phase == TouchPhase.Stationary)
				{
					RaycastHit2D hit = Physics2D.Raycast(GuiCamera.ScreenToWorldPoint(touch.position), Vector2.zero);
					
					
						// A finger held still on any collider keeps the current movement, and one
						// held off every collider stops it.
						if(hit)
						{
							
						}
						else
						{
						    characterController.move = 0;
						}
				}
				
				
			}
		}
		else
		{
			characterController.move = 0;
		}
		
		
	}
}
