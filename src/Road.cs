/*
 * Drives the player's vehicle in the endless-road scene. FixedUpdate moves pooled road, railing
 * and coin objects to just ahead of the camera, adds score and sets speed from touch or keys.
 * Update steers sideways, by tilt or by lane-snapping swipes, and moves the object forward. OnGUI
 * shows the speed, score and shield time it shares with these methods, and pauses through
 * Time.timeScale. Once stopGame is set, by the score cap or by a traffic collision, Update plays a
 * fall, slows the vehicle, stores score and coins in PlayerPrefs and loads another scene.
 */
using UnityEngine;

[System.Serializable]
public class Road : MonoBehaviour {
	public Transform roadPath;
	public Transform surrouding1;
	public Transform surrouding2;
	public Transform rotatingCoin;
	public Transform shieldCoin;
	
	public MeshRenderer shieldEffect,shieldEffect2;
	public float speed = 60; 
	public float maxSpeed = 500;
	float min_speed = 60;
	public float orientation;
	public ORIENTMODE orientMode = ORIENTMODE.TILT;
	public Touch touch;
	/// <summary>
	/// Filled in Awake and reused as ring buffers through currentRoad, coinPos and railingPos, so
	/// no objects are created during play.
	/// </summary>
	public Transform[] roadPaths = new Transform[40];
	public Transform[] rotatingCoins = new Transform[50];
	public Transform shieldObj;
	public Transform[] railingPaths = new Transform[38];
	public Transform[] roadSurrounding = new Transform[2];
	public GameObject[] traffic = new GameObject[6];
	public Vector3 bike_postion;
	/// <summary>
	/// startPositionValue is the z of the next road slot to fill; it grows by one per placed
	/// segment, so segments sit one unit apart.
	/// </summary>
	public int startPositionValue, currentRoad, railingPos, roadSurroundingPos, coinPos;
	public int touchStart=0;
	/// <summary>
	/// Road segments left before another coin run may be tried.
	/// </summary>
	public int showCoins;
	public float shieldTime;
	public int score =0;
	public int coins =0;
	public int maxScore=200000000;
	public AudioClip lowSpeedAudioClip;
	public AudioClip acceleratingSoundClip;
	public AudioClip gamestopSoundClip;
	public AudioClip engineSound;
	public GameObject loading;
	public bool stopGame = false;	
	public bool startGame;
	public bool pauseGame;
	public GUIStyle scoreStyle;
	public Texture2D playTex, pauseTex;
	[System.NonSerialized]
	public static int sleepTimeout;
	AudioSource[] allAudioSources;
	Transform from;
	Transform to;
	public float swipeSpeed = 1;
	public bool swiping;
	public Vector3 touchPosStart;
	public Vector3 touchPosEnd;
	
	void  Awake()
	{
		allAudioSources = GameObject.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

		for(int i =0;i<roadPaths.Length;i++)
		{
			roadPaths[i] = Instantiate(roadPath, new Vector3(0,0,startPositionValue),Quaternion.identity) as Transform;
			startPositionValue+=1;
		}
		// Reset to 0, so FixedUpdate lays the pooled segments again from z = 0 upward.
		startPositionValue=0;
		for(int i =0;i<rotatingCoins.Length;i++)
		{
			rotatingCoins[i] = Instantiate(rotatingCoin, new Vector3(0,0,0),Quaternion.identity) as Transform;
			startPositionValue+=1;
		}
		
		shieldObj = Instantiate(shieldCoin, Vector3.zero, Quaternion.identity) as Transform;
		startPositionValue=0;

		for(int i =0;i<roadSurrounding.Length;i++)
		{	
			startPositionValue+=1;
		}

		startPositionValue=0;
		for(int i =0;i<railingPaths.Length;i++)
		{
			railingPaths[i] = Instantiate(surrouding1, new Vector3(1.146718f,0.8252627f,startPositionValue),Quaternion.identity) as Transform;
			startPositionValue+=1;
		}

		startPositionValue=0;
		Resources.UnloadUnusedAssets();

		audio.clip = lowSpeedAudioClip;
		audio.PlayOneShot(engineSound);
	}
	

	
	//Use this for initialization
	void  Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		foreach (AudioSource audio in GetComponentsInChildren(typeof(AudioSource))) {
			if(PlayerPrefs.GetString("Sound","On")=="On")
				audio.mute  = false;
			else if(PlayerPrefs.GetString("Sound","On")=="Off")
				audio.mute  = true;
		}
		
