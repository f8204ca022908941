/*
 * Handles the two result-panel buttons: a click-up plays a sound, waits nine frames, then returns
 * to the title scene or reloads the current one. When the shared fade flag is set, it starts a
 * 0.8-second fade-out and delays the load with a frame counter driven from Update; otherwise it
 * loads at once. Before loading it resumes time and touch, then fires the singleton's title or
 * restart callback.
 */
using UnityEngine;
using System.Collections;

public class com_score_btn : LORVEVIK_Button {

	
	public enum ComScoreBtnType{
		type_none, type_return, type_restar, type_max,
	}
	public string image;
	public ComScoreBtnType btntype;

	private com_public pSingleton = com_public.getSingleton();

	// Use this for initialization
	void Start () {
		RegisterEvent(image, LORVEVIK_Type.CLICK_UP);
	}
	
	// Update is called once per frame
	void Update () {
		updateInvoke();
	}


	private bool clickdownflag = true; // 单击播放放音标志

	public override void onClickup()
	{
		if(!clickdownflag) return;
		clickdownflag = false;
		float wait = com_sound.common_PlaySound("U_074",true);
		StartCoroutine(WaitingForOver(wait));
	}

	IEnumerator WaitingForOver(float sec)
	{
		// The wait counts frames, so it completes even after the score panel has set
		// Time.timeScale to 0.
		for(int i=1;i< 10;i++)
			yield return 0;
		clickdownflag = true;
		HandleButtonclick();
	}
	
	private void HandleButtonclick()
	{
		switch(btntype)
		{
		case ComScoreBtnType.type_return:
			if(pSingleton.whetherfadeout)
			{
				LORVEVIK_FadeOut.InitFadeOut(0.8f);
				InitInvoke("GotoReturnTitle", 0.8f);
			}
			else
			{
				GotoReturnTitle();
			}
			break;
		case ComScoreBtnType.type_restar:
			if(pSingleton.whetherfadeout)
			{
				LORVEVIK_FadeOut.InitFadeOut(0.8f);
				InitInvoke("GotoReStartGame", 0.8f);
			}
			else
			{
				GotoReStartGame();
			}
			break;
		}
		// With fading on, every type but type_none locks touch right away, which blocks
		// clicks during the delayed load; without it the load path has already set touch running.
		if(btntype > ComScoreBtnType.type_none && pSingleton.whetherfadeout)
			LORVEVIK_TouchUpdate.setGameState(LORVEVIK_GameState.GameNothing);
	}

	private void GotoReturnTitle()
	{
		OnCompleteScore();
		pSingleton.setReturnTitle(); // 执行游戏返回回调函数
		Application.LoadLevel(com_public.getSingleton().titleLevel);
	}
	
	
	private void GotoReStartGame()
	{
		OnCompleteScore();
		pSingleton.setRestartGame();
		Application.LoadLevel(Application.loadedLevel);
	}

	private void OnCompleteScore()
	{
		com_public.setGameResume();
		LORVEVIK_TouchUpdate.setGameState(LORVEVIK_GameState.GameRunning);
	}


	/**
	 * 实现自定义延时
	 * */
	private float CFrameRate = 60;
	private bool isInvoke = false;
	private string funcstring = null;
	private void InitInvoke(string str, float time)
	{
		// Counts frames at an assumed 60 per second instead of using Invoke, which runs on scaled
		// time and would stall while paused; 0.8 seconds gives 48 frames.
		sumFrame = (int)(time*CFrameRate);
		isInvoke = true;
		funcstring = str;
	}

	private int nowFrame=0;
	private int sumFrame;
	private void updateInvoke()
	{
		if(!isInvoke) return;
		// Because of the post-increment, the message is sent on the Update where nowFrame is
		// already 48, which is the 49th call after InitInvoke.
		if(nowFrame ++ >= sumFrame)
		{
			isInvoke = false;
			nowFrame = 0;
			if(funcstring != null)
			{
				// SendMessage on this GameObject reaches the private GotoReturnTitle and
				// GotoReStartGame.
				SendMessage(funcstring);
			}
		}
	}
}
