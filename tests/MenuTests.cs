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
		Engine.Load(1);
		foreach (int score in new[] { 30, 10, 50, 20, 40, 60, 5 })
			GameObject.Find("PlayerManager").SendMessage("saveScore", score, SendMessageOptions.DontRequireReceiver);
		Assert.Equal(new[] { 60, 50, 40, 30, 20 }, PlayerManager.playerPoints);

		PlayerManager.playerPoints.Clear();
		Engine.Load(1);
		Assert.Equal(new[] { 60, 50, 40, 30, 20 }, PlayerManager.playerPoints);
	}
}
