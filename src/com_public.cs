/*
 * A lazily created singleton holds shared game state: the pause flag, the time scale to restore,
 * screen size, the title scene index and the fade flag. It also holds the object and method-name
 * pairs that the pause, resume, title and restart events reach through SendMessage. Its static
 * getters build the pause button, pause panel, score panel, black overlay and star objects on
 * first request from the CommonAtlas atlas, caching each in a static field. InitPauseView starts a
 * pause and InitStanceScore shows results, while the button scripts call back into setGameResume,
 * the callbacks and the panel toggles.
 */
using UnityEngine;

public class com_public {

	/*
	 * 玩家数据
	 * */
	private bool ispause;
	/// <summary>
	/// Method name sent to pauseObj on pause; nothing is sent unless both the object and the name
	/// are set, and the other three pairs work the same way.
	/// </summary>
	private string pausefunc;
	private string resumefunc;
	private string titlefunc;
	private string restartfunc;

	private GameObject pauseObj;
	private GameObject resumeObj;
	private GameObject titleObj;
	private GameObject restartObj;


	public bool whetherfadeout{get;private set;} // 是否做像素过渡

	public int titleLevel{get;private set;}	// 返回title关卡码

	
	private float screenWidth = 1024;
	private float screenHeight = 768;


	/// <summary>
	/// Time.timeScale saved at pause time and restored on resume; it starts at 1.
	/// </summary>
	private float ptime = 1.0f;
	
	private com_public()
	{
		whetherfadeout = false;
		titleLevel = 0;
		ispause = false;
	}
	
	/// <summary>
	/// A plain static outlives scene loads, while the GameObjects cached below are destroyed with
	/// their scene and then compare equal to null, so their getters rebuild them.
	/// </summary>
	private static com_public pSingleton = null;


	/**
	 * 初始化pause面板
	 * */
	public static void InitStancePause()
	{
		// Runs com_pause.OnEventEnable on the shared pause button, creating the button on first
		// use.
		GameObject obj = getCommonPauseBtn();
		com_pause com = obj.GetComponent<com_pause>();
		if(com)
		{
			com.OnEventEnable();
		}
	}


	/**
	 * 2012-12-18
	 * 设置公共的分辨率
	 * 默认的为1024*768
	 * */
	public static void setGameResolution(float w, float h)
	{
		com_public pSingleton = getSingleton();
		// The stored size feeds the pause panel's scale and both overlay scales; it defaults to
		// 1024x768.
		pSingleton.setScreen(w, h);
	}

	/**
	 * 设置公共的颜色过度关卡接口
	 * */
	private static void setGameFadeFlag(bool b)
	{
		com_public pSingleton = getSingleton();
		pSingleton.whetherfadeout = b;
	}

	/**
	 * 设置公共自动过关接口
	 * */
	public static void setGameReturnLevel(int level)
	{
		com_public pSingleton = getSingleton();
		// Scene index that return-to-title loads from both the pause panel and the score panel.
		pSingleton.titleLevel = level;
	}

	/**
	 * 初始化游戏积分
	 * */
	public static void InitStanceScore(int word, int level, int score)
	{
		// com_score_main reads these values in its Start, so they must be set before its first
		// frame; creating the panel and calling setNumber in this same call does that.
		GameObject obj = getCommonScore();
		com_score_main com = obj.GetComponent<com_score_main>();
		if(com)
		{
			com.setNumber(word, level, score);
		}
		// 隐藏pause键
		GameObject btn = getCommonPauseBtn();
		if(btn && btn.activeSelf)
		{
			com_fadeto.InitFadetoColor(btn, 0.35f, 0, -1);
		}
		// Blocks touch input until com_score_main's OnKeyUsed switches it to GamePauseing after
		// 0.8 seconds.
		LORVEVIK_TouchUpdate.setGameState(LORVEVIK_GameState.GameNothing);
	}


	/**
	 * 设置游戏暂停
	 * */
	public static void setGamePause()
	{
		com_public pSingleton = getSingleton();
		// Repeated pause calls return here, so ptime is not overwritten with 0 and the callback
		// fires only once.
		if(pSingleton.ispause) return;
		// For example, a timeScale of 1.5 at pause time is restored as 1.5 on resume, not 1.
		pSingleton.ptime = Time.timeScale;
		pSingleton.ispause = true;
		Time.timeScale = 0;
		if(pSingleton.pauseObj != null && pSingleton.pausefunc != null)
		{
			pSingleton.pauseObj.SendMessage(pSingleton.pausefunc);
		}
	}


