/*
 * Moves an enemy endlessly around its starting point with iTween. Start records the base position
 * and then starts one of two loops chosen by UsingMoveType. Each tween names its own method as the
 * onComplete callback, so the motion restarts by itself. A 3D trigger hit from a Bullet-tagged
 * object destroys the enemy.
 */
using UnityEngine;

public class Enemy_FlyRandom : MonoBehaviour {
	public enum MoveType{ MoveTo, Shake };
	
	public GameObject objectToMove;
	float positionX;
	float positionY;
	public float minX = -100.0f;
	public float maxX = 100.0f;
	public float minY = -100.0f;
	public float maxY = 100.0f;
	public float moveTime= 2.0f;
	public float shakeAmount = 50.0f;
	public MoveType UsingMoveType;

	void OnTriggerEnter( Collider col) 
	{
		if (col.transform.tag == "Bullet")
		{
		    Destroy(gameObject);
		}	
	}

	void Start () 
	{
		
		float randomX = Random.Range(minX,maxX);
		float randomY = Random.Range(minY,maxY);
		
		// The base is fixed once here, so random targets never drift away from the starting point.
		positionX = gameObject.transform.position.x; 
		positionY = gameObject.transform.position.y; 
				
		if(UsingMoveType == MoveType.MoveTo){
			MoveToComplete();
		}else if(UsingMoveType == MoveType.Shake){
			ShakeComplete();
		}
		
	}

	void MoveToComplete(){
		
		float randomX = Random.Range(minX,maxX);
		float randomY = Random.Range(minY,maxY);
		
		// Offsets are measured from the base: with base x 5 and the range -100 to 100, the target
		// x falls between -95 and 105.
		Vector3 targetPosition = new Vector3(positionX+randomX, positionY+randomY, 0);
		iTween.MoveTo(gameObject, iTween.Hash("position", targetPosition, "time", moveTime, "onComplete", "MoveToComplete", "onCompleteTarget", gameObject));
		
	}
	
	void ShakeComplete(){
		
		// Shakes by up to shakeAmount on x and y for moveTime seconds, then calls itself again.
		iTween.ShakePosition(gameObject, iTween.Hash("amount", new Vector3(shakeAmount,shakeAmount,0), "time", moveTime, "onComplete", "ShakeComplete", "onCompleteTarget", gameObject));
		
	}
	

	void Update () {
		
	}	
}
