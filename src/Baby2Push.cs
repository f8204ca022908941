using UnityEngine;

/// <summary>
/// Registered under "push-push" so that Baby2Cache can ask for the screen's orientation.
/// </summary>
public class Baby2Push : MonoBehaviour
{
    private void Awake()
    {
        Proxy.addProxy("push-push", this);
    }

    public bool isLandscape()
    {
        return Screen.width > Screen.height;
    }
}
