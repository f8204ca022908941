/*
 * Drives one round as a frame-by-frame state machine on Step. For each note it plays the note's
 * sound, waits about a second, then waits for a key. A correct key spawns a number and counts the
 * answer, and after a short pause the next note plays. Once all notes are answered it replays them
 * one by one with their number animations, then plays the whole piece with every animation
 * looping, and finally shows the score. Nothing advances while paused or before the fade-in has
 * finished.
 */
using UnityEngine;

public class KeyUpdate : MonoBehaviour {
	//创建预置物
	public exSpriteAnimation Number;
	public exSpriteAnimation Cloud;
	public exSpriteAnimation KeyDown;
	public exSprite[] NumOnKey;
	public bool IsKeying = false;
	/// <summary>
	/// Set for 0.3 s after a wrong answer or a touch press; while it is true, new input is ignored.
	/// </summary>
	public bool Interval = false;
	
	GameObject NumberParent;
	
	public enum GameLogicStep{
		GLS_PlayTipsNote = 0,
		GLS_WaitTipsOver = 1,
		GLS_WaitForInput = 2,
		GLS_WaitNoteOver = 3,
		GLS_PlaySimpleMusic = 4,
		GLS_WaitOneNoteOver = 5,
		GLS_PlayCompletedMusic = 6,
		GLS_WaitOverMusic = 7,
		GLS_RefreshScore = 8,
		GLS_OverGameScene = 9
	};
	
	public int Step=0; //整个游戏的阶段
	int Count = 0;		//循环计数
	int TimeCount = 0;	//时间计数
	int NoteIdx = 0;	//正演奏中的音符的下标
	/// <summary>
	/// Length of the note clip started in PlaySimpleMusic; the wait for that note ends after this
	/// time.
	/// </summary>
	float time = 0f;
	
	GlobalData Global = GlobalData.GetSingleton();
	
	string[] NotesName = new string[7] {
		"U_044", 
		"U_045", 
		"U_046", 
		"U_047", 
		"U_048", 
		"U_049", 
		"U_050"};
	string[] MusicName = new string[6] {
		"K016_02",
		"K016_03",
		"K016_04",
		"K016_05",
		"K016_06",
		"K016_07"};
	
	
	
	void Awake()
	{
		KeySingle = this;
	}
	
	// Use this for initialization
	void Start()
	{
		//在Hierarchy面板创建一个父物体,用于统一管理实例化的预置物
		NumberParent = new GameObject("Numbers");
		NumberParent.transform.position = new Vector3(0f,0f,0f);
		
		InstCloud();
	}//Start()
	
	// Update is called once per frame
	void Update()
	{
		if(com_public.IsPause())
			return;
		
		if(!Global.IsFadeOver)
		{
			return;
		}

		switch(Step)
		{
		case (int)GameLogicStep.GLS_PlayTipsNote:
			PlayTipsNote();
			break;
		case (int)GameLogicStep.GLS_WaitTipsOver:
			WaitTipsOver();
			break;
		case (int)GameLogicStep.GLS_WaitForInput:
			GetUserInput();
			break;
		case (int)GameLogicStep.GLS_WaitNoteOver:
			WaitNoteOver();
			break;
		case (int)GameLogicStep.GLS_PlaySimpleMusic:
			PlaySimpleMusic();
			break;
		case (int)GameLogicStep.GLS_WaitOneNoteOver:
			WaitNoteOver(ref NoteIdx, time);
			break;
		case (int)GameLogicStep.GLS_PlayCompletedMusic:
			PlayCompletedMusic();
			break;
		case (int)GameLogicStep.GLS_WaitOverMusic:
			WaitMusicOver();
			break;
		case (int)GameLogicStep.GLS_RefreshScore:
			IsAllAnswered();
			break;
		default:
			break;
		}
	}//Update()
	
	/// <summary>
	/// Notes holds key numbers 1 to 7, so subtracting one gives the NotesName index; e.g. note 3
	/// plays U_046.
	/// </summary>
	private void PlayTipsNote()
	{
		//获取音符的下标
		int Index = Global.Notes[Global.WhichMusic,Global.NoteAnswered]-1;
		
		//播放提示音的声音文件
		LORVEVIK_Sound.LORVEVIK_PlaySound(NotesName[Index],false);
		
		//状态标志,等待提示音结束
		Step = (int)GameLogicStep.GLS_WaitTipsOver;
	
	}//PlayTipsNote()
	
