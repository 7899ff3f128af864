using UnityEngine;

public class Exit : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// Quits only from the main menu page, where the camera is at x = 0.
			if(Camera.mainCamera.transform.position.x == 0)
				Application.Quit();
		}

	}
}
