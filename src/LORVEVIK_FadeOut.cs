using UnityEngine;

/// <summary>
/// Fades the screen to black in real time, so it also runs while the game is paused.
/// </summary>
public class LORVEVIK_FadeOut : MonoBehaviour
{
    private float beginTime;
    private float fadeTime;
    private exSprite black;

    public static void InitFadeOut(float time)
    {
        GameObject obj = new GameObject("LORVEVIK_FadeOut");
        LORVEVIK_FadeOut fade = obj.AddComponent<LORVEVIK_FadeOut>();
        fade.black = obj.AddComponent<exSprite>();
        exAtlas atlas = com_public.getCommonTexture();
        fade.black.SetSprite(atlas, atlas.GetIndexByName("com_pause_black"));
        float w, h;
        com_public.getSingleton().getScreen(out w, out h);
        // The common overlay is 80x60, stretched over the screen as the pause view does.
        obj.transform.localScale = new Vector3(w / 80 + 1, h / 60 + 1, 1);
        obj.transform.position = new Vector3(0, 0, -9);
        fade.fadeTime = time;
        fade.beginTime = Time.realtimeSinceStartup;
        fade.Update();
    }

    void Update()
    {
        float t = fadeTime > 0 ? (Time.realtimeSinceStartup - beginTime) / fadeTime : 1;
        Color color = black.color;
        color.r = color.g = color.b = 0;
        color.a = t < 1 ? t : 1;
        black.color = color;
    }
}
