/*
 * Spins its object about its local up axis at 90 degrees per second, independent of frame rate.
 */
using UnityEngine;

[System.Serializable()]
public class coin_rotation : MonoBehaviour {

	public coin_rotation(){}

	public void Start () {
		
	}
	
	public void Update () {
		transform.Rotate(Vector3.up * Time.deltaTime * 90);
	}

	public void Main(){}
}
