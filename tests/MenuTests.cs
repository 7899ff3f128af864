/*
 * Drives the splash and the main menu's pages with clicks and keys, and checks where the menu
 * camera goes, which level loads, what is quit or opened, and what is kept in saved preferences.
 * Each page has its own camera x: main 0, play 100, scores 200, options 400.
 */
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
	[Fact]
	public void SplashOpensTheMainMenuAfterOneFrame()
	{
		Engine.Load(0);
		Frames(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, CameraAt.x);
	}

	[Fact]
	public void SavedScoresKeepTheBestFiveHighestFirstAndAreReadBackOnWaking()
	{
		// Seven scores go in, but only the five highest are kept, highest first; reloading the
		// menu must read the same five back from preferences.
		Engine.Load(1);
		foreach (int score in new[] { 30, 10, 50, 20, 40, 60, 5 })
			GameObject.Find("PlayerManager").SendMessage("saveScore", score, SendMessageOptions.DontRequireReceiver);
		Assert.Equal(new[] { 60, 50, 40, 30, 20 }, PlayerManager.playerPoints);

		PlayerManager.playerPoints.Clear();
		Engine.Load(1);
		Assert.Equal(new[] { 60, 50, 40, 30, 20 }, PlayerManager.playerPoints);
	}

	[Fact]
	public void PlayMovesTheCameraRightAndLoadsVehicleSelect()
	{
		Engine.Load(1);
		Transform menuCamera = Camera.main.transform;
		Click(400, 384);
		Assert.Equal(100, menuCamera.position.x);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ExitQuitsAndEscapeQuitsOnTheMainPageOnly()
	{
		Engine.Load(1);
		Click(400, 24);
		Assert.True(Engine.quitting);

		Engine.Reset();
		Engine.Load(1);
		// The button at (400,312) opens scores, where Escape does not quit; (400,24) there goes
		// back to the main page, and the same spot on the main page is Exit.
		Click(400, 312);
		Engine.Key(KeyCode.Escape);
		Frames(2);
		Assert.False(Engine.quitting);
		Click(400, 24);
		Engine.Key(KeyCode.Escape);
		Frames(2);
		Assert.True(Engine.quitting);
	}

	[Fact]
	public void LikeAndAboutOpenTheirLinks()
	{
		PlayerPrefs.SetString("myFBLink", "https://example.com/page");
		Engine.Load(1);
		string opened = Output(() => { Click(400, 168); Click(400, 96); });
		Assert.Contains("open URL https://example.com/page", opened);
		Assert.Contains("open URL https://play.google.com/store/apps/details?id=app.bus.racing", opened);
	}

	[Fact]
	public void ScoresPageShowsTheSavedBestScoresAndKeepsEmptyRows()
	{
		// Saved points are a comma-separated list; rows past its end show a dash.
		PlayerPrefs.SetString("Player Points", "90,40");
		Engine.Load(1);
		Click(400, 312);
		Assert.Equal(200, CameraAt.x);
		Assert.Equal("1.   90", Text("Score1"));
		Assert.Equal("2.   40", Text("Score2"));
		Assert.Equal("3.   -", Text("Score3"));
	}

	[Fact]
	public void OptionsFlipAndStoreSoundAndSteeringThatTheRaceHonours()
	{
		Engine.Load(1);
		Click(400, 240);
		Assert.Equal(400, CameraAt.x);
		Assert.Equal("Turned On", Text("TurnOnOff"));
		Assert.Equal("Tilt", Text("SwipeTilt"));
		// On the options page these two spots toggle sound and steering; the race level then reads
		// both, muting the bus and choosing swipe.
		Click(400, 312);
		Click(400, 240);
		Assert.Equal("Turned Off", Text("TurnOnOff"));
		Assert.Equal("Swipe", Text("SwipeTilt"));
		Click(400, 24);
		Assert.Equal(0, CameraAt.x);

		Engine.Load(3);
		Frames(1);
		GameObject bus = GameObject.Find("PlayerCharacter");
		Assert.True(bus.GetComponent<AudioSource>().mute);
		Assert.Equal(ORIENTMODE.SWIPE, bus.GetComponent<Road>().orientMode);
	}
}
