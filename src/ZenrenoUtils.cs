/*
 * Reports the result of the Java helper's static isInstallationZenreno method, called with Unity's
 * current activity. Off Android it returns false without touching Java.
 */
using UnityEngine;

public class ZenrenoUtils {
	public ZenrenoUtils() {
	}

	public static bool isInstallationZenreno()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return false;
        }
        return getZenrenoUtils().CallStatic<bool>("isInstallationZenreno", currentActivity());
    }

    public static AndroidJavaObject currentActivity()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        return currentActivity;
    }

    public static AndroidJavaClass getZenrenoUtils()
    {
        return new AndroidJavaClass("com.talrito.iwawautils.ZenrenoUtils");
    }
}
