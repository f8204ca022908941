using System.Collections.Generic;

/// <summary>
/// Objects registered under a key, so that scripts in later scenes can find them.
/// </summary>
public class Proxy
{
    private static Dictionary<string, object> proxys = new Dictionary<string, object>();

    public static void addProxy(string key, object obj)
    {
        proxys[key] = obj;
    }

    /// <summary>
    /// The object registered under key as a T, or null.
    /// </summary>
    public static T getProxy<T>(string key) where T : class
    {
        object obj;
        if (proxys.TryGetValue(key, out obj))
        {
            return obj as T;
        }
        return null;
    }
}
