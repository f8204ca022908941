using UnityEngine;

/// <summary>
/// Fades the alpha of every exSprite under an object, in scaled time.
/// </summary>
public class com_fadeto : MonoBehaviour {

	private exSprite[] sprites;
	private float[] fromAlpha;
	private float toAlpha;
	private float fadeSum, fadeCount;
	private bool isfade;

	/**
	 * fromAlpha -1: each sprite's current alpha
	 * 同一物体上的新调用替换正在进行的渐变
	 * */
	public static void InitFadetoColor(GameObject obj, float time, float toAlpha, float fromAlpha)
	{
		com_fadeto com = obj.GetComponent<com_fadeto>();
		if(!com)
		{
			com = obj.AddComponent<com_fadeto>();
		}
		com.sprites = obj.GetComponentsInChildren<exSprite>();
		com.fromAlpha = new float[com.sprites.Length];
		for(int i=0; i<com.sprites.Length; i++)
		{
			com.fromAlpha[i] = fromAlpha < 0 ? com.sprites[i].color.a : fromAlpha;
		}
		com.toAlpha = toAlpha;
		com.fadeSum = time;
		com.fadeCount = 0;
		com.isfade = true;
		com.setAlpha(0);
	}

	// Update is called once per frame
	void Update () {
		if(!isfade) return;
		fadeCount += Time.deltaTime;
		if(fadeCount >= fadeSum)
		{
			fadeCount = fadeSum;
			isfade = false;
		}
		setAlpha(fadeSum > 0 ? fadeCount/fadeSum : 1);
	}

	private void setAlpha(float t)
	{
		for(int i=0; i<sprites.Length; i++)
		{
			if(!sprites[i]) continue;
			Color color = sprites[i].color;
			color.a = fromAlpha[i] + (toAlpha - fromAlpha[i]) * t;
			sprites[i].color = color;
		}
	}
}
