/*
 * Main menu driven by raycasts from a tap or click: the hit object's name picks an action, and
 * panels are switched by moving the main camera along x (0 main, 200 scores, 400 options), with
 * sound and control settings saved to PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuScript : MonoBehaviour {

	private Ray ray;
	private RaycastHit hit;
	public GUIStyle scoreStyle;
	public GUIStyle scoreStyle2;
	public TextMesh txtMesh;

	public int maxSco;

	private Dictionary<string,string> APP_IDS = new Dictionary<string,string>();


	void Start () {
		maxSco = PlayerPrefs.GetInt("High Coin", 0);
	}

	void Update () {


		// Touch input takes priority; the mouse is checked only on frames with no touches, and
		// only the first touch's Began phase counts.
		if (Input.touchCount > 0 )
		{
			if(Input.touches[0].phase==TouchPhase.Began)
			{
				ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				selectMenu();
			}
		}
		else if(Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			selectMenu();
		}
	}

	void OnGUI(){

		if(Camera.mainCamera.transform.position.x == 0)
		{
		}
	}


	void selectMenu()
	{
		if(Physics.Raycast(ray, out hit)) {
			// Play shifts the camera 100 units along x before loading scene 2.
			if (hit.transform.name == "Play")
			{Camera.mainCamera.transform.Translate(new Vector3(100,0,0)); Application.LoadLevel(2);}

			else if (hit.transform.name == "Exit")
			{Application.Quit();}

			else if (hit.transform.name == "Like")
			{Application.OpenURL(PlayerPrefs.GetString("myFBLink"));}

			else if (hit.transform.name == "About")
			{Application.OpenURL("https://play.google.com/store/apps/details?id=app.bus.racing");}

			else if (hit.transform.name == "ScoreMenu")
			{
				Vector3 cameraPosition = Camera.mainCamera.transform.position;
				cameraPosition.x = 200;
				Camera.mainCamera.transform.position = cameraPosition;

				// Fills text objects Score1, Score2 and so on from PlayerManager.playerPoints in
				// order, skipping any not found; index 0 writes "1.   " plus the first entry into
				// Score1.
				for(int i =0;i<PlayerManager.playerPoints.Count;i++)
				{
					if(GameObject.Find("Score"+(i+1))==null){
					continue;}

					txtMesh = GameObject.Find("Score"+(i+1)).GetComponent<TextMesh>();

					if(txtMesh == null){
					continue;}

					txtMesh.text = (i+1)+".   "+PlayerManager.playerPoints[i];
				}
			}

			else if (hit.transform.name == "Option")
			{
				Vector3 cameraPosition = Camera.mainCamera.transform.position;
				cameraPosition.x = 400;
				Camera.mainCamera.transform.position = cameraPosition;
				
				txtMesh = GameObject.Find("TurnOnOff").GetComponent<TextMesh>();
				txtMesh.text = "Turned "+PlayerPrefs.GetString("Sound", "On"); 
				
				txtMesh = GameObject.Find("SwipeTilt").GetComponent<TextMesh>();
				txtMesh.text = PlayerPrefs.GetString("Control", "Tilt"); 
			}
			
			else if (hit.transform.name == "TurnOnOff")
			{
				txtMesh = GameObject.Find("TurnOnOff").GetComponent<TextMesh>();
				
				// Sets the label to the bare value, saves it under Sound, then adds the prefix
				// back: "Turned On" stores "Off" and shows "Turned Off".
				if(txtMesh.text == "Turned On")
					txtMesh.text = "Off";
					
				else if(txtMesh.text == "Turned Off")
					txtMesh.text = "On";
				
				PlayerPrefs.SetString("Sound",txtMesh.text);
				txtMesh.text = "Turned "+txtMesh.text; 	
			}
			else if (hit.transform.name == "SwipeTilt")
			{
				txtMesh = GameObject.Find("SwipeTilt").GetComponent<TextMesh>();
				
				// Same toggle for Control, but this label holds the bare value, so it is stored
				// exactly as shown.
				if(txtMesh.text == "Tilt")
					txtMesh.text = "Swipe";
					
				else if(txtMesh.text == "Swipe")
					txtMesh.text = "Tilt";
				
				PlayerPrefs.SetString("Control",txtMesh.text); 
			}
			
			else if (hit.transform.name == "BackToMain")
			{
				Vector3 cameraPosition = Camera.mainCamera.transform.position;
				cameraPosition.x = 0;
				Camera.mainCamera.transform.position = cameraPosition;
			}
		}	
	}
}
