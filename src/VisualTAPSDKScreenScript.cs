using UnityEngine;
using System.Collections;
using VisualTAPSDK;

public class VisualTAPSDKScreenScript : MonoBehaviour {

	GameObject myManager;

	void  Start (){
	
		myManager = GameObject.Find("VisualTAPSDK_MANAGER");
		if(myManager == null){
			Destroy(this.gameObject);
		}else{
			StartCoroutine(SendDataToMgr());
		}
	}
	
	void Update () {
	}
	
	IEnumerator SendDataToMgr() {
		// Short delay gives the manager time to finish setup before screens register.
		yield return new WaitForSeconds(.1f);
		//seed coroutine to wait for variables to be set
		if(myManager){
			myManager.SendMessage("addScreen", gameObject, SendMessageOptions.DontRequireReceiver);
		}else{
			Destroy(this.gameObject); //destroy if there is no manager for me
		}
	}
}