	private void PlayTipsAgain()
	{
		//获取音符的下标
		int Index = Global.Notes[Global.WhichMusic,Global.NoteAnswered]-1;
		
		//播放提示音的声音文件
		LORVEVIK_Sound.LORVEVIK_PlaySound(NotesName[Index],false);
	}//PlayTipsAgain()
	
	
	//播放音乐
	private void PlaySimpleMusic()
	{
		//获取音符的下标
		int Index = Global.Notes[Global.WhichMusic,NoteIdx]-1;
		
		//执行对应位置的动画
		Director.DirSingle.PlayDefaultAnim(NoteIdx,WrapMode.Once);
		
		//播放提示音的声音文件
		time = LORVEVIK_Sound.LORVEVIK_PlaySound(NotesName[Index],false);
		
		//状态标志,等待提示音结束
		Step = (int)GameLogicStep.GLS_WaitOneNoteOver;
	}//PlaySimpleMusic()
	
	
	//播放完整的音乐
	private void PlayCompletedMusic()
	{
		//获取完整的音乐的下标
		int Index = Global.WhichMusic;
		
		//执行对应位置的动画
		Director.DirSingle.PlayDefaultAnim();
		
		//播放完整的声音文件
		LORVEVIK_Sound.LORVEVIK_PlaySound(MusicName[Index],false);
		
		//状态标志,等待提示音结束
		Step = (int)GameLogicStep.GLS_WaitOverMusic;
	}//PlayCompletedMusic()
	
	
	private void WaitMusicOver()
	{
		if(LORVEVIK_Sound.IsPlaying()==false)
		{
			Step = (int)GameLogicStep.GLS_RefreshScore;
			Director.DirSingle.StopCloudAnimation();
			Director.DirSingle.StopNumAnimation();
		}
	}//WaitMusicOver();
	
	private void WaitTipsOver()
	{
		TimeCount++;
		// Elapsed time is estimated as frame count times the current frame's deltaTime; at 60 fps
		// the step ends on frame 61.
		if(TimeCount*Time.deltaTime>1.0f)
		{
			TimeCount = 0;
			// Count is reset to 0 each time, so the increment yields 1 and the step moves to
			// waiting for input.
			if(++Count>0)
			{
				Count=0;
				Step = (int)GameLogicStep.GLS_WaitForInput;
			}
			else
			{
				Step = (int)GameLogicStep.GLS_PlayTipsNote;
			}
		}
		
	}//WaitTipsOver()
	
	private void WaitNoteOver()
	{
		//获取到的时间除以帧数,当大于该帧数时,进入下一状态
		if((++TimeCount)*Time.deltaTime>1.0f)
		{
			Global.IsFlick = false;
			TimeCount = 0;
			// After the last correct answer NoteAnswered equals the piece length, so the replay
			// starts with the tip hidden; otherwise the next note's tip sound plays.
			if(Global.NoteAnswered>=Global.LenOfNotes[Global.WhichMusic])
			{
				Step = (int)GameLogicStep.GLS_PlaySimpleMusic;
				
				Global.IsFlick = true;
				TipsFlick.ViewDisabled();
			}
			else
			{
				//继续检测输入
				Step = (int)GameLogicStep.GLS_PlayTipsNote;
			}
		}
	}//WaitNoteOver()
	
	private void WaitNoteOver(ref int idx, float time)
	{
		//获取到的时间除以帧数,当大于该帧数时,进入下一状态
		if((++TimeCount)*Time.deltaTime>time)
		{
			TimeCount = 0;
			time = 0.0f;
			if((++idx) >= Global.LenOfNotes[Global.WhichMusic])
			{
				Step = (int)GameLogicStep.GLS_PlayCompletedMusic;
				Global.IsFlick = true;
				TipsFlick.ViewDisabled();
			}
			else
			{
				//继续检测输入
				Step = (int)GameLogicStep.GLS_PlaySimpleMusic;
			}
		}
	}//WaitNoteOver()
	
	
	private void GetUserInput()
	{
		// After more than 6 s without a press the tip note plays again; a press resets the timer.
		if((++TimeCount)*Time.deltaTime>6)
		{
			TimeCount = 0;
			PlayTipsAgain();
		}
		
		if(LORVEVIK_Input.AnyKeyDown()==false)
		{
			return;
		}
		
		if(Interval)
			return;
		TimeCount = 0;
		for(int i=1;i<8; i++)
		{
			// KeyCode.Alpha1 to Alpha7 equal the characters '1' to '7', so i is the number of the
			// key pressed.
			if(LORVEVIK_Input.GetKeyDown((KeyCode)('0'+i)))
			{
				
				//修改全局参数WhichKey,使当前被点击的琴键信息成为参数
				Global.WhichKeyDown = i;
				
				//修改全局参数WhichFliock,改变Flick的默认显示,并隐藏Flick
				Global.IsFlick = true;
				TipsFlick.ViewDisabled();
				
				//在被选中的琴键的位置实例化一个闪烁音符的预置物,并将目标对象设置为当前物体
				InstKeydown(i);
				
				//判断用户的输入是否正确
				JudgeInput(i);
				
				//将云彩上的数字移动到对应的琴键上显示
				MoveNumOnKey(i);

				//播放当前被选中的琴键对应的音乐
				LORVEVIK_Sound.LORVEVIK_PlaySound(NotesName[i-1],false);
				break;
			}
		}
	}//GetUserInput()
	
