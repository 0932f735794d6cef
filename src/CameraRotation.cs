/*
 * Makes the camera follow the target's x and y at depth -10, then clamps each axis between its
 * minimum and maximum.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour {

    public Transform target;
    public float minPositionY;
    public float minPositionX = 10f;
    public float maxPositionX = 960f;
    public float maxPositionY = 800f;

	// Update is called once per frame
	void Update () {
        transform.position = new Vector3(target.position.x, target.position.y, -10);

        transform.position = new Vector3(
            Mathf.Clamp(transform.position.x, minPositionX, maxPositionX),
            transform.position.y,
            transform.position.z);

        // Example: with minPositionY at 0 and the target at y -3, the camera stays at y 0.
        transform.position = new Vector3(transform.position.x,
         Mathf.Clamp(transform.position.y, minPositionY, maxPositionY),
         transform.position.z);
	}
}
