// Stand-ins for the Android side, which can't run here: the engine's Java bridge
// (AndroidJavaClass, AndroidJavaObject), the review-prompt plug-in (EtceteraAndroid), the ad
// plug-in (appnextAndroid) and the ad SDK's component (VisualTAPSDK.VisualTAPManager). Each prints
// what it is asked on standard output and answers nothing: no network, no ad, no review page.
using System;

namespace UnityEngine
{
	static class Asked
	{
		internal static void Print(string what, params object[] args) { Console.WriteLine(what + "(" + string.Join(", ", args) + ")"); }
	}

	// A handle on a Java object or class, known here only by what it was reached through.
	public class AndroidJavaObject
	{
		internal string reference;

		internal AndroidJavaObject(string reference) { this.reference = reference; }

		public override string ToString() { return reference; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			Asked.Print("java " + reference + ".GetStatic", fieldName);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(reference + "." + fieldName) : default(T);
		}

		public void CallStatic(string methodName, params object[] args) { Asked.Print("java " + reference + "." + methodName, args); }
	}
}

public static class EtceteraAndroid
{
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		UnityEngine.Asked.Print("EtceteraAndroid.askForReview", launchesUntilPrompt, hoursUntilFirstPrompt, hoursBetweenPrompts, title, message, isAmazonAppStore);
	}
}

public static class appnextAndroid
{
	public static void init(string appID) { UnityEngine.Asked.Print("appnextAndroid.init", appID); }
	public static void showPopup() { UnityEngine.Asked.Print("appnextAndroid.showPopup"); }
}

namespace VisualTAPSDK
{
	public class VisualTAPManager : UnityEngine.MonoBehaviour
	{
		public void setProductID(string productID, string fallbackURL, string platform, string filter, bool showFallback)
		{
			UnityEngine.Asked.Print("VisualTAPManager.setProductID", productID, fallbackURL, platform, filter, showFallback);
		}

		public void setDebug(bool debug) { UnityEngine.Asked.Print("VisualTAPManager.setDebug", debug); }
		public void setCamera(UnityEngine.Camera cam) { UnityEngine.Asked.Print("VisualTAPManager.setCamera", cam); }
		public void setInputEnabled(bool enabled) { UnityEngine.Asked.Print("VisualTAPManager.setInputEnabled", enabled); }
		public void addScreen(UnityEngine.GameObject screen) { UnityEngine.Asked.Print("VisualTAPManager.addScreen", screen); }
	}
}
