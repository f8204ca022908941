/*
 * Passes the current Unity Android activity to a method on a Java library object, disposing each
 * Java handle as its block exits.
 */
using UnityEngine;

public class RegisterGame
{
    public static bool RestartSerVice()
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject jj = new AndroidJavaObject("com.talrito.registerlib.Pelrolia_ServiceConnect"))
                {
                    jj.Call("ConnectionFromService", jo);
                }
            }
        }

        // Always true when reached; no result of the Java call is checked.
        return true;
    }
}