	/**
	 * 设置游戏恢复正常速度
	 * */
	public static void setGameResume()
	{
		com_public pSingleton = getSingleton();
		// Resume without a prior pause does nothing, leaving timeScale and the callbacks
		// untouched.
		if(!pSingleton.ispause) return;
		pSingleton.ispause = false;
		Time.timeScale = pSingleton.ptime;
		if(pSingleton.resumeObj != null && pSingleton.resumefunc != null)
		{
			pSingleton.resumeObj.SendMessage(pSingleton.resumefunc);
		}
	}


	/**
	 * 获取游戏状态
	 * */
	public static bool getGameState()
	{
		com_public pSingleton = getSingleton();
		return pSingleton.ispause;
	}
	/**
	 * 判定游戏是否为pause状态
	 * */
	public static bool IsPause()
	{
		com_public pSingleton = getSingleton();
		return pSingleton.ispause;
	}
	/*
	 * 设置函数回调
	 * */
	public static void setPauseFunc(GameObject obj, string func)
	{
		com_public pSingleton = getSingleton();
		// Later calls replace the previous target; a null object or name disables the callback.
		pSingleton.pauseObj = obj;
		pSingleton.pausefunc = func;
	}
	
	public static void setResumeFunc(GameObject obj, string func)
	{
		com_public pSingleton = getSingleton();
		pSingleton.resumeObj = obj;
		pSingleton.resumefunc = func;
	}
	
	public static void setTitleFunc(GameObject obj, string func)
	{
		com_public pSingleton = getSingleton();
		pSingleton.titleObj = obj;
		pSingleton.titlefunc = func;
	}
	
	public static void setRestartFunc(GameObject obj, string func)
	{
		com_public pSingleton = getSingleton();
		pSingleton.restartObj = obj;
		pSingleton.restartfunc = func;
	}
	
	/// <summary>
	/// The button scripts call these just before they load a scene, so the receivers still run in
	/// the old scene.
	/// </summary>
	public void setReturnTitle()
	{
		if(titleObj != null && titlefunc != null)
		{
			titleObj.SendMessage(titlefunc);
		}
	}
	
	public void setRestartGame()
	{
		if(restartObj != null && restartfunc != null)
		{
			restartObj.SendMessage(restartfunc);
		}
	}

	/*
	 * 公用类处理函数
	 * */
	public void setScreen(float w, float h)
	{
		screenWidth = w;
		screenHeight = h;
	}
	
	public void getScreen(out float w, out float h)
	{
		w = screenWidth;
		h = screenHeight;
	}
	
	/// <summary>
	/// Created on first use by any static helper, so no setup call is required.
	/// </summary>
	public static com_public getSingleton()
	{
		if(pSingleton == null)
		{
			pSingleton = new com_public();
		}
		return pSingleton;
	}
	


	/****************************************
	 * 获取公共背景图片
	 * 
	 * **************************************/
	private static GameObject blackinstan=null;
	public static GameObject getBlackPrefab()
	{
		// Rebuilt after the go-on button destroys it, since a destroyed object compares equal to
		// null.
		if(blackinstan == null)
		{
			blackinstan = new GameObject("com_blacks");
			exSprite com_black = blackinstan.AddComponent<exSprite>();
			// Uses the com_pause_black frame; com_pause_main sizes it and sets half alpha each
			// time the panel opens.
			com_black.SetSprite(getCommonTexture(), getCommonTexture().GetIndexByName("com_pause_black"));
		}
		return blackinstan;
	}
	/*****************************************
	 * 获取公共的纹理图 
	 * 
	 * **************************************/
	private static exAtlas common_texture=null;
	public static exAtlas getCommonTexture()
	{
		if(common_texture == null)
		{
			// Loaded once from a Resources asset named CommonAtlas; every sprite built here takes
			// its frames from it.
			common_texture = Resources.Load("CommonAtlas", typeof(exAtlas)) as exAtlas;
		}
		return common_texture;
	}

