/*
 * Fades every exSprite under LevelObject from transparent to opaque, then signals the rest of the
 * game. Alpha rises three units per second, so the fade takes about a third of a second, and the
 * pause button stays disabled until all sprites reach 1. When the fade is done it sets IsFadeOver,
 * which KeyUpdate and TipsFlick wait for. It then enables pausing and destroys its own object.
 */
using UnityEngine;
using System.Collections.Generic;

public class FFadeIncc : MonoBehaviour
{
	public GameObject[] LevelObject;
	List<exSprite> LevelExsprite = new List<exSprite>();
	
	void Start()
	{
		EnableToList(LevelExsprite, LevelObject);
		FadeToColor(LevelExsprite, 0.0f);
	}//Start()

	void Update()
	{
		FadeInHandle(LevelExsprite);
	}//Update()

	private void EnableToList(List<exSprite> fadeoutList, GameObject[] startObject)
	{
		fadeoutList.Clear();
		for(int i=0,n=startObject.Length; i<n; i++)
		{
			exSprite[] temp = startObject[i].GetComponentsInChildren<exSprite>();
			foreach(exSprite esp in temp)
			{
				fadeoutList.Add(esp);
			}
		}
	}//EnableToList()
	
	private void FadeToColor(List<exSprite> list, float a)
	{
		foreach(exSprite esp in list)
		{
			Color color = esp.color;
			color.a = a;
			esp.color = color;
		}
	}
	
	private void FadeInHandle(List<exSprite> fadeoutList)
	{
		bool finished = false;
		foreach(exSprite esp in fadeoutList)
		{
			Color color = esp.color;
			if(color.a >= 1.0f)
			{
				continue;
			}
			else
			{
				color.a += Time.deltaTime*3;
				if(color.a >= 1.0f)
				{
					color.a = 1.0f;
				}
				esp.color = color;
				finished = true;
			}
		}
		
		InitGame.SetPauseInvalid();
		if(finished == false)
		{
			GlobalData.GetSingleton().IsFadeOver = true;
			InitGame.SetPauseUsed();
			Destroy(this.gameObject);
		}
	}//FadeInHandle()
	
}//class
