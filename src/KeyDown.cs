using UnityEngine;

public class KeyDown : MonoBehaviour 
{
	public int WhichKeyDown = 0;
	GlobalData Global = GlobalData.GetSingleton();
	
	// Use this for initialization
	void Start () 
	{
	}//Start()
	
	// Update is called once per frame
	void Update () 
	{
	}//Update()
	
	/// <summary>
	/// The tip is skipped once every note is answered, since TipsFlick.Position would read a 0 pad.
	/// </summary>
	private void NextFlickPos()
	{
		//判断当前回答出的音符个数
		if(Global.NoteAnswered<Global.LenOfNotes[Global.WhichMusic])
		{
			TipsFlick.Position();
		}
		ResetNumPos(WhichKeyDown-1);
	}//NextFlickPos()
	
	private void ResetNumPos(int key)
	{
		// Undoes the 4 unit drop made by KeyUpdate.MoveNumOnKey.
		KeyUpdate.KeySingle.NumOnKey[key].transform.position += new Vector3(0f,4f,0f);
	}//ResetNumPos()
	
}//class
