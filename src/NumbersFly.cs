/*
 * Places a number sprite on the cloud of the latest answered note and fades it in. The key pressed
 * picks the sprite frame, e.g. key 3 shows NumbersOnCloud_2. NoteAnswered 1 places it on cloud 0.
 */
using UnityEngine;

public class NumbersFly : MonoBehaviour 
{
	Vector3 StartPos;
	Vector3 EndPos;
	
	string[] NumName = new string[7] {
		"NumbersOnCloud_0", 
		"NumbersOnCloud_1", 
		"NumbersOnCloud_2", 
		"NumbersOnCloud_3", 
		"NumbersOnCloud_4", 
		"NumbersOnCloud_5", 
		"NumbersOnCloud_6"};
	
	GlobalData Global;
	float Smooth = 60.0f;
	bool IsArrived = false;
	
	// Use this for initialization
	void Start () 
	{
		// Global must be set before InitNumber reads WhichKeyDown and NoteAnswered.
		Global = GlobalData.GetSingleton();
	
		InitNumber();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	
	private void InitNumber()
	{
		//当前按下的琴键
		int i = Global.WhichKeyDown-1;
		
		//当前按下的次数
		int j = Global.NoteAnswered-1;
		
		//目标物体的位置
		EndPos = Director.DirSingle.GetCloudPos(j);
		
		//初始化在开始位置
		transform.position = EndPos;
		
		//将图片的Z轴和目标物体的Z轴分开一段距离,防止粘边
		transform.position -= new Vector3(0f,0f,50f);
		
		//修改为当前的Sprite
		exSprite sprite = this.gameObject.GetComponent<exSprite>();
		exAtlas exAt = sprite.atlas;
		sprite.SetSprite(exAt, exAt.GetIndexByName(NumName[i]), true);
		
		//实现由透明度渐入
		com_fadeto.InitFadetoColor(this.gameObject,4.0f,1.0f,0.0f);
	}//InitNumber()
}//class
