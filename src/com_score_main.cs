/*
 * Animates the result panel assembled in com_public. Start lays out the children and fades every
 * sprite in over 0.5 seconds while the black overlay ramps to 0.5 alpha. It also flies in one star
 * per earned level and draws the word and the five-digit score set by setNumber. Update drives
 * both fades from Time.deltaTime; touch becomes GamePauseing at 0.8 seconds so the buttons work,
 * and the game pauses at 2.5 seconds.
 */
using UnityEngine;

public class com_score_main : MonoBehaviour {
	
	private GameObject scoreMain;
	public GameObject scoreBlack;
	public GameObject scoreBg;
	public GameObject scoreWord;
	public GameObject[] scoreNNN;
	public GameObject scoreBtn01;
	public GameObject scoreBtn02;

	public GameObject[] scoreStar;
	public GameObject com_star;
	public GameObject com_star_anim;

	
	private exSprite[] scoreNum = new exSprite[5];
	private string[] word_str = new string[]{"com_score_word_0",
		"com_score_word_1",
		"com_score_word_2",
		"com_score_word_3"};
	private string[] num_str = new string[]{
		"com_score_num_0",
		"com_score_num_1",
		"com_score_num_2",
		"com_score_num_3",
		"com_score_num_4",
		"com_score_num_5",
		"com_score_num_6",
		"com_score_num_7",
		"com_score_num_8",
		"com_score_num_9"};
	private int[] num_wd = new int[]{26,12,28,24,28,24,26,28,28,26};

	private float deltaBlack = 0.5f;
	
	public exAtlas text;

	// Use this for initialization
	void Start () {
		scoreMain = gameObject;
		scoreNum[0] = scoreNNN[0].GetComponent<exSprite>();
		scoreNum[1] = scoreNNN[1].GetComponent<exSprite>();
		scoreNum[2] = scoreNNN[2].GetComponent<exSprite>();
		scoreNum[3] = scoreNNN[3].GetComponent<exSprite>();
		scoreNum[4] = scoreNNN[4].GetComponent<exSprite>();

		// 设置位置
		scoreMain.transform.position = new Vector3(0, 0, -5.5f);
		scoreBg.transform.localPosition = new Vector3(0, 0, 0.01f);
		scoreWord.transform.localPosition = new Vector3(0, 110, 0);
		scoreBlack.transform.localPosition = new Vector3(0, 0, 0.02f);
		scoreBtn01.transform.localPosition = new Vector3(-6, -156, 0);
		scoreBtn02.transform.localPosition = new Vector3(148, -129, 0);

		scoreStar[0].transform.localPosition = new Vector3(-112, -68, 0);
		scoreStar[1].transform.localPosition = new Vector3(-18, -42, 0);
		scoreStar[2].transform.localPosition = new Vector3(84, -42, 0);

		// Read only after the local positions above are set, so these are the world targets the
		// flying stars land on.
		StarEndPos[0] = scoreStar[0].transform.position;
		StarEndPos[1] = scoreStar[1].transform.position;
		StarEndPos[2] = scoreStar[2].transform.position;

		float w, h;
		com_public.getSingleton().getScreen(out w, out h);
		w/=80;
		h/=60;
		// Same sizing as the pause overlay: 1024x768 gives 13.8 on both axes.
		scoreBlack.transform.localScale = new Vector3(w+1, h+1, 1);

		// Includes the black overlay's sprite, so both fades write its alpha; updateBlackColor
		// runs second in Update, so its value wins.
		childExsprite = gameObject.GetComponentsInChildren<exSprite>();
		BlackExsprite = scoreBlack.GetComponent<exSprite>();

		InitFadeColor(0.5f);
		InitBlack(0.5f);

		SetStarOne();
		SetScoreWord();
		SetScoreNum();

		// The star sequence takes at most 3 x 0.43 = 1.29 seconds, so it ends before this pause,
		// after which scaled-time Invoke calls would halt.
		Invoke("OnScorePause", 2.5f);
		Invoke("OnKeyUsed",0.8f);
	}

	
	// Update is called once per frame
	void Update () {
		updateFadeColor();
		updateBlackColor();
	}

	// 渐变枚举控制
	private exSprite[] childExsprite;
	private float fadeSum, fadeCount;
	private bool isfade;
	private float srcBlack;
	private float BlackBeginFrame,BlackEndFrame;
	private bool BlackIsFade;
	private exSprite BlackExsprite;
	private void InitFadeColor(float time = 0.3f)
	{
		foreach(exSprite sprite in childExsprite)
		{
			Color color = sprite.color;
			color.a = 0;
			sprite.color = color;
		}
		isfade = true;
		fadeCount = 0;
		fadeSum = time;
	}
	private void updateFadeColor()
	{
		if(!isfade) return;
		fadeCount += Time.deltaTime;
		if(fadeCount >= fadeSum)
		{
			fadeCount = fadeSum;
			isfade = false;
		}
		// Clamping first makes the last frame use exactly 1 as the ease input.
		float alpha = LORVEVIK_EaseType.CubicEaseOut(fadeCount/fadeSum);
		foreach(exSprite sprite in childExsprite)
		{
			Color color = sprite.color;
			color.a = alpha;
			sprite.color = color;
		}
	}

