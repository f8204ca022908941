/*
 * Plays one-shot sounds loaded by name from Resources/sound, each on its own temporary GameObject
 * that is destroyed after the clip's length. Returns that length, or 0 when no clip loads.
 */
using UnityEngine;

public class com_sound {

	/**
	 * 负责处理一次性播放声音
	 * */
	public com_sound(){}

	private static com_sound single=null;
	public static com_sound getSingleton()
	{
		if(single == null)
		{
			single = new com_sound();
		}
		return single;
	}
	/**
	 * file file 全路径　不含后缀名
	 * des 是否加入dontDestroyOnload箱
	 * 
	 * */
	private float PlaySound(string file, bool des)
	{

		AudioClip aclip = getSoundClip(file);
		if(aclip != null)
		{
			GameObject tempAudioGameObject = new GameObject("common_sound");
			tempAudioGameObject.transform.position = new Vector3(0, 0, 0);
			AudioSource audioSource = tempAudioGameObject.AddComponent<AudioSource>();
			audioSource.PlayOneShot(aclip);
			if(des)
				Object.DontDestroyOnLoad(tempAudioGameObject);
			Object.Destroy(tempAudioGameObject , aclip.length);
			return aclip.length;
		}
		return 0;
	}

	private AudioClip getSoundClip(string str)
	{

		string sound = "sound/"+str;
		AudioClip aclip = Resources.Load(sound, typeof(AudioClip)) as AudioClip;
		return aclip;
	}
	
	public static float common_PlaySound(string sound_file_name, bool des = false)
	{
		com_sound com = getSingleton();
		return com.PlaySound(sound_file_name , des);
	}
}
