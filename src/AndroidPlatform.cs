/*
 * Opens the Android store page for an app by starting an ACTION_VIEW intent from Unity's current
 * activity. On any other platform it returns without doing anything.
 */
using System;
using UnityEngine;

public class AndroidPlatform {
	public AndroidPlatform() {
	}
	
	public static void OpenMarketForAppId(string appid, string bundleId){
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaClass classIntent = new AndroidJavaClass("android.content.Intent");
		AndroidJavaClass classUri = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject javaUrl = new AndroidJavaObject("java.lang.String", "market://details?id="+appid);
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", classIntent.GetStatic<AndroidJavaObject>("ACTION_VIEW"), classUri.CallStatic<AndroidJavaObject>("parse", javaUrl));
		currentActivity.Call("startActivity", intentObject);
	}
}
