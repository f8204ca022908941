// Stand-in for the ex2D sprite kit (exAtlas, exSprite, exSpriteAnimClip, exSpriteAnimation): not
// ex2D's code, only the members that the game and the console host use. Nothing is drawn: a sprite
// is its atlas element's name and size, its colour and whether it is enabled.
using System.Collections.Generic;
using UnityEngine;

public class exAtlas : ScriptableObject
{
	public class Element
	{
		public string name;
		public int width, height;
	}

	public List<Element> elements = new List<Element>();

	/// <summary>The element's index, or -1 where the atlas has no element of that name.</summary>
	public int GetIndexByName(string name) { return elements.FindIndex(e => e.name == name); }
}

public class exSprite : MonoBehaviour
{
	public exAtlas atlas;
	public int index = -1;
	public Color color = Color.white;

	exAtlas.Element Element { get { return atlas != null && index >= 0 && index < atlas.elements.Count ? atlas.elements[index] : null; } }

	public float width { get { return Element?.width ?? 0; } }
	public float height { get { return Element?.height ?? 0; } }
	public string spriteName { get { return Element?.name ?? ""; } }

	public void SetSprite(exAtlas atlas, int index) { SetSprite(atlas, index, false); }

	public void SetSprite(exAtlas atlas, int index, bool useAtlasSize)
	{
		this.atlas = atlas;
		this.index = index;
	}
}

public class exSpriteAnimClip : ScriptableObject
{
	public enum StopAction { DoNothing, Destroy }

	public class FrameInfo
	{
		public exAtlas atlas;
		public int index;
		public float length;
	}

	public class EventInfo
	{
		public float time;
		public string methodName;
	}

	public StopAction stopAction = StopAction.DoNothing;
	public WrapMode wrapMode = WrapMode.Once;
	public float speed = 1;
	public float length;
	public List<FrameInfo> frameInfos = new List<FrameInfo>();
	public List<EventInfo> eventInfos = new List<EventInfo>();
}

/// <summary>
/// Plays a clip by scaled time x speed: shows each frame's sprite, sends each event by SendMessage
/// when its time passes, and at the end loops or applies the clip's stop action.
/// </summary>
public class exSpriteAnimation : MonoBehaviour
{
	public exSpriteAnimClip defaultAnimation;
	public bool playAutomatically;
	public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();

	exSpriteAnimClip playing;
	float time;

	void Awake()
	{
		if (playAutomatically) PlayDefault();
	}

	public void AddAnimation(exSpriteAnimClip clip) { animations.Add(clip); }

	public void PlayDefault()
	{
		playing = defaultAnimation;
		time = 0;
		ShowFrame();
	}

	public void Stop() { playing = null; }

	void Update()
	{
		if (playing == null) return;
		exSpriteAnimClip clip = playing;
		float length = clip.length;
		if (length <= 0) clip.frameInfos.ForEach(f => length += f.length);
		float from = time;
		time += Time.deltaTime * clip.speed;
		bool ended = time >= length;
		foreach (exSpriteAnimClip.EventInfo e in clip.eventInfos.ToArray())
			if (e.time >= from && (e.time < time || (ended && e.time <= length))) SendMessage(e.methodName);
		if (!ended) { ShowFrame(); return; }
		if (clip.wrapMode == WrapMode.Loop) { time %= length; ShowFrame(); return; }
		playing = null;
		if (clip.stopAction == exSpriteAnimClip.StopAction.Destroy) Destroy(gameObject);
	}

	void ShowFrame()
	{
		exSprite sprite = GetComponent<exSprite>();
		float end = 0;
		if (playing == null || sprite == null) return;
		foreach (exSpriteAnimClip.FrameInfo f in playing.frameInfos)
		{
			end += f.length;
			if (time < end) { sprite.SetSprite(f.atlas, f.index); return; }
		}
	}
}
