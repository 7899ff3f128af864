/*
 * Slides this countdown object toward negative z at 20 units per second; the one named One, once
 * below z 1, starts the Road game and its audio, then destroys itself.
 */
using UnityEngine;

public class Countdown : MonoBehaviour {

	public GameObject mainObject = null;

	public int startZ;
	
	void Start() {
	
		startZ = (int)transform.gameObject.transform.position.z;

	
	}

	void Update() {
	
		transform.gameObject.transform.Translate(new Vector3(0,0,-20)*Time.deltaTime);


		if(this.gameObject.name == "One")
		{
			if(transform.gameObject.transform.position.z < 1)
			{
				Road roadObj = (Road)mainObject.GetComponent(typeof(Road));
				roadObj.startGame = true;
				roadObj.audio.Play();
				Destroy(transform.gameObject);
			}
		}

	}
}
