using UnityEngine;

public class OnBack : MonoBehaviour
{
	/// <summary>
	/// Static so KeyUpdate can set it; Start clears it in each scene.
	/// </summary>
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
				
			}
			else
			{
				
			}
		}
	}
}
