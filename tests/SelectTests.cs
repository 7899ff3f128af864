/*
 * Tests the vehicle selection level: arrows and swipes slide the camera one vehicle at a time, a
 * locked vehicle shows its price, and Select stores the choice and starts the race.
 */
using UnityEngine;
using Xunit;

public class SelectTests : HostTest
{
	/// <summary>
	/// Begins, passes the midpoint, reaches the end and ends, one frame each, all at y 240.
	/// </summary>
	static void Swipe(float from, float to)
	{
		Engine.SetTouch(TouchPhase.Began, from, 240);
		Frames(1);
		Engine.SetTouch(TouchPhase.Moved, (from + to) / 2, 240);
		Frames(1);
		Engine.SetTouch(TouchPhase.Moved, to, 240);
		Frames(1);
		Engine.SetTouch(TouchPhase.Ended, to, 240);
		Frames(1);
	}

	static void Arrow(KeyCode key, int frames)
	{
		Engine.Key(key);
		Frames(frames);
	}

	[Fact]
	public void ArrowsAndSwipesSlideOneVehicleAtATimeWithinTheEnds()
	{
		PlayerPrefs.SetInt("High Coin", 7);
		Engine.Load(2);
		Arrow(KeyCode.LeftArrow, 2);
		Assert.Equal(new[] { "label: Select Your Bus!", "label: Total Coins:  7", "button: Select" }, Engine.gui);
		// Vehicles sit 30 apart from x −5, and a left arrow at the first does nothing. A right
		// arrow slides the camera, which is at 5 after 12 frames and at 25 after 30 more. A
		// 100-pixel leftward swipe goes on to 55, the last vehicle, where a right arrow stops.
		Assert.Equal(-5, CameraAt.x);
		Arrow(KeyCode.RightArrow, 12);
		Assert.Equal(5, CameraAt.x);
		Arrow(KeyCode.RightArrow, 30);
		Assert.Equal(25, CameraAt.x);
		Swipe(500, 400);
		Frames(40);
		Assert.Equal(55, CameraAt.x);
		Arrow(KeyCode.RightArrow, 40);
		Assert.Equal(55, CameraAt.x);
		Swipe(300, 400);
		Frames(40);
		Assert.Equal(25, CameraAt.x);
	}

	[Fact]
	public void ALockedVehicleShowsItsPriceAndNoSelectButton()
	{
		// 30 coins fall short of the 50 that the vehicle at 55 needs.
		PlayerPrefs.SetInt("High Coin", 30);
		Engine.Load(2);
		Arrow(KeyCode.RightArrow, 32);
		Arrow(KeyCode.RightArrow, 32);
		Assert.Equal(55, CameraAt.x);
		Assert.Contains("label: 50 coins required to unlock", Engine.gui);
		Assert.Contains("label: LOCKED", Engine.gui);
		Assert.DoesNotContain("button: Select", Engine.gui);
	}

	[Fact]
	public void SelectStoresTheVehicleAndStartsTheRaceAndEscapeGoesBack()
	{
		PlayerPrefs.SetInt("High Coin", 30);
		Engine.Load(2);
		Arrow(KeyCode.RightArrow, 32);
		// Select on the second vehicle stores Auto2 and loads the race.
		Click(400, 60);
		Assert.Equal("Auto2", PlayerPrefs.GetString("Auto"));
		Assert.Equal(3, Application.loadedLevel);

		Engine.Load(2);
		Arrow(KeyCode.Escape, 2);
		Assert.Equal(1, Application.loadedLevel);
	}
}
