using UnityEngine;

/// <summary>
/// The shared pause button that com_public builds: it answers only while the game runs, and a
/// click opens the pause view.
/// </summary>
public class com_pause : LORVEVIK_Button {

	public string clickimage;

	// Use this for initialization
	void Start () {
		RegisterEvent(clickimage, LORVEVIK_Type.CLICK_UP);
		RegisterState(LORVEVIK_TouchMode.GameRun);
	}

	/// <summary>
	/// Shows the button fully opaque in the top-right corner, in front of the scene, placed and
	/// scaled from com_public's screen size as com_pause_main does.
	/// </summary>
	public void OnEventEnable()
	{
		if(!gameObject.activeSelf)
			gameObject.SetActive(true);
		float w, h;
		com_public.getSingleton().getScreen(out w, out h);
		float scale = w/1024;
		exSprite sprite = gameObject.GetComponent<exSprite>();
		gameObject.transform.position = new Vector3(w/2 - sprite.width/2*scale, h/2 - sprite.height/2*scale, -5);
		gameObject.transform.localScale = new Vector3(scale, scale, 1);
		Color color = sprite.color;
		color.a = 1;
		sprite.color = color;
	}

	public override void onClickup()
	{
		com_sound.common_PlaySound("U_074");
		com_public.InitPauseView();
	}
}
