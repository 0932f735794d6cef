using UnityEngine;
//THIS CLASS MAKES THE SEED OF THE PLANT FLY STRAIGHT TO THE SIDE IT WAS SHOT
public class Seed : MonoBehaviour {
    public bool facingRight = true;
    public float seedSpeed = 5f;

	// Update is called once per frame
	void Update () {
        // Flies along x at seedSpeed units per second, to the right when facingRight.
        transform.position += new Vector3(facingRight ? 1 : -1, 0, 0) * seedSpeed * Time.deltaTime;
	}

    //ANY COLLISION REMOVES THE SEED
    void OnCollisionEnter2D(Collision2D col)
    {
        Destroy(gameObject);
    }
}
