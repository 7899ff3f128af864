/*
 * Sets up a single VisualTAP SDK manager that lasts across scenes and keeps it supplied with a
 * camera. The first instance renames its object, keeps it through scene loads, adds a
 * VisualTAPManager held in the static mgr and starts the Android activity side with the product
 * ID. Later instances find the existing name and destroy themselves. Update and setStaticCamera
 * route the scene camera to that object by name through SendMessage, which reaches setCamera and
 * forwards it to mgr.
 */
using UnityEngine;
using VisualTAPSDK;

public class VisualTAPSDKManager : MonoBehaviour {

	public static VisualTAPManager mgr;
	public Camera mainCamera;
	public bool isDebugMode = false;
	public string productID = "PLEASE ENTER PRODUCT ID HERE";
	public string myFallbackURL = "http://www.visualtap.com";
	public bool showFallback = true;
	void  Start (){
	
		if (string.IsNullOrEmpty(productID)){
			Debug.Log ("PRODUCT ID MISSING - DESTROY MANAGER AND SCREENS");
			Destroy (this.gameObject);
		}else{
			// The temporary name keeps this object from matching its own Find on the next line.
			this.gameObject.name = "MGR2";
			if (GameObject.Find("VisualTAPSDK_MANAGER")){ //allows to have multiple scenes which uses the VTSDK ones - always load MGR SDK ONE.
				Destroy (this.gameObject);
			}else{
				this.gameObject.name = "VisualTAPSDK_MANAGER";
				DontDestroyOnLoad(this);
			
				mgr = gameObject.AddComponent(typeof(VisualTAPManager)) as VisualTAPManager;
				if (productID.Length > 0){
					mgr.setProductID(productID, myFallbackURL, "ANDROID","All", showFallback);
					
					AndroidJavaClass vtAP = new AndroidJavaClass("com.NEONFIVE.VisualTAPSDK.VisualTAPActivity");
					AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
					AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
					vtAP.CallStatic("VisualTAPInit",currentActivity, productID);
					mgr.setDebug(isDebugMode);
				}
			}
		}

		
	}
	
	void Update () {
			if(mainCamera == null && Camera.mainCamera){
				setStaticCamera (Camera.mainCamera);
			}
	}
	
	public void setCamera(Camera cam){
		mainCamera = cam;
		if(mgr){
			mgr.setCamera(cam);
		}
	}
	
	public static void setStaticCamera(Camera cam){
		GameObject go = GameObject.Find("VisualTAPSDK_MANAGER");
		if(go){
			go.SendMessage("setCamera", cam, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	//new function of VT4.
	public void setInputEnabled(bool enabled){
		if(mgr){
			mgr.setInputEnabled( enabled);
		}
	}
}
