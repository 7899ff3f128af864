/*
 * Puts a traffic vehicle on a random lane, 5 to 9 units ahead. It ends the run by setting stopGame
 * on a colliding object that carries Road.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TrafficController : MonoBehaviour {
	
	public int speed;
	public Vector3 trafficPosition;
	public GameObject playerObject;
	public Transform tr;
	public Rigidbody body;
	public int oldSpeed;	
	
	void  Start ()
	{
		float randomPosX = UnityEngine.Random.Range(-1,2)*3;

		float randomPosZ = UnityEngine.Random.Range(5,10);
		gameObject.transform.position = new Vector3(randomPosX/10,0,randomPosZ);
		if (tr == null)
			tr = transform;
		
		if (body == null)
			body = rigidbody;			
		
		oldSpeed = speed;
	}

	void OnCollisionEnter(Collision collisionInfo)
	{
		Road controlPlayer = (Road)collisionInfo.gameObject.GetComponent(typeof(Road));
		// Without Road, controlPlayer is null; the exception is caught and ignored, so such
		// collisions only log.
		try{
		controlPlayer.stopGame = true;
		}catch(Exception) {
			
		}
		Debug.Log("colwith: "+gameObject.name);
		
	}

	
	void controlSpeed (int spd)
	{
		speed = speed+spd;
	}
	
	public void setSpeed (int spd)
	{
		// Values above 300 are ignored.
		if(spd <= 300 )
			speed = spd;
	}	
}
