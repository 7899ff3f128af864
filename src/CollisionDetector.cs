/*
 * Handles the player's collisions using the Road component on this same object: coins and shields
 * go to the origin, the player's rotation is cleared and Road's coins, score or shield are
 * updated, while hitting the object named Concrete_Barrier sets Road.stopGame.
 */
using UnityEngine;

public class CollisionDetector : MonoBehaviour {


	public GameObject playerObject;

	public AudioClip coinSoundClip;
	public AudioClip shieldSoundClip;


	void OnCollisionEnter(Collision collisionInfo)
	{


		// If this lookup returns null, the Road writes below throw, and each catch block discards
		// the rest of that branch.
		Road roadObj = (Road)this.gameObject.GetComponent(typeof(Road));


		if(collisionInfo.gameObject.tag =="Coin")
		{
			try
			{
				audio.PlayOneShot(coinSoundClip);

				// Moves the collected coin to the world origin instead of destroying it.
				collisionInfo.gameObject.transform.position = new Vector3(0,0,0);

				Quaternion playerRotation =  transform.gameObject.transform.rotation;
				playerRotation.x = 0;
				transform.gameObject.transform.rotation = playerRotation;

				playerRotation =  transform.gameObject.transform.rotation;
				playerRotation.y = 0;
				transform.gameObject.transform.rotation = playerRotation;

				playerRotation =  transform.gameObject.transform.rotation;
				playerRotation.z = 0;
				transform.gameObject.transform.rotation = playerRotation;
				
				roadObj.coins = roadObj.coins+1;
				// Score rises by speed times 12, truncated after the addition: score 100 at speed
				// 2.55 gives (int)130.6 = 130.
				roadObj.score = (int)(roadObj.score + (roadObj.speed*12));

			}
			catch(System.Exception e){}
		}
		else if(collisionInfo.gameObject.tag =="Shield")
		{
			try
			{

				collisionInfo.gameObject.transform.position = new Vector3(0,0,0);
				
				Quaternion playerRotation =  transform.gameObject.transform.rotation;
				playerRotation.x = 0;
				transform.gameObject.transform.rotation = playerRotation;
				
				playerRotation =  transform.gameObject.transform.rotation;
				playerRotation.y = 0;
				transform.gameObject.transform.rotation = playerRotation;
				
				playerRotation =  transform.gameObject.transform.rotation;
				playerRotation.z = 0;
				transform.gameObject.transform.rotation = playerRotation;

				roadObj.shieldTime = 9;
				roadObj.earnedShield(true);
				audio.PlayOneShot(shieldSoundClip);
			}
			catch(System.Exception e){}
		}
 		else if(collisionInfo.gameObject.name == "Concrete_Barrier")
		{
			try
			{
				roadObj.stopGame = true;
			}
			catch(System.Exception e){}
		}
		

	}




	void OnTriggerEnter(Collider collisionInfo)
	{
		


	}

}
