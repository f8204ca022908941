/*
 * Escape opens the pause panel, or closes it when the game is already paused, until KeyUpdate sets
 * isGameOver at the end of a round; Start clears the flag for each scene.
 */
using UnityEngine;

public class OnBack : MonoBehaviour
{
	public static bool isGameOver;
	void Start () {
		isGameOver = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && !isGameOver)
		{
			if(com_public.IsPause())
			{
				// 与暂停面板的继续按钮相同
				Destroy(com_public.getBlackPrefab());
				com_public.setGameResume();
				LORVEVIK_TouchUpdate.setGameState(LORVEVIK_GameState.GameRunning);
				com_public.InitStancePause();
				com_public.DisablePauseView();
			}
			else
			{
				com_public.InitPauseView();
			}
		}
	}
}
