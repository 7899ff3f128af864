/*
 * On start, asks the Etcetera Android plugin to prompt a Play store review.
 */
using UnityEngine;

public class EtcReview : MonoBehaviour {

	public GameObject testPlane;
	
	void Start () {
		EtceteraAndroid.askForReview( 5, 0, 0,"Enjoying 3D Bus Racing?", "Please take a moment to rate 3D Bus Racing on the Play store. Your support is appreciated",false);

	}

}
