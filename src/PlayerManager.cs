using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour {

	// The best scores, highest first, as many as the scores page shows.
	public static List<int> playerPoints = new List<int>();
	public int maxPoints = 5;

	void Awake () {
		playerPoints = new List<int>();
		foreach (string points in PlayerPrefs.GetString("Player Points", "").Split(','))
		{
			if (points.Length > 0)
				playerPoints.Add(int.Parse(points));
		}
	}

	// Road sends the final score here when a race ends.
	void saveScore (int score) {
		int place = 0;
		while (place < playerPoints.Count && playerPoints[place] >= score)
			place++;
		playerPoints.Insert(place, score);
		if (playerPoints.Count > maxPoints)
			playerPoints.RemoveAt(maxPoints);
		PlayerPrefs.SetString("Player Points", string.Join(",", playerPoints));
	}
}
