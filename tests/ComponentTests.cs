using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ComponentTests : HostTest
{
	/// <summary>
	/// Counts literal occurrences of a printed call; escaping keeps its parentheses and dots from
	/// being read as pattern syntax.
	/// </summary>
	static int Count(string printed, string call) { return Regex.Matches(printed, Regex.Escape(call)).Count; }

	[Fact]
	public void GameOverAsksForTheAdOnceShowsTheScoreAndReturnsToTheMenu()
	{
		// Last and high scores are equal, which the first part expects to add the high-score
		// label; the second part raises the high score to 13 so only the score line remains.
		PlayerPrefs.SetInt("Last Score", 12);
		PlayerPrefs.SetInt("High Score", 12);
		Engine.Load(4);
		// Within ten frames the ad plug-in must be initialised and its popup shown, each exactly
		// once.
		string printed = Output(() => Frames(10));
		Assert.Equal(1, Count(printed, "appnextAndroid.init(YOUR_APPNEXT_APP_ID)"));
		Assert.Equal(1, Count(printed, "appnextAndroid.showPopup()"));
		Assert.Equal(new[] { "label: High Score!", "label: Score : 12" }, Engine.gui);
		// After 148 frames in all the screen is still level 4, and four frames later it is the
		// menu, so the return falls between frames 148 and 152.
		Frames(138);
		Assert.Equal(4, Application.loadedLevel);
		Frames(4);
		Assert.Equal(1, Application.loadedLevel);

		PlayerPrefs.SetInt("High Score", 13);
		Engine.Load(4);
		// Escape cuts the wait short: one frame draws the screen and the next has already loaded
		// the menu.
		Engine.Key(KeyCode.Escape);
		Frames(1);
		Assert.Equal(new[] { "label: Score : 12" }, Engine.gui);
		Frames(1);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void GameOver1ShowsTheScoreWithNoAd()
	{
		// The wait is shortened so the menu follows within 50 frames; this variant must draw the
		// same labels but print nothing from the ad plug-in.
		PlayerPrefs.SetInt("Last Score", 7);
		((GameOver1)new GameObject("GameOver1").AddComponent(typeof(GameOver1))).waitingTime = 1;
		Assert.DoesNotContain("appnext", Output(() => Frames(1)));
		Assert.Equal(new[] { "label: High Score!", "label: Score : 7" }, Engine.gui);
		Assert.Contains("level 1 loaded", Output(() => Frames(50)));
	}

	[Fact]
	public void TheAdSdkManagerStartsTheSdkOnceAndFollowsTheMainCamera()
	{
		// Within two frames of level 0, the manager is expected to configure the SDK component,
		// start the Java side with the current activity and product ID, turn debug off and hand
		// over the main camera.
		Engine.Load(0);
		string printed = Output(() => Frames(2));
		Assert.Contains("VisualTAPManager.setProductID(PLEASE ENTER PRODUCT ID HERE, http://www.visualtap.com, ANDROID, All, True)", printed);
		Assert.Contains("java com.NEONFIVE.VisualTAPSDK.VisualTAPActivity.VisualTAPInit(com.unity3d.player.UnityPlayer.currentActivity, PLEASE ENTER PRODUCT ID HERE)", printed);
		Assert.Contains("VisualTAPManager.setDebug(False)", printed);
		Assert.Contains("VisualTAPManager.setCamera(Main Camera)", printed);
		GameObject manager = GameObject.Find("VisualTAPSDK_MANAGER");
		Assert.NotNull(manager.GetComponent<VisualTAPSDK.VisualTAPManager>());

		// A second manager and one with an empty product ID are added; after a frame only one
		// manager may remain.
		new GameObject("Copy").AddComponent(typeof(VisualTAPSDKManager));
		((VisualTAPSDKManager)new GameObject("NoID").AddComponent(typeof(VisualTAPSDKManager))).productID = "";
		Frames(1);
		Assert.Single(Object.FindObjectsOfType(typeof(VisualTAPSDKManager)));
		// The object found earlier outlives the level change and must pick up the new level's main
		// camera; SendMessage on it reaches the SDK component's setInputEnabled.
		Engine.Load(2);
		printed = Output(() => Frames(2));
		Assert.Contains("VisualTAPManager.setCamera(Main Camera)", printed);
		Assert.Contains("VisualTAPManager.setInputEnabled(True)", Output(() => manager.SendMessage("setInputEnabled", true, SendMessageOptions.DontRequireReceiver)));
	}

	[Fact]
	public void SdkScreensRegisterAfterATenthOfASecondOrGoWithoutAManager()
	{
		Engine.Load(0);
		Frames(1);
		// The screen registers with the manager only after frame 5 and by frame 8 of the level.
		Assert.DoesNotContain("addScreen", Output(() => Frames(4)));
		Assert.Contains("VisualTAPManager.addScreen(VisualTAPSDKScreen)", Output(() => Frames(3)));

		// Level 1 has no manager, so its screen object is expected to be gone after one frame.
		Engine.Reset();
		Engine.Load(1);
		Frames(1);
		Assert.Null(GameObject.Find("VisualTAPSDKScreen"));
	}

	[Fact]
	public void TheMenuAsksForAReviewOnce()
	{
		Engine.Load(1);
		// Five menu frames must give exactly one review request, asking after 5 launches with no
		// hours of delay before or between prompts.
		Assert.Equal(1, Count(Output(() => Frames(5)), "EtceteraAndroid.askForReview(5, 0, 0, Enjoying "));
	}

	[Fact]
	public void CoinsAndCollectiblesSpinAboutTheVerticalAxis()
	{
		Engine.Load(3);
		Frames(50);
		// For a turn about the vertical axis the quaternion's y is sin(angle/2), so after 50
		// frames the coin has turned 90° (sin 45°) and the collectible 30° (sin 15°).
		Assert.Equal(System.Math.Sin(System.Math.PI / 4), GameObject.Find("Coin").transform.rotation.y, 3);
		Assert.Equal(System.Math.Sin(System.Math.PI / 12), GameObject.Find("Collectible").transform.rotation.y, 3);
	}

	[Fact]
	public void ACollectibleStaysWhenAnythingButThePlayerEntersIt()
	{
		Engine.Load(3);
		Frames(1);
		// A traffic car, not the player, is put on the collectible, and the pickup has to survive
		// it.
		GameObject.Find("Car1").transform.position = GameObject.Find("Collectible").transform.position;
		Frames(2);
		Assert.NotNull(GameObject.Find("Collectible"));
	}

	[Fact]
	public void AQuickLongSwipeMovesTheControllerOneUnitAlongItsMainAxis()
	{
		Transform controller = new GameObject("Controller").transform;
		((swipe)new GameObject("Swipe").AddComponent(typeof(swipe))).controller = controller;
		// Each row holds extra frames held, end x, end y, and the expected controller x and y;
		// every touch begins at (100,100) and moves accumulate. Row one goes 100 right and 20 up,
		// giving x +1; row two goes 60 down, giving y −1; row three is long but held 30 extra
		// frames, row four is only 30 long, and neither moves anything.
		float[,] touches = { { 0, 200, 120, 1, 0 }, { 0, 110, 40, 1, -1 }, { 30, 300, 100, 1, -1 }, { 0, 130, 100, 1, -1 }, { 0, 100, 100, 1, -1 } };
		for (int i = 0; i < touches.GetLength(0); i++)
		{
			Engine.SetTouch(TouchPhase.Began, 100, 100);
			Frames(1 + (int)touches[i, 0]);
			// The last touch is cancelled before it ends, so even a 200-pixel swipe to x 300 must
			// leave the controller in place.
			if (i == 4)
			{
				Engine.SetTouch(TouchPhase.Canceled, 100, 100);
				Frames(1);
				touches[i, 1] = 300;
			}
			Engine.SetTouch(TouchPhase.Ended, touches[i, 1], touches[i, 2]);
			Frames(1);
			Assert.Equal(new Vector3(touches[i, 3], touches[i, 4], 0), controller.position);
		}
	}

	[Fact]
	public void MeshCombinerJoinsTheChildrenMeshesAtTheirPlacesUnderItself()
	{
		GameObject whole = new GameObject("Whole");
		whole.transform.position = new Vector3(1, 0, 0);
		whole.AddComponent(typeof(MeshCombiner));
		GameObject part = new GameObject("Part");
		part.transform.position = new Vector3(0, 2, 0);
		part.transform.parent = whole.transform;
		part.AddComponent(typeof(MeshFilter));
		// Both the parent's and the child's filters get a one-vertex mesh at local (1,0,0); in the
		// parent's space the child's vertex lands at (1,2,0) minus the parent's (1,0,0), which is
		// (0,2,0).
		foreach (MeshFilter filter in whole.transform.GetComponentsInChildren<MeshFilter>())
			filter.sharedMesh = new Mesh { vertices = new[] { new Vector3(1, 0, 0) } };
		Frames(1);
		Assert.Equal(new[] { new Vector3(1, 0, 0), new Vector3(0, 2, 0) }, whole.GetComponent<MeshFilter>().mesh.vertices);
		// The merged child is expected to be switched off while the parent stays active.
		Assert.False(part.active);
		Assert.True(whole.active);
	}
}
