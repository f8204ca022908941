/*
 * Blinking marker above the key of the next note to answer. Its fields are static so KeyUpdate,
 * Key and KeyDown can hide or move it, which requires this Start to have run first.
 */
using UnityEngine;

public class TipsFlick : MonoBehaviour
{
	static exSprite Sprite;
	static Transform MyTransform;
	static GlobalData Global;
	
	// Use this for initialization
	void Start()
	{
		Global = GlobalData.GetSingleton();
		Sprite = this.GetComponent<exSprite>();
		MyTransform = this.GetComponent<Transform>();
		
		//初始化为第一个音符的位置
		Position();
		
	}//Start()
	
	// Update is called once per frame
	void Update()
	{
		if(com_public.IsPause())
			return;
		
		if(!Global.IsFadeOver)
		{
			Sprite.enabled = false;
			return;
		}
		
		if(Global.IsFlick)
		{
			return;
		}
		
		Flick();
	}//Update()
	
	private void Flick()
	{
		// Shows the marker for 20 frames out of every 40.
		if(Time.frameCount%40<20)
		{
			Sprite.enabled = true;
		}
		else
		{
			Sprite.enabled = false;
		}
	}//Flick()
	
	//关闭闪烁
	public static void ViewDisabled()
	{
		Sprite.enabled = false;
	}
	
	//根据索引确定闪烁的位置
	public static void Position()
	{
		int index = Global.Notes[Global.WhichMusic,Global.NoteAnswered];
		MyTransform.position = new Vector3(Global.TipsPso[index-1],-263.3895f,0f);
	}//Position()
	
}//class