	/*
	 * 获取pausebutton 公共的pause按钮
	 * */
	private static GameObject common_PauseBtn=null;
	private static GameObject getCommonPauseBtn()
	{
		if(common_PauseBtn == null)
		{
			exAtlas com_text = getCommonTexture();
			GameObject pauseObj = new GameObject("commonPauseObj");
			exSprite pauseSprite = pauseObj.AddComponent<exSprite>();
			pauseSprite.SetSprite(com_text, com_text.GetIndexByName("com_pause_btn_0"));
			// Sets clickimage to com_pause_btn_1, while the sprite itself shows com_pause_btn_0.
			com_pause pausestance = pauseObj.AddComponent<com_pause>();
			pausestance.clickimage = "com_pause_btn_1";
			// boxcollider
			BoxCollider collider = pauseObj.AddComponent<BoxCollider>();
			collider.center = new Vector3(0, 0, 0);
			// The collider takes the sprite's width and height with a depth of 0.2.
			collider.size = new Vector3(pauseSprite.width, pauseSprite.height, 0.2f);
			// set position
			pauseObj.transform.position = new Vector3(-10000, -10000, 0);
			common_PauseBtn = pauseObj;
		}
		return common_PauseBtn;
	}

	/*
	 * 获取pauseView界面面板
	 * */
	private static GameObject common_PauseView=null;
	private static GameObject getCommonPauseView()
	{
		if(common_PauseView == null)
		{
			exAtlas com_text = getCommonTexture();
			GameObject prefab = new GameObject("common_PauseView");
			GameObject com_main = new GameObject("com_main");
			// The panel background is offset 0.01 in z from the three buttons, which sit at local
			// z 0.
			exSprite com_exsprite_main = com_main.AddComponent<exSprite>();
			com_exsprite_main.SetSprite(com_text, com_text.GetIndexByName("com_pause_btn_10"));

			GameObject com_return = new GameObject("com_return");
			// Each button pairs an idle frame with its clickIamge frame and a PauseBtnType that
			// picks its action in com_pause_btn.
			addChildComponent(com_return, com_text, "com_pause_btn_0", "com_pause_btn_1", com_pause_btn.PauseBtnType.ReturnType);
			GameObject com_restart = new GameObject("com_restart");
			addChildComponent(com_restart, com_text, "com_pause_btn_2", "com_pause_btn_3", com_pause_btn.PauseBtnType.ReStartType);
			GameObject com_goon = new GameObject("com_goon");
			addChildComponent(com_goon, com_text, "com_pause_btn_4","com_pause_btn_5", com_pause_btn.PauseBtnType.GoOnType);
			// children
			com_main.transform.parent = prefab.transform;
			com_return.transform.parent = prefab.transform;
			com_restart.transform.parent = prefab.transform;
			com_goon.transform.parent = prefab.transform;
			// set position
			com_return.transform.localPosition = new Vector3(-97, 7, 0);
			com_restart.transform.localPosition = new Vector3(-80, -73, 0);
			com_goon.transform.localPosition = new Vector3(4, -88, 0);
			com_main.transform.localPosition = new Vector3(0, 0, 0.01f);
			// add script
			prefab.AddComponent<com_pause_main>();
			common_PauseView = prefab;
		}
		return common_PauseView;
	}

	private static void addChildComponent(GameObject greturn, exAtlas text, string image01, string image02, com_pause_btn.PauseBtnType type)
	{
		// The sprite comes first because the collider below takes its size from the sprite's width
		// and height.
		exSprite com_return_exsprite = greturn.AddComponent<exSprite>();
		com_return_exsprite.SetSprite(text, text.GetIndexByName(image01));
		BoxCollider collider = greturn.AddComponent<BoxCollider>();
		collider.size = new Vector3(com_return_exsprite.width, com_return_exsprite.height, 0.2f);
		com_pause_btn com_return_pause = greturn.AddComponent<com_pause_btn>();
		com_return_pause.clickIamge = image02;
		com_return_pause.type = type;
	}

	/**
	 * init pause view stance
	 * */
	public static void InitPauseView()
	{
		// The first call builds the panel; OnEventEnable then pauses time and touch.
		GameObject obj = getCommonPauseView();
		com_pause_main com = obj.GetComponent<com_pause_main>();
		if(com)
		{
			com.OnEventEnable();
		}
	}


