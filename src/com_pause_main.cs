/*
 * Shows and hides the pause panel built in com_public. Enabling scales and places it for the
 * stored screen size, stretches the shared black overlay at half alpha, and puts touch and time
 * into the paused state. Disabling only hides it, and resuming is left to the caller.
 */
using UnityEngine;

public class com_pause_main : MonoBehaviour {

	/*
	 * 选择菜单控制类
	 * */
	private Vector3 srcPostion;
	private Vector3 ttoPostion;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

	
	private void AnimationCompele()
	{
		// do noting
	}

	
	public void OnEventEnable()
	{
		if(!gameObject.activeSelf)
			gameObject.SetActive(true);
		float w, h;
		com_public.getSingleton().getScreen(out w, out h);
		// Layout is authored for a width of 1024; at 2048x1536 the scale is 2 and the panel sits
		// at (884, 640).
		float scale = w/1024;

		gameObject.transform.position = new Vector3(w/2 - 70*scale, h/2 - 64*scale, -5.5f);
		gameObject.transform.localScale = new Vector3(scale, scale, 1);

		InitBackPrefab(w, h);

		LORVEVIK_TouchUpdate.setGameState(LORVEVIK_GameState.GamePauseing);
		com_public.setGamePause();
	}

	public void OnEventDisable()
	{
		if(gameObject.activeSelf)
			gameObject.SetActive(false);
	}

	private void InitBackPrefab(float w=1024, float h=768) 
	{
		// The overlay scale is the screen size divided by 80 and 60, plus 1; 1024x768 gives 13.8
		// on both axes.
		w/=80;
		h/=60;
		GameObject obj = com_public.getBlackPrefab();
		exSprite exsprite = obj.GetComponent<exSprite>();
		exsprite.transform.localScale = new Vector3(w+1, h+1, 1);
		exsprite.transform.position = new Vector3(0, 0, gameObject.transform.position.z + 0.02f);
		Color color = exsprite.color;
		color.a = 0.5f;
		exsprite.color = color;
	}
}
