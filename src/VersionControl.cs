using UnityEngine;

public class BuildInfoBinding
{
#if UNITY_EDITOR
    private static int version = 1301010000;
    private static string bundle = "1.0";
    public static int GetBuildVersion()
    {
        return version;
    }

    public static string GetBundleVersion()
    {
        return bundle;
    }
#else
    private static int version = 1301010000;
    private static string bundle = "1.0";
    public static int GetBuildVersion()
    {
        return version;
    }

    public static string GetBundleVersion()
    {
        return bundle;
    }
#endif
}

public class VersionControl : MonoBehaviour
{
    private static bool isInit = false;
    public static void Init()
    {
        if (!isInit)
        {
            GameObject o = new GameObject("Version");
            o.AddComponent<VersionControl>();
            isInit = true;
        }
    }

    private string version;
    // Use this for initialization
    void Start()
    {
        version = BuildInfoBinding.GetBundleVersion();
        version += "(" + BuildInfoBinding.GetBuildVersion() + ")";
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
        GUI.Label(new Rect(Screen.width * 0.8f, Screen.height * 0.95f, Screen.width * 0.5f, Screen.height * 0.5f), version);
    }
}