		if(PlayerPrefs.GetString("Control","Tilt")=="Tilt")
			orientMode=ORIENTMODE.TILT;
		else if(PlayerPrefs.GetString("Control","Tilt")=="Swipe")
			orientMode=ORIENTMODE.SWIPE;
		
	}
	
	void FixedUpdate()
	{
		if ( score > maxScore && !stopGame) {
			stopGame=true;
		}
		
		if(!stopGame && startGame)
		{
			if (!pauseGame)
				score = (int)(score + speed/60);
			
			// At most one segment is placed per physics step, which keeps the laid road about 30
			// units ahead of the camera.
			if(startPositionValue - Camera.mainCamera.transform.position.z<30)//init road ahead of camera
			{
				if(showCoins>0)
				{
					showCoins--;
				}
				else if(showCoins==0 && !(Random.value <=0.5f))
				{
					// Reached with a one-in-two chance; the int Range excludes its upper bound, so
					// a run has 10 to 14 coins.
					showCoins = Random.Range(10,15);
					// Gives -1, 0 or 1, so after the division by 10 coins sit at x -0.3, 0 or 0.3,
					// the lanes onSwiping snaps to.
					float randomPosX = Random.Range(-1,2)*3;
					Debug.Log(randomPosX);
					for(int i=0;i<showCoins;i++)
					{
						rotatingCoins[coinPos].transform.position = new Vector3(randomPosX/10,0,startPositionValue+i);
						if (coinPos >= rotatingCoins.Length - 1)
							coinPos = 0;
						else
							coinPos++;
					}
					// About one run in ten also moves the shield pickup to a random lane,
					// showCoins to showCoins + 9 units behind the slot being filled.
					if(Random.value > 0.9f)
					{
						float randomPos = Random.Range(-1,2)*3;
						shieldObj.transform.position = new Vector3(randomPos/10,0,startPositionValue-Random.Range(showCoins,showCoins+10));
						
						Debug.Log("Shield appeared");
					}
					// The next try waits for the run plus a 25 to 29 segment gap: a 12-coin run
					// plus 27 waits 39 segments.
					showCoins+=Random.Range(25,30);
					
				}
				
				// The pooled segment placed longest ago moves to the new slot, so the road stays
				// unbroken for the 40 slots behind it.
				roadPaths[currentRoad].transform.position = new Vector3(0,0,startPositionValue);				
				if (currentRoad >= roadPaths.Length - 1)
					currentRoad = 0;
				else
					currentRoad++;
				
				railingPaths[railingPos].transform.position = new Vector3(1.146718f,0.8252627f,startPositionValue);
				
				if (railingPos >= railingPaths.Length - 1)
					railingPos = 0;
				else
					railingPos++;
				
				startPositionValue=startPositionValue+1;	
				
			}
			
			

			// Only the first touch counts: Began holds the throttle with the looping accelerating
			// sound, Ended releases it, and no touch releases it too.
			if (Input.touchCount > 0)
			{
				if(Input.touches[0].phase == TouchPhase.Began)
				{					
					audio.clip = acceleratingSoundClip;
					audio.loop = true;
					audio.Play();
					touchStart=1;
				}
				else if(Input.touches[0].phase == TouchPhase.Ended)
				{
					audio.clip = lowSpeedAudioClip;
					audio.loop = true;
					audio.Play();	
					touchStart=0;
				}
			}
			else
			{
				touchStart=0;
			}
			
			if(touchStart==1)
			{
				// The ceiling grows with score by integer division: at score 30000 it is 60 + 90 +
				// 20 = 170. Speed gains 10 only while it is below both this and maxSpeed.
				if(speed < min_speed + 90 + score/1500 && speed < maxSpeed)
					speed+=10;
			}
			else
			{				
				// When released, speed falls 10 per step down to 60 + score/1500, which is 80 at
				// score 30000.
				if(speed > min_speed + score/1500)
					speed-=10;
			}	

			if ( Input.GetKeyUp( KeyCode.Escape ) ) {
				Application.LoadLevel ( 1 );
			}
			
			if(Input.GetKey(KeyCode.UpArrow))
			{
				if(speed < maxSpeed)
					speed += 10; 
			}	
			else if( Input.GetKeyDown(KeyCode.Space) && speed > 0 )
			{				
					speed -= 1;
			}		
		}
	}
	
	void OnGUI()
	{
		GUI.Label (new Rect ( Screen.width - 220, 20, 100, 30 ), "Score:" + score/10,scoreStyle);
		GUI.Label (new Rect ( Screen.width - 220, 50, 100, 30 ), "Coins:" + coins,scoreStyle);
		GUI.Label (new Rect ( Screen.width - 220, 80, 100, 30 ), "Shield time:" +shieldTime,scoreStyle);
		GUI.Label (new Rect ( Screen.width - 220, 110, 100, 30), "Speed:" +speed + " km/h",scoreStyle);

		if (!pauseGame) {
			// Time.timeScale 0 halts FixedUpdate and makes Time.deltaTime 0 in Update;
			// AudioListener.volume 0 silences every source.
			if (GUI.Button (new Rect ( 25, 20, 70, 70), pauseTex)) {
				pauseGame=true;		
				Time.timeScale=0;				
				audio.Pause();
				AudioListener.volume=0;
			}
		}
		if (pauseGame) {
			if (GUI.Button (new Rect ( 25, 20, 70, 70), playTex)) {
				pauseGame=false;		
				Time.timeScale=1;				
				audio.Play();
				AudioListener.volume=1;
			}
		}
	}
	
	/// <summary>
	/// Returns false and snaps to a lane once the player is within 0.03, or within this frame's
	/// sideways step, of a lane in the direction of motion; returns true while a lane lies ahead
	/// out of reach, and false when no lane lies ahead.
	/// </summary>
	bool onSwiping()
	{
		float moveTo =0;
		float[] trackPosition = {-0.3f,0f,0.3f};
		bool laneAhead = false;

		foreach (float track in trackPosition) {
			// Multiplying by orientation makes moveTo positive only for lanes on the side being
			// steered toward. Example: orientation 1, speed 60 and deltaTime 0.02 give a step of
			// 0.024; at x 0.28 steering right, lane 0.3 has moveTo 0.02 and is snapped to.
			moveTo = (track - this.gameObject.transform.position.x) * orientation;
			if (moveTo > 0){
				laneAhead = true;
				// moveTo is the distance times |orientation|, so the step is scaled the same way.
				if (moveTo < 0.03f || moveTo <= orientation*orientation*2*speed*Time.deltaTime/100) {
					Vector3 trackPos = this.gameObject.transform.position;
					trackPos.x = track;
					this.gameObject.transform.position = trackPos;
					return false;
				}

			}				
		}			
		// At an outer lane steering outward no lane is ahead, so Update zeroes orientation and the
		// player stays on the three lanes.
		return laneAhead;
	}
	
	void Update()
	{
		if(!stopGame && startGame)
		{
			if ( orientMode == ORIENTMODE.TILT ) {
				orientation = Input.acceleration.x/2;
			} else if ( orientMode == ORIENTMODE.SWIPE ) {
				
				if ( Input.touchCount == 0 ) {
					if ( Input.GetKeyUp ( KeyCode.LeftArrow ) ) {
						orientation = -swipeSpeed;
					} else if ( Input.GetKeyUp ( KeyCode.RightArrow ) ) {
						orientation = swipeSpeed;
					} 
					
				}
				else if (Input.touchCount == 1) {
					touch = Input.touches[0];
					
					if (touch.phase == TouchPhase.Began) {
						touchPosStart = touch.position;
					}
					if (touch.phase == TouchPhase.Ended) {
						// The touch must move more than 10 pixels sideways between Began and
						// Ended; shorter taps leave orientation unchanged.
						if(touch.position.x > touchPosStart.x + 10) {
							orientation = swipeSpeed;
						}
						else if(touch.position.x < touchPosStart.x - 10)	{
							orientation = -swipeSpeed;
						}
					}						
				}
				
				if(orientation!=0 && !onSwiping()) {
					orientation=0;
				}
			}
			
			// Moves in local space, forward by 3 × speed × deltaTime / 100: speed 60 at deltaTime
			// 0.02 advances 0.036 units.
			gameObject.transform.Translate(new Vector3(orientation*2,0,3)*speed*Time.deltaTime/100);//3 and 2 are limits for x and z axis
			
			// Only while the shield lasts is x clamped to the outer lanes at ±0.3.
			if(shieldTime>0)
			{
				shieldTime-=Time.deltaTime;
				Vector3 clampedPos = gameObject.transform.position;
				clampedPos.x = Mathf.Clamp ( clampedPos.x, -.3f, .3f );
				gameObject.transform.position = clampedPos;
			}
			else if(shieldTime<=0)
			{
				shieldTime =0;
				// Runs every frame with no shield, setting traffic colliders back to solid each
				// time.
				earnedShield(false);
			}
		}
		else if(stopGame)
		{
			// startGame is cleared inside, so stopping the sources found in Awake, the stop sound
			// and the camera nudge happen once.
			if(startGame)
			{
				foreach (AudioSource audio in allAudioSources) {
					audio.Stop();
				}
				Debug.Log(startGame);
				audio.Stop();			
				audio.clip = gamestopSoundClip;
				audio.loop = false;
				audio.Play();
				Vector3 cameraPos = Camera.mainCamera.transform.position;
				cameraPos.z +=0.5f;
				Camera.mainCamera.transform.position = cameraPos;
				startGame=false;
			}
			
			Debug.Log(transform.rotation.z);
			// rotation.z is a quaternion component, not an angle; the vehicle tips at 30 degrees
			// per second and sinks while it is at or below 0.52.
			if ( transform.rotation.z <= 0.52f)
			{
				transform.Rotate(0, 0, Time.deltaTime*30);
				Vector3 fallPos = transform.position;
				fallPos.y-= Time.deltaTime*0.15f;
				fallPos.x=0;
				transform.position = fallPos;
			}
			if(speed >= 10 )
				speed -= 10;
			else
			{
				speed = 0;
				// Dividing by 10 makes the stored score match the value OnGUI showed.
				score /=10;
				PlayerPrefs.SetInt("Last Score", score);
				if (PlayerPrefs.GetInt("High Score") < score)
					PlayerPrefs.SetInt("High Score", score);	
				
				GameObject playerManager = GameObject.Find("PlayerManager");
				playerManager.SendMessage("saveScore", score,SendMessageOptions.DontRequireReceiver);	
				
				// Adds this run's coins to the lasting total that the selection screen compares
				// with unlock prices.
				int totalCoins = PlayerPrefs.GetInt("High Coin",0);
				totalCoins+=coins;				
				PlayerPrefs.SetInt("High Coin", totalCoins);
				
				Application.LoadLevel(4);
			}
			
			//always keep moving at current speed
			transform.Translate(new Vector3(0,0,3)*speed*Time.deltaTime/100);						
		} 
	}
	
	//set the status of trafficPlayer and shild alarm
	//set the status of earned to false when shild is used
	public void earnedShield(bool status){
		
		GameObject[] setTrafficPlayers=null;
		//find all the trafficPlayers
		setTrafficPlayers = GameObject.FindGameObjectsWithTag("TrafficMotor");
		Debug.Log("earned: "+setTrafficPlayers.Length+":"+status);
		//iterate all the trafficPlayers and set the status
		foreach(GameObject trafficPlayer in setTrafficPlayers){
			// Trigger colliders raise no collision events, so while status is true traffic cannot
			// reach OnCollisionEnter and end the run.
			trafficPlayer.collider.isTrigger = status;
		}
		shieldEffect.enabled=status;
	}
}
