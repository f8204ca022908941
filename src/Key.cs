/*
 * On-screen piano key that takes touch input as an alternative to the number keys in
 * KeyUpdate.GetUserInput, running the same steps for its WhichKey (1 to 7).
 */
using UnityEngine;

public class Key : LORVEVIK_Button 
{
	public int WhichKey=0;
	BoxCollider BC;
	
	void Start()
	{
		// Single points to the last Key whose Start ran.
		Single = this;
		
		RegisterEvent("Key_3",LORVEVIK_Type.CLICK_UP);
		BC = gameObject.AddComponent<BoxCollider>();
		BC.isTrigger = true;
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
	}//Update()
	
	
	GlobalData Global = GlobalData.GetSingleton();
	string[] NotesName = new string[] {"U_044", "U_045", "U_046", "U_047", "U_048", "U_049", "U_050"};
	
	//覆盖重载hover事件
	public override void onHover ()
	{
		//判断整个游戏当前的阶段
		if(KeyUpdate.KeySingle.Interval)
		{
			// Interval blocks new input for 0.3 s after each accepted press or wrong answer.
			return;
		}
		
		if(KeyUpdate.KeySingle.Step == (int)KeyUpdate.GameLogicStep.GLS_WaitForInput)
		{
			//修改全局参数WhichKey,使当前被点击的琴键信息成为参数
			Global.WhichKeyDown = WhichKey;
			
			//修改全局参数WhichFliock,改变Flick的默认显示,并隐藏Flick
			Global.IsFlick = true;
			TipsFlick.ViewDisabled();
			
			//在被选中的琴键的位置实例化一个闪烁音符的预置物
			KeyUpdate.KeySingle.InstKeydown(WhichKey);
			
			//判断用户的输入是否正确
			KeyUpdate.KeySingle.JudgeInput(WhichKey);
			
			//将云彩上的数字移动到对应的琴键上显示
			KeyUpdate.KeySingle.MoveNumOnKey(WhichKey);

			//播放当前被选中的琴键对应的音乐
			LORVEVIK_Sound.LORVEVIK_PlaySound(NotesName[WhichKey-1],false);
			
			/* 开启输入间隔 */
			KeyUpdate.KeySingle.Interval = true;
			// InputInterval clears the lock; a wrong answer also schedules its own clear in
			// KeyUpdate.
			Invoke("InputInterval", 0.3f);
		}
	}//onHover()
	
	
	private void InputInterval()
	{
		KeyUpdate.KeySingle.Interval = false;
	}
	
	
	//创建单例
	public static Key Single { get; private set; }
}//class