	private void InitBlack(float time = 0.3f)
	{
		BlackBeginFrame = 0;
		BlackEndFrame = time;
		BlackIsFade = true;
		Color color = BlackExsprite.color;
		// srcBlack keeps its default of 0 here, so the overlay ramps from 0 up to 0.5 alpha.
		color.a = srcBlack;
		BlackExsprite.color = color;
	}

	private void updateBlackColor()
	{
		if(!BlackIsFade) return;
		BlackBeginFrame += Time.deltaTime;
		if(BlackBeginFrame >= BlackEndFrame)
		{
			BlackBeginFrame = BlackEndFrame;
			BlackIsFade = false;
		}
		float alpha = LORVEVIK_EaseType.CubicEaseOut(BlackBeginFrame/BlackEndFrame)*deltaBlack;
		Color color = BlackExsprite.color;
		color.a = srcBlack + alpha;
		BlackExsprite.color = color;
	}

	// 设置分数系数
	private int howmang_word;
	private int howmang_score;
	private int howmang_star = -1; // 几个星星
	public void setNumber(int x, int y, int z)
	{
		// The clamps keep every later index valid: x picks one of the 4 word frames, y is the
		// highest star index (-1 for none, at most 2), and z fits in five digits.
		if(x < 0) x = 0;
		else if(x > 3) x = 3;
		if(y < -1) y = -1;
		else if(y >= 3) y =2;
		if(z < 0) z = 0;
		else if(z > 99999) z = 99999;
		howmang_word = x;
		howmang_star = y;
		howmang_score = z;
	}

	// 控制星星出现和运动
	private Vector3[] StarBeginPos = new Vector3[]{
		new Vector3(-680, 290, -6),
		new Vector3(-560, 500, -6),
		new Vector3(-222, 480, -6)
		};

	private Vector3[] StarEndPos = new Vector3[3];
	private int star_ptr = 0;

	private void SetStarOne()
	{
		// Ends the chain once star_ptr passes howmang_star: with -1 no star flies and U_070 plays
		// at once, and with 2 three stars arrive 0.43 seconds apart.
		if(star_ptr > howmang_star)
		{
			com_sound.common_PlaySound("U_070");
			return;
		}
		int index = star_ptr;
		GameObject star = Instantiate(com_star, StarBeginPos[index], Camera.main.transform.rotation) as GameObject;
		star.transform.localScale = new Vector3(3.5f, 3.5f, 1);
		com_moveto.InitMoveTo(star, StarEndPos[index], 0.42f);
		com_moveto.InitScaleTo(star, Vector3.one, 0.42f);
		// Fires at 0.43 seconds, just after the 0.42-second move, so the swap happens once the
		// star has landed.
		Invoke("OverStarOne", 0.43f);
	}

	private void OverStarOne()
	{
		// Advance the counter before calling SetStarOne again, because it reads star_ptr to pick
		// the next star.
		int index = star_ptr ++;
		Destroy(scoreStar[index]);
		Instantiate(com_star_anim, StarEndPos[index], gameObject.transform.rotation);
		SetStarOne();
		com_sound.common_PlaySound("U_069");
	}

	// 设置分数说明
	private void SetScoreWord()
	{
		exSprite sprite = scoreWord.GetComponent<exSprite>();
		exAtlas atlas = sprite.atlas;
		sprite.SetSprite(atlas, atlas.GetIndexByName(word_str[howmang_word]));
	}


	// 设置分数显示
	private void SetScoreNum()
	{
		int initx = -5;
		int cur_score = howmang_score;
		int first = 0;
		int[] intscore = new int[]{cur_score/10000,
			cur_score%10000/1000,
			cur_score%1000/100,
			cur_score%100/10,
			cur_score%10};
		while(true)
		{
			// Leading zeros are hidden, but the loop stops at index 4, so a score of 0 still shows
			// one digit.
			if(intscore[first] > 0) {break;}
			scoreNum[first].enabled = false;
			if((++first) >= 4) {break;}
		}
		// Digits are placed left to right at y 38, each centred on half its width; for 305, the
		// digits 3, 0 and 5 with widths 24, 26 and 24 land at x 7, 32 and 57.
		for(int i=first;i<5;i++)
		{
			int c = intscore[i];
			initx += num_wd[c]/2;
			scoreNum[i].transform.localPosition = new Vector3(initx, 38, 0);
			scoreNum[i].SetSprite(text, text.GetIndexByName(num_str[c]));
			initx += num_wd[c]/2;
		}
	}
	// 当播放结束时暂停游戏
	private void OnScorePause()
	{
		com_public.setGamePause();
	}

	private void OnKeyUsed()
	{
		// Lets the panel's buttons accept touches again after InitStanceScore set GameNothing.
		LORVEVIK_TouchUpdate.setGameState(LORVEVIK_GameState.GamePauseing);
	}
}
