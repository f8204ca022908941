/*
 * Sets up the pause system for the play scene and routes pause panel events back into sound
 * handling. Start publishes Singleton before InitPauseButton runs, because that method registers
 * this object's methods by name. Pausing during the final music fades its volume over 0.2 s of
 * real time and then pauses it. At any other step, pause, resume, return and restart drop the
 * current sound instead.
 */
using System;
using UnityEngine;

public class InitGame : MonoBehaviour
{
	void Start()
	{
		Singleton = this;
		
		Global = GlobalData.GetSingleton();
		
		LORVEVIK_Input.InitLORVEVIK_Input();
		
		InitPauseButton();
		
		// Pausing stays off until the fade-in finishes and FFadeIncc enables it.
		SetPauseInvalid();
	}
	
	void Update()
	{
		if(isPausing)
		{
			if(Time.realtimeSinceStartup - timeTick < 0.2f)
			{
				// Volume falls linearly to zero; e.g. 0.1 s after the pause it is 1 - 0.1*5 = 0.5.
				LORVEVIK_Sound.SetVolume(1.0f-(Time.realtimeSinceStartup-timeTick)*5);
			}
			else
			{
				timeTick = 0.0f;
				isPausing = false;
				LORVEVIK_Sound.Pause();
			}
		}
	}
	
	public static InitGame Singleton { get; private set; }
	
	private GlobalData Global;
	
	private Boolean isPausing = false;
	private float timeTick = 0.0f;
	
	public static void InitPauseButton()
	{
		LORVEVIK_TouchUpdate.InitStance();
		com_public.setGameResolution(1024,768);
		com_public.setPauseFunc(InitGame.Singleton.gameObject, "OnPauseGame");
		com_public.setResumeFunc(InitGame.Singleton.gameObject, "OnResumeGame");
		com_public.InitStancePause();
		com_public.setTitleFunc(InitGame.Singleton.gameObject, "OnReturn");
		com_public.setRestartFunc(InitGame.Singleton.gameObject, "OnRestartGame");
	}
	
	public static void SetPauseInvalid()
	{
		LORVEVIK_TouchUpdate.setGameState(LORVEVIK_GameState.GameNothing);
	}
	
	public static void SetPauseUsed()
	{
		LORVEVIK_TouchUpdate.setGameState(LORVEVIK_GameState.GameRunning);
	}
	
	private void OnReturn()
	{
		LORVEVIK_Sound.Destroy();
	}
	
	private void OnPauseGame()
	{
		if(KeyUpdate.KeySingle.Step == (int)KeyUpdate.GameLogicStep.GLS_WaitOverMusic)
		{
			isPausing = true;
			timeTick = Time.realtimeSinceStartup;
		}
		else
		{
			LORVEVIK_Sound.Destroy();
		}
	}
	
	private void OnResumeGame()
	{
		if(KeyUpdate.KeySingle.Step == (int)KeyUpdate.GameLogicStep.GLS_WaitOverMusic)
		{
			isPausing = false;
			LORVEVIK_Sound.SetVolume(1.0f);
			LORVEVIK_Sound.Play();
		}
		else
		{
			LORVEVIK_Sound.Destroy();
		}
	}
	
	private void OnRestartGame()
	{
		Director.DirSingle.ClearCloudList();
		Director.DirSingle.ClearNumList();
		// Clears both animation lists and the per-round data so the next round starts with no
		// stale entries.
		Global.InitGameData();
		LORVEVIK_Sound.Destroy();
		com_public.DisablePauseView();
	}
}//class