	public static void DisablePauseView()
	{
		// Calling this before the panel exists still builds it, then hides it.
		GameObject obj = getCommonPauseView();
		com_pause_main com = obj.GetComponent<com_pause_main>();
		if(com)
		{
			com.OnEventDisable();
		}
	}


	/**********************************
	 * 
	 * 获取积分面板
	 * 
	 * *******************************/
	private static GameObject common_Score=null;
	private static GameObject getCommonScore()
	{
		if(common_Score == null)
		{
			// Holds 13 sprites: background, black overlay, title word, five digits, three star
			// placeholders and two buttons; com_score_main.Start positions them later.
			GameObject prefab = new GameObject("com_score_main");
			GameObject com_scoreBg = addExsprite("com_score_bg");
			// Same black frame as the pause overlay, but a separate object that com_score_main
			// scales and fades itself.
			GameObject com_scoreBlack = addExsprite("com_pause_black");
			GameObject com_scoreWord = addExsprite("com_score_word_0");
			// Placeholder frames; SetScoreNum replaces them with the real digits.
			GameObject com_scoreNum1 = addExsprite("com_score_num_1");
			GameObject com_scoreNum2 = addExsprite("com_score_num_2");
			GameObject com_scoreNum3 = addExsprite("com_score_num_3");
			GameObject com_scoreNum4 = addExsprite("com_score_num_4");
			GameObject com_scoreNum5 = addExsprite("com_score_num_5");
			// Three copies of one frame; each is destroyed and replaced by a star animation when
			// its star lands.
			GameObject com_scoreStar1 = addExsprite("com_score_ui_1");
			GameObject com_scoreStar2 = addExsprite("com_score_ui_1");
			GameObject com_scoreStar3 = addExsprite("com_score_ui_1");
			GameObject com_scoreBtn01 = addExsprite("com_score_btn_0");
			GameObject com_scoreBtn02 = addExsprite("com_score_btn_2");

			// add childern
			com_scoreBg.transform.parent = prefab.transform;
			com_scoreBlack.transform.parent = prefab.transform;
			com_scoreWord.transform.parent = prefab.transform;
			com_scoreNum1.transform.parent = prefab.transform;
			com_scoreNum2.transform.parent = prefab.transform;
			com_scoreNum3.transform.parent = prefab.transform;
			com_scoreNum4.transform.parent = prefab.transform;
			com_scoreNum5.transform.parent = prefab.transform;
			com_scoreStar1.transform.parent = prefab.transform;
			com_scoreStar2.transform.parent = prefab.transform;
			com_scoreStar3.transform.parent = prefab.transform;
			com_scoreBtn01.transform.parent = prefab.transform;
			com_scoreBtn02.transform.parent = prefab.transform;


			// add script
			com_score_main main = prefab.AddComponent<com_score_main>();

			main.scoreBg = com_scoreBg;
			main.scoreBlack = com_scoreBlack;
			main.scoreBtn01 = com_scoreBtn01;
			main.scoreBtn02 = com_scoreBtn02;
			main.scoreWord = com_scoreWord;
			// These array sizes match com_score_main, which indexes three stars and five digits.
			main.scoreStar = new GameObject[3];
			main.scoreStar[0] = com_scoreStar1;
			main.scoreStar[1] = com_scoreStar2;
			main.scoreStar[2] = com_scoreStar3;
			main.scoreNNN = new GameObject[5];
			main.scoreNNN[0] = com_scoreNum1;
			main.scoreNNN[1] = com_scoreNum2;
			main.scoreNNN[2] = com_scoreNum3;
			main.scoreNNN[3] = com_scoreNum4;
			main.scoreNNN[4] = com_scoreNum5;
			
			main.text = getCommonTexture();
			// Both templates are parked off screen, and com_score_main clones them for each star.
			main.com_star = getCommonStarObj();
			main.com_star_anim = getCommonStarAnim();

			// Through com_score_btn, btn01 returns to the title scene and btn02 reloads the
			// current one.
			addScoreButtonScript(com_scoreBtn01, "com_score_btn_1", com_score_btn.ComScoreBtnType.type_return);
			addScoreButtonScript(com_scoreBtn02, "com_score_btn_3", com_score_btn.ComScoreBtnType.type_restar);

			common_Score = prefab;
		}
		return common_Score;
	}

