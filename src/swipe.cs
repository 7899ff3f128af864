/*
 * Turns quick touch swipes into one-unit moves of the controller transform. A touch counts only if
 * it ends within 0.5 seconds of beginning and travels more than 50 pixels. The start time and
 * position are shared fields, so with several fingers the latest Began touch sets them.
 */
using UnityEngine;

[System.Serializable()]
public class swipe : MonoBehaviour {

	public Transform controller;
	
	float fingerStartTime  = 0.0f;
	Vector2 fingerStartPos = Vector2.zero;

	bool  isSwipe      = false;
	float minSwipeDist = 50.0f;
	float maxSwipeTime = 0.5f;

	public swipe(){}

	public void Update () {
		if (Input.touchCount > 0) {
			
			foreach (Touch touch in Input.touches) {
				switch (touch.phase) {
				
				case TouchPhase.Began :
					
					isSwipe       = true;
					fingerStartTime = Time.time;
					fingerStartPos  = touch.position;
					break;
					
				case TouchPhase.Canceled :
					
					isSwipe = false;
					break;
					
				case TouchPhase.Ended :
					
					float gestureTime = Time.time - fingerStartTime;
					float gestureDist = (touch.position - fingerStartPos).magnitude;
					
					if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist) {
						Vector2 direction = touch.position - fingerStartPos;
						Vector2 swipeType = Vector2.zero;
						
						// The horizontal direction wins only when strictly larger, so a swipe 60
						// right and 60 up moves up.
						if( Mathf.Abs(direction.x) > Mathf.Abs(direction.y) )
						{
							swipeType = Vector2.right * Mathf.Sign(direction.x);
						}
						else
						{
							swipeType = Vector2.up * Mathf.Sign(direction.y);
						}
						
						// Moves by (±1, 0, 0) or (0, ±1, 0) in the controller's local space.
						controller.Translate(new Vector3(swipeType.x, swipeType.y, 0));
						
					}
					
					break;
				}
			}
		}
	}

	public void Main(){}
}
