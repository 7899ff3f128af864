using UnityEngine;

[System.Serializable]
public class Splash : MonoBehaviour {
	// Use this for initialization
	void  Start ()
	{
		// Goes straight to level 1 as soon as the splash scene starts.
		Application.LoadLevel(1);
	}	
}
