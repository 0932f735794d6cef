// This script controls a GUITexture to a specific position based on a game object in the world
using UnityEngine;
 
public class GuiTexturePos : MonoBehaviour {
    public Camera cam;// The camera used to find out the GUITexture's position on the screen relative to the game object
    
	public Vector3 WorldOffset = Vector3.up * 2;// An offset in the world coords to position the GUITexture relative to the game object
    public Vector3 ScreenOffset = Vector3.zero;// An offset in the screen coords to position the GUITexture relative to the game object
    
    /// <summary>
    /// These hide the inherited transform and camera members.
    /// </summary>
    private Transform transform;// The transform being manipulated
    private Camera camera;// A copy of the assigned camera
    private Transform target;// And the Transform of the item that we're targeting in the main world
    
    public void Awake() {
        this.transform = GetComponent<Transform>();
        // The followed object is always the parent.
        this.target = this.transform.parent;
        this.camera = cam;
    }
    
    public void LateUpdate() {
       // Viewport coordinates run 0 to 1, so ScreenOffset uses those units: 0.1 is a tenth of the
       // screen.
       this.transform.position = this.camera.WorldToViewportPoint(this.target.position + this.WorldOffset) + this.ScreenOffset;
    }
}
