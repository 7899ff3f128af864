/*
 * Covers the race level, from the countdown through road laying, coins, steering, traffic, the
 * shield and pausing, to the crash that leads to the score screen. Most tests start through
 * StartRace, which leaves the race running. They then move objects by hand, feed touches, keys and
 * tilt through the engine, and read fields on Road, TrafficController and TrafficManager directly.
 * The bus stands at z 2, which the traffic and swipe tests rely on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : HostTest
{
	static GameObject Bus { get { return GameObject.Find("PlayerCharacter"); } }

	// Loads the race, with no coin runs on the way, and runs the countdown until One starts it.
	static Road StartRace()
	{
		Engine.Load(3);
		Road road = Bus.GetComponent<Road>();
		road.showCoins = 100000;
		// 150 frames take the countdown past One, as the countdown test shows.
		Frames(150);
		return road;
	}

	static void Ahead(Transform t, float distance) { t.position = Bus.transform.position + new Vector3(0, 0, distance); }

	[Fact]
	public void CountdownDigitsRunPastTheCameraAndOneStartsTheRace()
	{
		Engine.Load(3);
		Frames(50);
		// At frame 50 the Three digit sits at z 0 and is gone by frame 55; by frame 150 Two and
		// One are gone, and the race and its sound have started.
		Assert.Equal(0, GameObject.Find("Three").transform.position.z, 3);
		Frames(5);
		Assert.Null(GameObject.Find("Three"));
		Assert.False(Bus.GetComponent<Road>().startGame);
		Assert.False(Bus.GetComponent<AudioSource>().playing);
		Frames(95);
		Assert.Null(GameObject.Find("Two"));
		Assert.Null(GameObject.Find("One"));
		Assert.True(Bus.GetComponent<Road>().startGame);
		Assert.True(Bus.GetComponent<AudioSource>().playing);
	}

	// Unplaced coins are marked off the road, and the bus runs through everything.
	static void MarkCoins(Road road)
	{
		// Coins keep the marker x of 9 until the road places them, which is how the tests below
		// tell placed coins apart.
		Bus.collider.isTrigger = true;
		foreach (Transform coin in road.rotatingCoins)
			coin.position = new Vector3(9, 9, 9);
	}

	[Fact]
	public void RoadPiecesRailingsAndCoinRunsAreLaidAhead()
	{
		Engine.Load(3);
		Road road = Bus.GetComponent<Road>();
		MarkCoins(road);
		Frames(600);
		float end = road.startPositionValue;
		// After 600 frames the far end of the road is about 30 ahead of the camera. The 40 road
		// pieces form a ring: the newest, just before currentRoad, sits 1 short of the end, and
		// the oldest, at currentRoad, sits 40 short. With currentRoad 5 the newest is index
		// (5+39)%40 = 4.
		Assert.InRange(end - Camera.main.transform.position.z, 29, 31);
		Assert.Equal(end - 1, road.roadPaths[(road.currentRoad + 39) % 40].position.z);
		Assert.Equal(end - 40, road.roadPaths[road.currentRoad].position.z);
		Assert.Equal(end - 38, road.railingPaths[road.railingPos].position.z);
		List<Vector3> placed = road.rotatingCoins.Select(c => c.position).Where(p => p.x != 9).OrderBy(p => p.z).ToList();
		// Splits the placed coins, sorted by z, into runs wherever z does not step by exactly 1.
		// Each run must hold 10 to 14 coins in one lane and begin at least 26 after the previous
		// run's end; the starting lastEnd of −100 lets the first run pass.
		int start = 0, lastEnd = -100;
		for (int i = 1; i <= placed.Count; i++)
			if (i == placed.Count || placed[i].z != placed[i - 1].z + 1)
			{
				Assert.InRange(i - start, 10, 14);
				Assert.True(placed.Skip(start).Take(i - start).All(p => p.x == placed[start].x));
				Assert.True(placed[start].z - lastEnd >= 26);
				lastEnd = (int)placed[i - 1].z + 1;
				start = i;
			}
		Assert.True(placed.Count >= 10);
	}

	[Fact]
	public void ACoinRunPastTheEndOfThePoolGoesOnFromItsStart()
	{
		Engine.Load(3);
		Road road = Bus.GetComponent<Road>();
		MarkCoins(road);
		// A run started at slot 45 wraps: slots 45 to 49 take its first five coins and slot 0 goes
		// on one unit ahead in the same lane. For a run of 12, slots 0 to 6 are used and coinPos
		// ends at 7.
		road.coinPos = 45;
		while (road.rotatingCoins[45].position.x == 9)
			Frames(1);
		int length = road.rotatingCoins.Count(c => c.position.x != 9);
		Assert.Equal(length - 5, road.coinPos);
		Assert.Equal(road.rotatingCoins[49].position.z + 1, road.rotatingCoins[0].position.z);
		Assert.Equal(road.rotatingCoins[45].position.x, road.rotatingCoins[length - 6].position.x);
	}

	[Fact]
	public void TouchAndKeysSetTheSpeedAndTheHudShowsIt()
	{
		Road road = StartRace();
		// The score rises by one per racing frame, and a stray OnGUI call must not add to it.
		int score = road.score;
		Frames(10);
		Assert.Equal(score + 10, road.score);
		Bus.SendMessage("OnGUI", null, SendMessageOptions.DontRequireReceiver);
		Assert.Equal(score + 10, road.score);
		// Twelve frames of touch take the speed to 150, twelve without take it to 60, UpArrow held
		// three frames gives 70, and Space then gives 59. The HUD shows the score divided by 10.
		Engine.SetTouch(TouchPhase.Began, 400, 240);
		Frames(12);
		Assert.Equal(150, road.speed);
		Assert.Equal(new[] { "label: Score:" + road.score / 10, "label: Coins:0", "label: Shield time:0", "label: Speed:150 km/h", "button: [pause]" }, Engine.gui);
		Engine.SetTouch(TouchPhase.Ended, 400, 240);
		Frames(12);
		Assert.Equal(60, road.speed);
		Engine.Hold(KeyCode.UpArrow);
		Frames(3);
		Assert.Equal(70, road.speed);
		Engine.Release(KeyCode.UpArrow);
		Frames(2);
		Engine.Key(KeyCode.Space);
		Frames(1);
		Assert.Equal(59, road.speed);
	}

	[Fact]
	public void TiltSteersSwipeChangesLaneAndArrowsStepWithoutAMode()
	{
		StartRace();
		// In tilt mode, tilting 0.5 for ten frames moves the bus 0.06 sideways.
		Engine.Tilt(0.5f);
		Frames(10);
		Assert.Equal(0.06f, Bus.transform.position.x, 3);

		Engine.Reset();
		PlayerPrefs.SetString("Control", "Swipe");
		StartRace();
		// In swipe mode an arrow moves one lane, 0.3; a second right arrow at the edge stays put,
		// a 20-pixel left swipe returns to the middle, and at speed 500 a lane change ends within
		// five frames.
		Engine.Key(KeyCode.RightArrow);
		Frames(20);
		Assert.Equal(0.3f, Bus.transform.position.x);
		Engine.Key(KeyCode.RightArrow);
		Frames(20);
		Assert.Equal(0.3f, Bus.transform.position.x);
		Engine.SetTouch(TouchPhase.Began, 400, 240);
		Frames(1);
		Engine.SetTouch(TouchPhase.Ended, 380, 240);
		Frames(20);
		Assert.Equal(0, Bus.transform.position.x);
		Bus.GetComponent<Road>().speed = 500;
		Engine.Key(KeyCode.LeftArrow);
		Frames(5);
		Assert.Equal(-0.3f, Bus.transform.position.x);

		Engine.Reset();
		PlayerPrefs.SetString("Control", "Keys");
		Engine.Load(3);
		// With no steering mode the arrows still step a lane, even before the countdown ends.
		Bus.GetComponent<Road>().orientMode = ORIENTMODE.NULL;
		Engine.Key(KeyCode.LeftArrow);
		Frames(2);
		Assert.Equal(-0.3f, Bus.transform.position.x, 3);
	}

	[Fact]
	public void CoinsPayAndTheShieldLetsTheBusThroughCarsForNineSeconds()
	{
		Road road = StartRace();
		// A coin half a unit ahead is taken within ten frames: one coin is counted, the score
		// reaches at least 720, and the coin is parked at the origin.
		Transform coin = road.rotatingCoins[0];
		Ahead(coin, 0.5f);
		Frames(10);
		Assert.Equal(1, road.coins);
		Assert.True(road.score >= 720);
		Assert.Equal(Vector3.zero, coin.position);

		// The shield starts at about nine seconds, and while it lasts cars are triggers, so full
		// tilt into a car cannot stop the game; when it runs out the cars are solid again and the
		// effect is off.
		Ahead(road.shieldObj, 0.5f);
		Frames(10);
		Assert.True(road.shieldTime > 8.5f);
		Assert.True(road.shieldEffect.enabled);
		GameObject car = GameObject.FindGameObjectWithTag("TrafficMotor");
		Assert.True(car.collider.isTrigger);
		Ahead(car.transform, 0.7f);
		Engine.Tilt(1);
		Frames(100);
		Assert.False(road.stopGame);
		Assert.Equal(0.3f, Bus.transform.position.x);
		Engine.Tilt(0);
		Frames(400);
		Assert.Equal(0, road.shieldTime);
		Assert.False(car.collider.isTrigger);
		Assert.False(road.shieldEffect.enabled);
	}

	// Two cars only: the others are off before the traffic manager starts.
	static TrafficController[] TwoCars()
	{
		Engine.Load(3);
		for (int i = 3; i <= 5; i++)
			GameObject.Find("Car" + i).active = false;
		Frames(1);
		return new[] { GameObject.Find("Car1").GetComponent<TrafficController>(), GameObject.Find("Car2").GetComponent<TrafficController>() };
	}

	static void Place(TrafficController car, float x, float z, int speed)
	{
		car.transform.position = new Vector3(x, 0, z);
		// Both speed fields are set so the car keeps this speed unless a traffic rule changes it.
		car.speed = car.oldSpeed = speed;
	}

	[Fact]
	public void CarsKeepTheirSpeedMakeWayBehindAndComeBackAroundThePlayer()
	{
		TrafficController[] cars = TwoCars();
		Place(cars[0], -0.3f, 10, 40);
		Place(cars[1], 0.3f, 12.5f, 45);
		Frames(1);
		// One frame at speed 40 moves a car 0.024 in z, and at 45 it moves 0.027, so each car
		// holds its own speed.
		Assert.Equal(10.024f, cars[0].transform.position.z, 4);
		Assert.Equal(12.527f, cars[1].transform.position.z, 4);

		// A car at z 1, right by the bus, is expected to move to a side lane and speed up to 60.
		Place(cars[0], 0, 1, 80);
		Frames(1);
		Assert.Equal(0.3f, Mathf.Abs(cars[0].transform.position.x));
		Assert.Equal(60, cars[0].speed);

		// A car past z 31 is brought back 5 to 14 behind the bus, and one at −16 goes 17 to 22
		// ahead; its speed is kept.
		Place(cars[0], -0.3f, 31, 80);
		Frames(1);
		Assert.InRange(cars[0].transform.position.z, 2 - 14, 2 - 5);
		Assert.Equal(80, cars[0].speed);

		Place(cars[0], -0.3f, -16, 80);
		Frames(1);
		Assert.InRange(cars[0].transform.position.z, 2 + 17, 2 + 22);

		// With a faster car one unit behind in its lane, the car ahead goes to 55; a faster car
		// behind in another lane leaves car 0 at 40.
		Place(cars[0], 0.3f, 20, 50);
		Place(cars[1], 0.3f, 21, 40);
		Frames(1);
		Assert.Equal(55, cars[1].speed);

		Place(cars[0], 0.3f, 20, 40);
		Place(cars[1], 0, 19, 50);
		Frames(1);
		Assert.Equal(40, cars[0].speed);
	}

	[Fact]
	public void TrafficRulesOnLanesAndTies()
	{
		TrafficController[] cars = TwoCars();
		TrafficManager traffic = GameObject.Find("TrafficManager").GetComponent<TrafficManager>();
		Transform player = Bus.transform;
		player.position = new Vector3(0, 0, 2);
		// getBackXpos picks a returning car's lane away from the player. With the player at 0
		// either side lane stays at 0.3 in size, at −0.3 the answer is 0.3, at 0.3 it is −0.3, and
		// at 0.1 it is 0.3.
		Assert.Equal(0.3f, traffic.getBackXpos(0.3f));
		Assert.Equal(0.3f, traffic.getBackXpos(-0.3f));
		Assert.Equal(0.3f, Mathf.Abs(traffic.getBackXpos(0)));
		player.position = new Vector3(-0.3f, 0, 2);
		Assert.Equal(0.3f, traffic.getBackXpos(-0.3f));
		Assert.Equal(0.3f, traffic.getBackXpos(0.3f));
		player.position = new Vector3(0.3f, 0, 2);
		Assert.Equal(-0.3f, traffic.getBackXpos(0.3f));
		player.position = new Vector3(0.1f, 0, 2);
		Assert.Equal(0.3f, traffic.getBackXpos(0.3f));

		Place(cars[0], 0, 10, 40);
		Place(cars[1], 0.3f, 11, 40);
		// Cars in different lanes find no near car; once car 2 is in car 1's lane at z 9, one
		// behind, it is found.
		Assert.Null(traffic.getNearMotor(cars[1]));
		Assert.Null(traffic.getNearMotor(cars[0]));
		cars[1].transform.position = new Vector3(0, 0, 9);
		Assert.Same(cars[1], traffic.getNearMotor(cars[0]));

		Transform a = cars[0].transform, b = cars[1].transform;
		// Offsets of one in x and one ahead give FORWARD and BACKWARD, so a tie goes to z; with
		// only half a unit ahead the answers are RIGHT and LEFT.
		b.position = a.position + new Vector3(1, 0, 1);
		Assert.Equal(PSDirect.FORWARD, traffic.getDirection(a, b));
		Assert.Equal(PSDirect.BACKWARD, traffic.getDirection(b, a));
		b.position = a.position + new Vector3(1, 0, 0.5f);
		Assert.Equal(PSDirect.RIGHT, traffic.getDirection(a, b));
		Assert.Equal(PSDirect.LEFT, traffic.getDirection(b, a));
	}

	[Fact]
	public void SwipingSnapsOnlyWithinReachOfTheNextLaneAhead()
	{
		Engine.Load(3);
		Road road = Bus.GetComponent<Road>();
		// onSwiping is private, so reflection calls it. Moving right, 0.28 is close enough to the
		// 0.3 lane to snap to it, but 0.2 is not and stays; at 0.3 there is no lane further right.
		System.Reflection.MethodInfo onSwiping = typeof(Road).GetMethod("onSwiping", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		// orientation, x before, x after, whether a lane lies ahead out of reach
		float[,] cases = { { 1, 0.28f, 0.3f, 0 }, { 1, 0.2f, 0.2f, 1 }, { -1, 0.02f, 0, 0 }, { -1, 0.28f, 0.28f, 1 }, { 1, 0.3f, 0.3f, 0 } };
		for (int i = 0; i < cases.GetLength(0); i++)
		{
			road.orientation = cases[i, 0];
			Bus.transform.position = new Vector3(cases[i, 1], 0, 2);
			Assert.Equal(cases[i, 3] == 1, onSwiping.Invoke(road, null));
			Assert.Equal(cases[i, 2], Bus.transform.position.x);
		}
	}

	[Fact]
	public void TheBusPicksUpTheSpinningCollectible()
	{
		Engine.Load(3);
		// At frame 50 the collectible is turning, and by frame 200 the bus has driven into it.
		Frames(50);
		Assert.NotEqual(Quaternion.identity.y, GameObject.Find("Collectible").transform.rotation.y);
		Frames(150);
		Assert.Null(GameObject.Find("Collectible"));
	}

	[Fact]
	public void ACrashEndsTheRaceAndSavesScoreAndCoins()
	{
		Road road = StartRace();
		road.coins = 3;
		PlayerPrefs.SetInt("High Coin", 5);
		PlayerPrefs.SetInt("High Score", 1);
		Engine.Tilt(1);
		// Full tilt keeps steering until stopGame is set, for at most 200 frames.
		for (int i = 0; i < 200 && !road.stopGame; i++)
			Frames(1);
		Assert.False(road.startGame);
		// At the crash the camera is 1.5 behind the bus and the speed drops to 50; the bus then
		// tips and sinks. Seven frames later the game-over level is loaded with the score saved as
		// last, high and first point, and the 3 race coins added to the stored 5 make 8.
		Assert.Equal(-1.5f, Camera.main.transform.position.z - Bus.transform.position.z, 3);
		Assert.Equal(50, road.speed);
		Frames(4);
		Assert.True(Bus.transform.rotation.z > 0);
		Assert.True(Bus.transform.position.y < 0);
		int score = road.score / 10;
		Frames(3);
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(score, PlayerPrefs.GetInt("Last Score"));
		Assert.Equal(score, PlayerPrefs.GetInt("High Score"));
		Assert.Equal(score, PlayerManager.playerPoints[0]);
		Assert.Equal(8, PlayerPrefs.GetInt("High Coin"));
	}

	[Fact]
	public void PauseStopsTimeAndSoundUntilPlayAndEscapeLeavesTheRace()
	{
		Road road = StartRace();
		// The pause button is at (60,425). While paused, position, score and sound stay still and
		// the button shows play; a second click resumes.
		Click(60, 425);
		Vector3 at = Bus.transform.position;
		int score = road.score;
		Frames(10);
		Assert.Equal(at, Bus.transform.position);
		Assert.Equal(score, road.score);
		Assert.False(Bus.GetComponent<AudioSource>().playing);
		Assert.Contains("button: [play]", Engine.gui);
		Click(60, 425);
		Frames(5);
		Assert.True(Bus.transform.position.z > at.z);
		Assert.True(Bus.GetComponent<AudioSource>().playing);
		Engine.Key(KeyCode.Escape);
		Frames(2);
		Assert.Equal(1, Application.loadedLevel);
	}
}
