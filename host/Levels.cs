// The levels the host builds: the objects of each of the game's scenes that the scripts look up,
// at the host's own places and sizes (README lists the screen points of what can be clicked).
using System;
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Each builder is filed under the level index that Engine.Load and Application.loadedLevel
	/// use; Program loads index 0 first.
	/// </summary>
	public static void Register()
	{
		Engine.levels[0] = BuildSplash;
		Engine.levels[1] = BuildMenu;
		Engine.levels[2] = BuildSelect;
		Engine.levels[3] = BuildRace;
		Engine.levels[4] = BuildGameOver;
	}

	/// <summary>
	/// While Engine.Load runs a builder, AddComponent holds back Awake, so the scripts added here
	/// wake only after the whole level exists and can find one another.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, params Type[] scripts)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		foreach (Type script in scripts)
			go.AddComponent(script);
		return go;
	}

	/// <summary>
	/// The box is centred on the position, so size (4, 1, 1) at y 3 covers x -2 to 2 and y 2.5 to
	/// 3.5.
	/// </summary>
	static GameObject Box(string name, float x, float y, float z, Vector3 size, params Type[] scripts)
	{
		GameObject go = Make(name, x, y, z, scripts);
		((BoxCollider)go.AddComponent(typeof(BoxCollider))).size = size;
		return go;
	}

	static GameObject Text(GameObject go, string text)
	{
		((TextMesh)go.AddComponent(typeof(TextMesh))).text = text;
		return go;
	}

	/// <summary>
	/// Camera.main finds the camera by the MainCamera tag, and the camera keeps the identity
	/// rotation, so it faces +z.
	/// </summary>
	static GameObject MainCamera(float x, float y, float z, params Type[] scripts)
	{
		GameObject go = Make("Main Camera", x, y, z, scripts);
		go.AddComponent(typeof(Camera));
		go.tag = "MainCamera";
		return go;
	}

	static void BuildSplash()
	{
		Make("Splash", 0, 0, 0, typeof(Splash));
		Make("VisualTAPSDKManager", 0, 0, 0, typeof(VisualTAPSDKManager));
	}

	// Pages side by side on x (main 0, scores 200, options 400), items 10 ahead of the camera.
	static void BuildMenu()
	{
		Vector3 item = new Vector3(4, 1, 1);
		MainCamera(0, 0, 0, typeof(MenuScript), typeof(Exit));
		string[] items = { "Play", "ScoreMenu", "Option", "Like", "About", "Exit" };
		for (int i = 0; i < items.Length; i++)
			Box(items[i], 0, 3 - 1.5f * i, 10, item);
		for (int i = 1; i <= 5; i++)
			Text(Make("Score" + i, 200, 4 - 1.5f * i, 10), i + ".   -");
		Box("BackToMain", 200, -4.5f, 10, item);
		Text(Box("TurnOnOff", 400, 1.5f, 10, item), "");
		Text(Box("SwipeTilt", 400, 0, 10, item), "");
		// Two objects share the name BackToMain, one per page; GameObject.Find gives the one made
		// first, which is the scores page's.
		Box("BackToMain", 400, -4.5f, 10, item);
		Make("PlayerManager", 0, 0, 0, typeof(PlayerManager));
		Make("EtcReview", 0, 0, 0, typeof(EtcReview));
		Make("VisualTAPSDKScreen", 0, 0, 0, typeof(VisualTAPSDKScreenScript));
	}

	static void BuildSelect()
	{
		MainCamera(-5, 0, 0, typeof(SelectAuto)).GetComponent<SelectAuto>().selectCoin = new int[] { 0, 25, 50 };
	}

	// The bus drives along z from 2 in lanes at x -0.3, 0 and 0.3, its camera 2 behind it.
	static void BuildRace()
	{
		// Vehicles are 0.2 wide and lanes 0.3 apart, so vehicles in neighbouring lanes never
		// overlap on x.
		Vector3 vehicle = new Vector3(0.2f, 0.2f, 0.6f), small = new Vector3(0.1f, 0.1f, 0.1f);
		// The Rigidbody makes Physics.Step test the bus against every other box; pairs in which
		// neither box has one are never tested.
		GameObject bus = Box("PlayerCharacter", 0, 0, 2, vehicle, typeof(Road), typeof(CollisionDetector), typeof(AudioSource), typeof(Rigidbody));
		bus.tag = "Player";
		// Parenting keeps the camera's world place, so in the bus's own frame it stays 0.5 above
		// and 2 behind.
		MainCamera(0, 0.5f, 0).transform.parent = bus.transform;
		Road road = bus.GetComponent<Road>();
		road.roadPath = Make("RoadPiece", 50, 0, 0).transform;
		road.surrouding1 = Make("Railing", 50, 0, 0).transform;
		road.rotatingCoin = Box("Coin", 50, 0, 0, small, typeof(coin_rotation)).transform;
		road.rotatingCoin.gameObject.tag = "Coin";
		road.shieldCoin = Box("Shield", 50, 0, 0, small, typeof(CollectibleAnimation)).transform;
		road.shieldCoin.gameObject.tag = "Shield";
		road.shieldEffect = Effect("ShieldEffect", bus);
		road.shieldEffect2 = Effect("ShieldEffect2", bus);
		road.pauseTex = new Texture2D { name = "pause" };
		road.playTex = new Texture2D { name = "play" };
		string[] digits = { "Three", "Two", "One" };
		for (int i = 0; i < 3; i++)
		{
			// Three, Two and One stand at z 20, 40 and 60 and read 3, 2 and 1; only the first two
			// get AutoDestrucor.
			GameObject digit = Text(Make(digits[i], 0, 0.5f, 20 * (i + 1), typeof(Countdown)), "" + (3 - i));
			digit.GetComponent<Countdown>().mainObject = bus;
			if (i < 2)
				digit.AddComponent(typeof(AutoDestrucor));
		}
		int[] speeds = { 40, 45, 50, 55, 35 };
		for (int i = 0; i < speeds.Length; i++)
		{
			GameObject car = Box("Car" + (i + 1), 0, 0, 0, vehicle, typeof(TrafficController), typeof(Rigidbody));
			car.tag = "TrafficMotor";
			car.GetComponent<TrafficController>().speed = speeds[i];
		}
		Make("TrafficManager", 0, 0, 0, typeof(TrafficManager)).GetComponent<TrafficManager>().motors = new TrafficController[0];
		// Barriers 0.1 thick at x ±0.55 leave an open width from -0.5 to 0.5, and their 100000
		// length spans z -50000 to 50000.
		Box("Concrete_Barrier", 0.55f, 0, 0, new Vector3(0.1f, 1, 100000));
		Box("Concrete_Barrier", -0.55f, 0, 0, new Vector3(0.1f, 1, 100000));
		// As a trigger, the collectible reports OnTriggerEnter rather than OnCollisionEnter; it
		// covers z 3.95 to 4.05, just ahead of the bus's front at 2.3.
		Box("Collectible", 0, 0, 4, small, typeof(CollectibleObject), typeof(CollectibleAnimation)).collider.isTrigger = true;
		Make("PlayerManager", 0, 0, 0, typeof(PlayerManager));
	}

	static MeshRenderer Effect(string name, GameObject bus)
	{
		GameObject effect = Make(name, 0, 0, 2, typeof(MeshRenderer));
		effect.transform.parent = bus.transform;
		return effect.GetComponent<MeshRenderer>();
	}

	static void BuildGameOver()
	{
		MainCamera(0, 0, 0);
		Make("GameOver", 0, 0, 0, typeof(GameOver)).GetComponent<GameOver>().waitingTime = 3;
	}
}
