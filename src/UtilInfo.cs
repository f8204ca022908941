using UnityEngine;

public class UtilInfo
{
    /// <summary>
    /// The language code of the catalogue request: "es" for Spanish, else "en", as AppLanguage chooses.
    /// </summary>
    public static string GetLanguage()
    {
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            return "es";
        }
        return "en";
    }
}
