/*
 * Wraps Unity's legacy keyboard queries behind a guard that logs an error and returns false, or
 * null for the typed text, until InitLORVEVIK_Input has created a host GameObject carrying this
 * component. While that host lives, Update copies each frame's anyKey, anyKeyDown and inputString
 * into the public static fields, but the query methods read Input directly rather than those
 * fields. Destroying the host clears the flag, so a later init call builds a new one.
 */
using UnityEngine;

/// <summary>
/// Singleton-style keyboard wrapper; the static getters refuse to answer until InitLORVEVIK_Input
/// has created the host object.
/// </summary>
public class LORVEVIK_Input : MonoBehaviour
{
    /// <summary>
    /// Set by InitLORVEVIK_Input and cleared in OnDestroy; every static query method checks it
    /// first.
    /// </summary>
    private static bool isInit = false;
    public static string inputString = string.Empty;
    public static bool anyKey;
    public static bool anyKeyDown;

    public static void InitLORVEVIK_Input()
    {
        if (!isInit)
        {
            GameObject temp = new GameObject("LORVEVIK_Input");
            temp.AddComponent<LORVEVIK_Input>();
            isInit = true;
        }
    }
    void OnDestroy()
    {
        // Clearing the flag lets InitLORVEVIK_Input create a replacement host, and makes the
        // queries fail again until it does.
        isInit = false;
    }

    void Update()
    {
        anyKey = Input.anyKey;
        anyKeyDown = Input.anyKeyDown;
        inputString = Input.inputString;
    }

    public static bool GetKey(KeyCode key)
    {
        if (!isInit)
        {
            Debug.LogError("must call the function: LORVEVIK_Input.InitLORVEVIK_Input()");
            return false;
        }
        return Input.GetKey(key);
    }


    public static bool GetKeyDown(KeyCode key)
    {
        if (!isInit)
        {
            Debug.LogError("must call the function: LORVEVIK_Input.InitLORVEVIK_Input()");
            return false;
        }
        return Input.GetKeyDown(key);
    }


    public static bool GetKeyUp(KeyCode key)
    {
        if (!isInit)
        {
            Debug.LogError("must call the function: LORVEVIK_Input.InitLORVEVIK_Input()");
            return false;
        }
        return Input.GetKeyUp(key);
    }

    public static bool AnyKey()
    {
        if (!isInit)
        {
            Debug.LogError("must call the function: LORVEVIK_Input.InitLORVEVIK_Input()");
            return false;
        }
        return Input.anyKey;
    }

    public static bool AnyKeyDown()
    {
        if (!isInit)
        {
            Debug.LogError("must call the function: LORVEVIK_Input.InitLORVEVIK_Input()");
            return false;
        }
        return Input.anyKeyDown;
    }

    public static string InputString()
    {
        if (!isInit)
        {
            Debug.LogError("must call the function: LORVEVIK_Input.InitLORVEVIK_Input()");
            return null;
        }
        return Input.inputString;
    }
}
