/*
 * Menu button that acts on a released click once. Button 7 quits after 0.3 s, and button 0 returns
 * to the GameMenu scene. Buttons 1 to 6 reset the shared game data, choose a piece and load
 * GameRun. Clicks on 0 to 6 first start a sound, then a coroutine waits a few frames before the
 * scene change. The collider is switched off in each frame while the game is paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Button:LORVEVIK_Button 
{
	public string ImageClick = "";
	public int WhichButton = 0;
	/// <summary>
	/// Set on the first click and never cleared, so later clicks are ignored; a WhichButton outside
	/// 0 to 7 also sets it and then does nothing.
	/// </summary>
	private System.Boolean ClickFlag = false;
	private static GlobalData Global = null;
	
	BoxCollider BC;
	public GameObject[] StartObject;
	List<exSprite> FadeoutList = new List<exSprite>();
	CCCallFunc CallFadeout = CCCallCla.getCCallFunc();
	
	void Start()
	{
		BC = gameObject.GetComponent<BoxCollider>();
		
		Global = GlobalData.GetSingleton();
		RegisterEvent(ImageClick,LORVEVIK_Type.CLICK_UP);
	}//Start()
	
	// Update is called once per frame
	void Update()
	{
		//设置碰撞器状态
		if(com_public.IsPause())
		{
			BC.enabled = false;
		}
		else
		{
			BC.enabled = true;
		}
		
		CallFadeout.Invoke();
	}//Update()
	
	public override void onHover ()
	{
		
	}//onHover()
	
	public override void onClickup ()
	{
		if(ClickFlag)
			return;
		ClickFlag = true;
		
		if(WhichButton==7)
		{
			Invoke("QuitGame", 0.3f);
		}
		else if(WhichButton==0)
		{
			float time = com_sound.common_PlaySound("U_074", true);
			StartCoroutine(WaitingForOver(time));
		}
		else if(WhichButton>=1&&WhichButton<=6)
		{
			float time = com_sound.common_PlaySound("U_067", true);
			StartCoroutine(WaitingForOver(time));
		}
	}//onClickup()
	
	IEnumerator WaitingForOver(float sec)
	{
		// Yields nine frames, then runs the click action.
		for(int i=1; i<10; i++)
		{
			yield return 0;
		}
		HandheldButtonClick();
	}
	
	
	void HandheldButtonClick()
	{
		if(WhichButton==0)
		{
			Application.LoadLevel("GameMenu");
		}
		else
		{
			GotoGameLevel();
		}
	}
	
	private void QuitGame()
	{
		Application.Quit();
	}
	
	private void GotoGameLevel()
	{
		Global.InitGameData();
		
		// Button n (1 to 6) selects piece n-1; e.g. button 3 sets WhichMusic 2, which picks the
		// Notes row and full music used in GameRun.
		switch(WhichButton)
		{
		case 1:
			Global.WhichMusic = 0;
			break;
		case 2:
			Global.WhichMusic = 1;
			break;
		case 3:
			Global.WhichMusic = 2;
			break;
		case 4:
			Global.WhichMusic = 3;
			break;
		case 5:
			Global.WhichMusic = 4;
			break;
		case 6:
			Global.WhichMusic = 5;
			break;
		default:
			break;
		}
		Application.LoadLevel("GameRun");
	}
	
	
	private void ToExSpriteFadeoutList()
	{
		FadeoutList.Clear();
		for(int i=0,n=StartObject.Length; i<n; i++)
		{
			exSprite[] temp = StartObject[i].GetComponentsInChildren<exSprite>();
			foreach(exSprite esp in temp)
			{
				FadeoutList.Add(esp);
			}
		}
	}
	
	private void FadeoutHandle()
	{
		// Each sprite loses one unit of alpha per second; the flag stays false only when every
		// sprite is already at zero, and then the StartObject objects are destroyed.
		bool finished = false;
		foreach(exSprite esp in FadeoutList)
		{
			Color color = esp.color;
			if(color.a <= 0.0f)
			{
				continue;
			}
			else
			{
				color.a -= Time.deltaTime;
				if(color.a <= 0.0f)
				{
					color.a = 0.0f;
				}
				esp.color = color;
				finished = true;
			}
		}
		
		if(finished == false)
		{
			foreach(GameObject item in StartObject)
			{
				Destroy(item);
			}
		}
	}
	
}//class
