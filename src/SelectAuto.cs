/*
 * Runs the vehicle selection screen: touch drags or arrow keys set a camera target 30 units from
 * the current one, and Update slides the camera there one unit per frame. curAuto follows the
 * target and picks the coin price to check. OnGUI shows a lock, or a Select button that saves the
 * choice and loads the game scene.
 */
using UnityEngine;

[System.Serializable]
public class SelectAuto : MonoBehaviour {
	public float smoothingConstant = 0.01f;
	
	public GUIStyle scoreStyle;
	public GUIStyle coinStyle, lockStyle;
	RaycastHit hit;
	int joystickId;
	Touch previousTouch;
	bool endedTouch=true;
	float velocity = 0f;
	float time = 0;
	float acceleration = 0;
	bool loadGame =false;
	/// <summary>
	/// Target camera x, one of -5, 25 and 55, matching curAuto 0, 1 and 2 as indexes into
	/// selectCoin.
	/// </summary>
	float newPos = -5;
	public int maxCoin;
	public int[] selectCoin = new int[3];
	public int curAuto=0;
	public GUIStyle styleTxt;


	void Awake () {	
		Resources.UnloadUnusedAssets();
	}

	// Use this for initialization
	void  Start ()
	{
		maxCoin = PlayerPrefs.GetInt("High Coin",0);
	}
	
	// Update is called once per frame
	void  Update ()
	{
		if ( Input.GetKeyUp( KeyCode.Escape ) ) {
			Application.LoadLevel ( 1 );
		}
		// A 30-unit move takes 30 frames.
		if (newPos>Camera.mainCamera.transform.position.x) {
			Vector3 cameraPos = Camera.mainCamera.transform.position;
			cameraPos.x+=1f;
			Camera.mainCamera.transform.position = cameraPos;
		}
		if (newPos<Camera.mainCamera.transform.position.x) {
			Vector3 cameraPos = Camera.mainCamera.transform.position;
			cameraPos.x-=1f;
			Camera.mainCamera.transform.position = cameraPos;
		}
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Moved)
			{
				// The first Moved event after a release compares the touch with itself, so xMove
				// is 0 and nothing moves.
				if (endedTouch)
				{
					previousTouch = touch;
				}
				
				Swipe(touch);				
				
				previousTouch = touch;
				endedTouch = false;
			} else if (touch.phase == TouchPhase.Ended)
			{
				endedTouch = true;
				velocity=0;
				time=0;
			}
		}
		if (Input.touchCount==0) {
			if (Input.GetKeyUp(KeyCode.RightArrow)) {
				SwipebyArrow (false);
			} else if (Input.GetKeyUp(KeyCode.LeftArrow)) {
				SwipebyArrow (true);
			}
		}
	}
	
	void Swipe(Touch touch)
	{
		float xMove = touch.position.x - previousTouch.position.x;

		if (xMove > 0 ) {
			if(newPos<=-5)
			curAuto=0;
			
			else if (newPos==Camera.mainCamera.transform.position.x) {
				newPos-=30f;
				curAuto--;
			}
		} else if (xMove < 0) {
			if(newPos>=55)
				curAuto=2;
			
			else if (newPos==Camera.mainCamera.transform.position.x) {
				newPos+=30f;
				curAuto++;
			}
		}
	}
	/// <summary>
	/// LeftArrow passes true and steps back, as a rightward drag does; RightArrow steps forward.
	/// </summary>
	void SwipebyArrow(bool dir)
	{
		if (dir) {
			if(newPos<=-5)
				curAuto=0;

			else if (newPos==Camera.mainCamera.transform.position.x) {
				newPos-=30f;
				curAuto--;
			}
		} else if (dir == false) {
			if(newPos>=55)
				curAuto=2;

			else if (newPos==Camera.mainCamera.transform.position.x) {
				newPos+=30f;
				curAuto++;
			}
		}
		
	}

	void OnGUI()
	{
		if (!loadGame) {
			GUI.Label (new Rect ( 10, 30, Screen.width -20, 80 ),"Select Your Bus!",styleTxt);
			GUI.Label (new Rect ( 10, 80, Screen.width -20, 80 ), "Total Coins:  "+PlayerPrefs.GetInt("High Coin").ToString(),coinStyle);	
			// maxCoin is read once in Start; a price above it locks the vehicle.
			if (maxCoin < selectCoin[curAuto]) {
				GUI.Label (new Rect ( 10, Screen.height - 80, Screen.width -20, 80),selectCoin[curAuto]+" coins required to unlock",styleTxt);
					GUI.Label (new Rect ( Screen.width/2 - 50, Screen.height/2 - 25, 100, 50),"LOCKED",lockStyle);
			} else {
			if  ( GUI.Button ( new Rect ( 10, Screen.height - 120, Screen.width-20, 120), "Select"))
				{
					// The choice is taken from the camera x, not curAuto, so it falls to Auto1
					// while the camera is between stops.
					if (Camera.mainCamera.transform.position.x == 55)
						PlayerPrefs.SetString("Auto","Auto3");
					else if (Camera.mainCamera.transform.position.x == 25)
						PlayerPrefs.SetString("Auto","Auto2");
					else
						PlayerPrefs.SetString("Auto","Auto1");
					
					Vector3 cameraPos = Camera.mainCamera.transform.position;
					cameraPos.x=-120;
					Camera.mainCamera.transform.position = cameraPos;
					loadGame =true;
					Application.LoadLevel ( 3 );
				}	
			}
		}
	}
}
