/*
 * Plays clips loaded from Resources under sound/, each on a new GameObject with an AudioSource
 * that is destroyed once the clip length has passed. The singleton keeps only the latest of these
 * objects. Stop, Pause, Play, SetVolume, IsPlaying and Destroy therefore act on the most recent
 * sound alone.
 */
using System;
using UnityEngine;

public class LORVEVIK_Sound
{
	private GameObject Sound_GameObject;
	private AudioSource Sound_play;
	
	private static LORVEVIK_Sound single=null;
	
	public static LORVEVIK_Sound GetSingleton()
	{
		if(single == null)
		{
			single = new LORVEVIK_Sound();
		}
		return single;
	}
	
	private float PlaySound (string file,bool des)
	{
		AudioClip clip = GetSoundClip(file);
		if(clip!=null)
		{
			Sound_GameObject = new GameObject("LORVEVIK_Sound");
			Sound_GameObject.transform.position = new Vector3(0,0,0);
			Sound_play = Sound_GameObject.AddComponent<AudioSource>();
			Sound_play.clip = clip;
			Sound_play.Play();
			
			// With des set, the sound object survives a scene load, so a click sound can finish
			// while the next scene loads.
			if(des)
				GameObject.DontDestroyOnLoad(Sound_GameObject);
			GameObject.Destroy(Sound_GameObject,clip.length);
			return clip.length;
		}
		// A missing clip creates nothing and returns 0 as the length.
		return 0f;
	}//PlaySound()
	
	private AudioClip GetSoundClip(string str){
		string sound_file = "sound/"+str;
		AudioClip sound_clip = Resources.Load(sound_file,typeof(AudioClip)) as AudioClip;
		return sound_clip;
	}
	
	public static float LORVEVIK_PlaySound(string sound_file_name,bool des=false)
	{
		LORVEVIK_Sound sound = GetSingleton();
		return sound.PlaySound(sound_file_name,des);
	}
	
	public static Boolean IsPlaying()
	{
		LORVEVIK_Sound sound = GetSingleton();
		// A destroyed GameObject compares as false in Unity, so once a clip has finished and its
		// object is gone this returns false.
		if(!sound.Sound_GameObject)
			return false;
		else if(sound.Sound_play.isPlaying)
			return true;
		return false;
	}
	
	public static void Stop()
	{
		LORVEVIK_Sound sound = GetSingleton();
		if(sound.Sound_play && sound.Sound_play.isPlaying)
			sound.Sound_play.Stop();
	}//Stop()
	
	public static void Pause()
	{
		LORVEVIK_Sound sound = GetSingleton();
		if(sound.Sound_play && sound.Sound_play.isPlaying)
			sound.Sound_play.Pause();
	}//Pause()
	
	public static void Play()
	{
		LORVEVIK_Sound sound = GetSingleton();
		if(sound.Sound_play && !sound.Sound_play.isPlaying)
			sound.Sound_play.Play();
	}//Play()
	
	public static void Destroy()
	{
		LORVEVIK_Sound sound = GetSingleton();
		if(sound.Sound_GameObject)
			GameObject.Destroy(sound.Sound_GameObject);
	}
	
	public static void SetVolume(float v)
	{
		LORVEVIK_Sound sound = GetSingleton();
		if(sound.Sound_play)
		{
			sound.Sound_play.volume = v;
		}
	}
}//class