	public void MoveNumOnKey(int key)
	{
		key--;
		// Lowers the number sprite on the key by 4 units; KeyDown.ResetNumPos raises it back by
		// the same amount.
		NumOnKey[key].transform.position -= new Vector3(0f,4f,0f);
	}
	
	//判断用户的输入,正确时创建数字的预置物
	public void JudgeInput(int answer)
	{
		//获取当前题目的答案key
		int index = Global.Notes[Global.WhichMusic,Global.NoteAnswered];
		
		//判断用户输入的key和当前题目的key是否相同
		if(answer == index)
		{
			//状态标志,等待
			Step = (int)GameLogicStep.GLS_WaitNoteOver;
			
			//实例化一个Number对象
			InstNumber();
			
			//全局参数,记录当前回答正确的个数
			Global.NoteAnswered++;
		}
		else
		{
			// A wrong key lets the tip blink again and blocks input for 0.3 s; NoteAnswered is
			// unchanged, so the same note is asked again.
			Global.IsFlick = false;
			Interval = true;
			Invoke("WaitForInput", 0.3f);
		}
	}//JudgeInput()
	
	private void WaitForInput()
	{
		Interval = false;
	}
	
	
	private void IsAllAnswered()
	{
		// Update ignores OverGameScene, so this runs once; isGameOver stops Escape from opening
		// the pause panel.
		Step = (int)GameLogicStep.GLS_OverGameScene;
		com_public.InitStanceScore(2,2,0);
		OnBack.isGameOver = true;
	}
	
	//实例化一个KeyDown预置物
	public void InstKeydown(int key)
	{
		//实例化一个游戏对象并赋予一个变量
		exSpriteAnimation exSp_A_KeyDown = Instantiate(KeyDown) as exSpriteAnimation;
		
		Transform KeyDownTransform = exSp_A_KeyDown.GetComponent<Transform>();
		// The pressed-key effect sits at the key's x from KeyPos, and WhichKeyDown tells its
		// KeyDown component which key to reset.
		KeyDownTransform.position = new Vector3(Global.KeyPos[key-1],-268.5044f,10f);
		KeyDown keyDown = exSp_A_KeyDown.GetComponent<KeyDown>();
		keyDown.WhichKeyDown = key;
	}//InstKeydown()
	
	private void InstCloud()
	{
		// Runs over length+1 slots and skips slot 9, which gives one cloud per note: nine in the
		// first row and ten in each later row. i is the column and j the row, and each row sits
		// 130.4796 units lower; e.g. slot 10 gives i 0 and j 1 and becomes list entry 9, the cloud
		// of the tenth note.
		int index = Global.LenOfNotes[Global.WhichMusic]+1;
		GameObject cloudParent = new GameObject("Cloud");
		cloudParent.transform.position = new Vector3(0f,0f,0f);
		for(int k=0; k<index; k++)
		{
			if(k!=9)
			{
				//实例化一个游戏对象并赋予一个变量
				int i = k%10;
				int j = k/10;
				exSpriteAnimation exSp_A_Cloud = Instantiate(Cloud) as exSpriteAnimation;
				exSp_A_Cloud.transform.parent = cloudParent.transform;
				exSp_A_Cloud.transform.position = new Vector3(Global.CloudPos[i,0],Global.CloudPos[i,1]-j*130.4796f,50f);
				com_fadeto.InitFadetoColor(exSp_A_Cloud.gameObject,1.0f,1.0f, 0.0f);
				Director.DirSingle.AddCloudList(exSp_A_Cloud.gameObject);
			}
		}
		
		//通过修改x值修改云彩的大小
		cloudParent.transform.localScale = new Vector3(0.8f,1f,1f);
	}//InstCloud()
	
	private void InstNumber()
	{
		//实例化一个游戏对象并赋予一个变量
		exSpriteAnimation exSp_A_Number = Instantiate(Number) as exSpriteAnimation;
		exSp_A_Number.transform.parent = NumberParent.transform;
		com_fadeto.InitFadetoColor(exSp_A_Number.gameObject,1.0f,1.0f, 0.0f);
		Director.DirSingle.AddNumList(exSp_A_Number.gameObject);
	}//InstNumber()
	
	public static KeyUpdate KeySingle { get; private set; }
	
}//class
