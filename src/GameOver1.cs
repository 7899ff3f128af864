/*
 * Game-over screen without the Start calls that shows the last score and loads scene 1 on Escape
 * or when waitingTime runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOver1 : MonoBehaviour {

	public GUIStyle scoreStyle;
	public float waitingTime;

	public int checkIn;

	private Dictionary<string,string> APP_IDS = new Dictionary<string,string>();

	void Start () {


	}

	void Update () {

		if (Input.GetKeyUp(KeyCode.Escape)) 
			{Application.LoadLevel(1); }

		// waitingTime drops by the frame time every frame, so a starting value of 5 reloads after
		// about five seconds.
		waitingTime-= Time.deltaTime;

		if(waitingTime>0){}
		else{Application.LoadLevel(1);}
	}


	void OnGUI(){



		if(PlayerPrefs.GetInt("Last Score") >= PlayerPrefs.GetInt("High Score"))
			GUI.Label(new Rect(Screen.width/2-100, Screen.height-200,100,30),"High Score!",scoreStyle);
		GUI.Label(new Rect(Screen.width/2-100, Screen.height-150,100,30),"Score : "+PlayerPrefs.GetInt("Last Score"),scoreStyle);




	}
}