	private static GameObject addExsprite(string img)
	{
		// The object name is comScore plus the frame name, for example comScorecom_score_bg.
		GameObject equipExsprite = new GameObject("comScore"+img);
		exSprite exs = equipExsprite.AddComponent<exSprite>();
		exs.SetSprite(getCommonTexture(), getCommonTexture().GetIndexByName(img));
		return equipExsprite;
	}

	private static void addScoreButtonScript(GameObject btn01, string image, com_score_btn.ComScoreBtnType type)
	{
		com_score_btn btn = btn01.AddComponent<com_score_btn>();
		btn.image = image;
		btn.btntype = type;
		BoxCollider bc = btn01.AddComponent<BoxCollider>();
		exSprite sp = btn01.GetComponent<exSprite>();
		// The two-argument Vector3 leaves the collider depth at 0.
		bc.size = new Vector3(sp.width, sp.height);
	}
	/**
	 * 2012-12-18
	 * 获取公共的星星动画统一接口
	 * */
	private static GameObject common_starAnim=null;
	private static GameObject getCommonStarAnim()
	{
		if(common_starAnim == null)
		{
			exSpriteAnimClip star_clip = getComonStarAnimClip();
			GameObject star_anim_obj = new GameObject("com_Score_StarAnim");
			star_anim_obj.AddComponent<exSprite>(); // add invalid type
			exSpriteAnimation star_anim = star_anim_obj.AddComponent<exSpriteAnimation>();
			star_anim.AddAnimation(star_clip);
			star_anim.defaultAnimation = star_clip;
			// Instances start animating as soon as com_score_main clones them; the template itself
			// also plays off screen.
			star_anim.playAutomatically = true;
			star_anim.enabled = true;
			star_anim_obj.transform.position = new Vector3(-10000, -10000, 0);
			common_starAnim = star_anim_obj;
		}
		return common_starAnim;
	}

	private static exSpriteAnimClip common_StarAnimClip = null;
	private static exSpriteAnimClip getComonStarAnimClip()
	{
		if(common_StarAnimClip == null)
		{
			exAtlas com_text = getCommonTexture();
			exSpriteAnimClip star_clip = ScriptableObject.CreateInstance<exSpriteAnimClip>();
			star_clip.stopAction = exSpriteAnimClip.StopAction.Destroy;
			star_clip.speed = 3.3f;
			// Six frames of 0.1666667 each sum to this length.
			star_clip.length = 1.0000002f;
			star_clip.name = "com_star_anim_obj";
			for(int i=0; i<6; i++)
			{
				// i runs from 0 to 5, giving frames com_score_effect_5 through
				// com_score_effect_10.
				string image = "com_score_effect_" + (5 + i);
				int index = com_text.GetIndexByName(image);
				exSpriteAnimClip.FrameInfo info = new exSpriteAnimClip.FrameInfo();
				info.atlas = com_text;
				info.index = index;
				info.length = 0.1666667f;
				star_clip.frameInfos.Add(info);
			}
			common_StarAnimClip = star_clip;
		}
		return common_StarAnimClip;
	}

	private static GameObject common_StarObj=null;
	private static GameObject getCommonStarObj()
	{
		if(common_StarObj == null)
		{
			exAtlas com_text = getCommonTexture();
			GameObject star_obj = new GameObject("comon_StarObj");
			exSprite star_obj_sprite = star_obj.AddComponent<exSprite>();
			// Template for the star that flies in; com_score_main clones it at a large scale and
			// moves it onto a placeholder.
			star_obj_sprite.SetSprite(com_text, com_text.GetIndexByName("com_score_effect_4"));
			star_obj.transform.position = new Vector3(-10000, -10000, 0);
			common_StarObj = star_obj;
		}
		return common_StarObj;
	}


	public static void setButtonNoUsed()
	{
		// Blocks touch input without changing the pause flag or the time scale.
		LORVEVIK_TouchUpdate.setGameState(LORVEVIK_GameState.GameNothing);
	}

}
