/*
 * Game-over screen that shows the last saved score and returns to scene 1 when waitingTime runs
 * out or Escape is released.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOver : MonoBehaviour {

	public GUIStyle scoreStyle;
	public float waitingTime;

	public int checkIn;

	private Dictionary<string,string> APP_IDS = new Dictionary<string,string>();

	void Start () {

		appnextAndroid.init("YOUR_APPNEXT_APP_ID"); 
		appnextAndroid.showPopup(); 

	}

	void Update () {

		if (Input.GetKeyUp(KeyCode.Escape)) 
			{Application.LoadLevel(1); }

		waitingTime-= Time.deltaTime;

		if(waitingTime>0){}
		else{Application.LoadLevel(1);}
	}


	void OnGUI(){



		// Because of >=, a tie also shows High Score, and with both keys unset GetInt returns 0
		// for each, so the label appears.
		if(PlayerPrefs.GetInt("Last Score") >= PlayerPrefs.GetInt("High Score"))
			GUI.Label(new Rect(Screen.width/2-100, Screen.height-200,100,30),"High Score!",scoreStyle);
		GUI.Label(new Rect(Screen.width/2-100, Screen.height-150,100,30),"Score : "+PlayerPrefs.GetInt("Last Score"),scoreStyle);




	}
}
