/*
 * Handles taps on the pause panel's buttons: a click-up plays a sound, waits nine frames, then
 * acts by the button's type. Return and restart first resume time and touch through PauseComplete,
 * fire the singleton's callback, then load a scene. Go-on destroys the shared black overlay,
 * resumes, calls InitStancePause and hides the panel.
 */
using UnityEngine;
using System.Collections;

public class com_pause_btn : LORVEVIK_Button {

	public enum PauseBtnType{
		NoneType, ReturnType, ReStartType, GoOnType, MainBtnType,
	}//当前按钮枚举
	public string clickIamge;
	public PauseBtnType type;
	
	private com_public pSingleton = com_public.getSingleton();
	
	
	/*
	 * 设防函数
	 * */

	private DelegateFunction updateFunction;

	// Use this for initialization
	void Start () {
		RegisterEvent(clickIamge, LORVEVIK_Type.CLICK_UP);
		updateFunction = new DelegateFunction(doSomething);
	}
	
	// Update is called once per frame
	void Update () {
		updateFunction();
	}
	

	private bool clickdownflag = true; // 单击播放放音标志

	public override void onClickup()
	{
		// Debounce: clicks that arrive during the nine-frame wait are dropped.
		if(!clickdownflag) return;
		clickdownflag = false;
		// Passing true keeps the sound object alive across the scene load that return and restart
		// trigger.
		float wait = com_sound.common_PlaySound("U_074",true);
		StartCoroutine(WaitingForOver(wait));
	}

	/// <summary>
	/// Counts frames rather than seconds, so it still completes while Time.timeScale is 0 during a
	/// pause.
	/// </summary>
	IEnumerator WaitingForOver(float sec)
	{
		for(int i=1;i< 10;i++)
			yield return 0;
		clickdownflag = true;
		HandleButtonclick();
	}

	private void HandleButtonclick()
	{
		switch(type)
		{
		case PauseBtnType.MainBtnType:
			
			break;//公共类,上层父按钮
		case PauseBtnType.ReturnType:
			GotoGameTitle();
			break;//返回主面板
		case PauseBtnType.ReStartType:
			GotoReStart();
			break;//重啟游戏
		case PauseBtnType.GoOnType:
			Destroy(com_public.getBlackPrefab());
			updateFunction = new DelegateFunction(doSomething);
			PauseComplete();
			com_public.InitStancePause();
			com_public.DisablePauseView();
			break; //继续游戏
		}
	}

	/**
	 * 处理暂停完成事件
	 * */
	private void PauseComplete()
	{
		com_public.setGameResume();
		LORVEVIK_TouchUpdate.setGameState(LORVEVIK_GameState.GameRunning);
	}


	


	// 游戏处理
	private void doSomething()
	{

	}
	
	/*
	 * 游戏退回处理
	 * */
	
	private void GotoReStart()
	{
		// Resume first so the reloaded scene does not start with Time.timeScale still at 0.
		PauseComplete();
		pSingleton.setRestartGame();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	private void GotoGameTitle()
	{
		PauseComplete();
		pSingleton.setReturnTitle(); // 执行游戏返回回调函数
		Application.LoadLevel(pSingleton.titleLevel);
	}
}
