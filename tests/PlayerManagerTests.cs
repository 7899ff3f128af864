using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerManagerTests
{
	[Fact]
	public void SavedScoresKeepTheBestFiveHighestFirstAndAreReadBackOnWaking()
	{
		PlayerPrefs.DeleteAll();
		GameObject manager = new GameObject("PlayerManager");
		manager.AddComponent(typeof(PlayerManager));
		foreach (int score in new[] { 30, 10, 50, 20, 40, 60, 5 })
			GameObject.Find("PlayerManager").SendMessage("saveScore", score, SendMessageOptions.DontRequireReceiver);
		Assert.Equal(new[] { 60, 50, 40, 30, 20 }, PlayerManager.playerPoints);

		PlayerManager.playerPoints.Clear();
		manager.AddComponent(typeof(PlayerManager));
		Assert.Equal(new[] { 60, 50, 40, 30, 20 }, PlayerManager.playerPoints);
	}
}
