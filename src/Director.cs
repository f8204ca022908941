/*
 * Scene-wide coordinator reached through the static DirSingle, which is set in Start. It swaps
 * level scene prefabs and keeps two lists that KeyUpdate fills: the cloud animations and the
 * number animations for answered notes. It plays and stops both lists together during the final
 * playback. On Android it also forces a 1024x768 full-screen resolution.
 */
using UnityEngine;
using System.Collections.Generic;

public class Director : MonoBehaviour 
{
	public static Director DirSingle = null;
	public GameObject[] GameScene;
	GameObject PreGameScene;
	List<GameObject> CloudShowList = new List<GameObject>();
	List<GameObject> NumShowList = new List<GameObject>();

	void Awake()
	{
		if(Application.platform==RuntimePlatform.Android)
		{
			Screen.SetResolution(1024,768,true);
		}
	}
	
	static GlobalData Global = null;
	
	// Use this for initialization
	void Start()
	{
		// Other scripts use DirSingle after this Start has run; before that it is null.
		DirSingle = this;
		Global = GlobalData.GetSingleton();
		LORVEVIK_TouchUpdate.InitStance();
	}//Start()
	
	// Update is called once per frame
	void Update()
	{

	}//Update()

	
	//加载游戏场景
	public void LoadGameScene(int i)
	{
		//销毁前一个关卡的场景
		if(PreGameScene)
		{
			GameObject.Destroy(PreGameScene);
		}
		
		//加载当前关卡的场景
		PreGameScene = Instantiate(GameScene[i]) as GameObject;
	}//LoadGameScene()
	
	
	//在游戏中用于接受动画实例的方法
	public void AddCloudList(GameObject g)
	{
		CloudShowList.Add(g);
	}
	
	//默认动画结束后计算过关完成时清空动画列表
	public void ClearCloudList()
	{
		CloudShowList.Clear();
	}
	
	//默认动画结束后计算过关完成时获取最近的一个动画的位置
	public Vector3 GetCloudPos(int i)
	{
		return CloudShowList[i].transform.position;
	}
	
	public void PlayDefaultAnim()
	{
		// Each cloud index also plays the number at the same index in a loop, so NumShowList must
		// hold at least as many entries as CloudShowList.
		for(int i=0; i<CloudShowList.Count; i++)
		{
			exSpriteAnimation exSp_anim = CloudShowList[i].GetComponent<exSpriteAnimation>();
			exSp_anim.PlayDefault();
			PlayDefaultAnim(i,WrapMode.Loop);
		}
	}//PlayDefaultAnim()
	
	//停止正在运行的动画
	public void StopCloudAnimation()
	{
		foreach(GameObject item in CloudShowList)
		{
			exSpriteAnimation exAnim = item.gameObject.GetComponent<exSpriteAnimation>();
			exAnim.Stop();
		}
	}
	
	
	
	public void AddNumList(GameObject g)
	{
		NumShowList.Add(g);
	}//AddNumList()
	
	public void ClearNumList()
	{
		NumShowList.Clear();
	}//ClearNumList()
	
	public void PlayDefaultAnim(int idx, WrapMode mode)
	{
		NumShowList[idx].animation.wrapMode = mode;
		NumShowList[idx].animation.Play();
	}//PlayDefaultAnim()
	
	public void StopNumAnimation()
	{
		foreach(GameObject item in NumShowList)
		{
			item.animation.Stop();
		}
	}//StopNumAnimation()
	
}//class
