// The two scenes, built as Unity would load them: GameMenu (level 0) and GameRun (level 1). The
// sprites come from the placeholder atlas Resources/GameAtlas.json.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Every read goes through Resources.Load again, so each Sprite, Prefab and Clip frame fetches
	/// the atlas twice: once for SetSprite and once for the index lookup.
	/// </summary>
	static exAtlas Atlas { get { return (exAtlas)Resources.Load("GameAtlas", typeof(exAtlas)); } }

	static GameObject Sprite(string name, string image, Vector3 position, Transform parent = null)
	{
		GameObject o = new GameObject(name);
		o.AddComponent<exSprite>().SetSprite(Atlas, Atlas.GetIndexByName(image));
		// The parent is set before the position, so position stays the world point given rather
		// than an offset from the parent.
		if (parent != null) o.transform.parent = parent;
		o.transform.position = position;
		return o;
	}

	static T Add<T>(string name, Action<T> setup = null) where T : Component
	{
		T component = new GameObject(name).AddComponent<T>();
		// The setup runs right after the component is added and before any Frame, so the fields it
		// sets are in place when Start runs.
		setup?.Invoke(component);
		return component;
	}

	/// <summary>
	/// At z -100 the camera is behind every sprite here, from the splash at -10 to the background
	/// at 100, so clicks cast along +z can reach them.
	/// </summary>
	static void Camera() { Add<Camera>("Main Camera").transform.position = new Vector3(0, 0, -100); }

	// A button with its sprite and box collider; its fields are set before it starts.
	static void MakeButton(int which, string image, Vector3 position)
	{
		// The click command finds buttons by this name; for example, which 3 gives Button3 with
		// image Button_3 and pressed image Button_3_down.
		GameObject o = Sprite("Button" + which, image, position);
		o.AddComponent<BoxCollider>();
		Button button = o.AddComponent<Button>();
		button.WhichButton = which;
		button.ImageClick = image + "_down";
		button.StartObject = new GameObject[0];
	}

	public static void BuildMenu()
	{
		Camera();
		Add<Director>("Director", d => d.GameScene = new GameObject[0]);
		GameObject splash = Add<OnStart>("Splash").gameObject;
		Sprite("SplashSprite", "Splash", new Vector3(0, 0, -10), splash.transform);
		GameObject title = Add<AppLanguage>("Title").gameObject;
		Sprite("en", "Title_en", new Vector3(0, 250, 0), title.transform);
		Sprite("es", "Title_es", new Vector3(0, 250, 0), title.transform);
		Add<Quit>("Quit");
		Add<RegisterCheck>("RegisterCheck");
		// Baby2Push sits on the cache object, so its Awake registers it under push-push as that
		// object is built.
		Add<Baby2Cache>("MoreGameCache").gameObject.AddComponent<Baby2Push>();
		GameObject more = new GameObject("MoreGames");
		more.transform.position = new Vector3(400, 250, 0);
		MoreGameBeatFrame beat = more.AddComponent<MoreGameBeatFrame>();
		// The renderer starts with no sprite, so Look skips MoreGames until a sprite is set.
		beat.moreGameSpriteRender = more.AddComponent<SpriteRenderer>();
		MoveUpAndDown bob = more.AddComponent<MoveUpAndDown>();
		bob.speed = 20;
		bob.maxtTopDistance = 10;
		bob.maxBottomDistance = -10;
		// Buttons 1 to 7 run from x -390 to 390, 130 apart.
		for (int i = 1; i <= 7; i++) MakeButton(i, "Button_" + i, new Vector3(-390 + (i - 1) * 130, -100, 0));
	}

	public static void BuildRun()
	{
		// KeyPos from the global data sets the x of each key and of the number on it.
		GlobalData global = GlobalData.GetSingleton();
		Camera();
		Add<Director>("Director", d => d.GameScene = new GameObject[0]);
		Add<InitGame>("InitGame");
		GameObject background = Sprite("Background", "Background", new Vector3(0, 0, 100));

		GameObject number = Prefab("Number", "NumbersOnCloud_0");
		number.AddComponent<exSpriteAnimation>();
		number.AddComponent<Animation>().length = 0.5f;
		number.AddComponent<NumbersFly>();
		GameObject cloud = Prefab("Cloud", "Cloud_0");
		// Two frames of 0.1 s give a looping clip 0.2 s long.
		exSpriteAnimClip cloudClip = Clip(WrapMode.Loop, exSpriteAnimClip.StopAction.DoNothing, "Cloud_0", "Cloud_1");
		cloud.AddComponent<exSpriteAnimation>().defaultAnimation = cloudClip;
		GameObject keyDown = Prefab("KeyDown", "KeyDown_0");
		exSpriteAnimClip keyClip = Clip(WrapMode.Once, exSpriteAnimClip.StopAction.Destroy, "KeyDown_0", "KeyDown_1");
		// The event is placed at the clip's end, 0.2 s for these two frames, and names
		// NextFlickPos as the method to call.
		keyClip.eventInfos.Add(new exSpriteAnimClip.EventInfo { time = keyClip.length, methodName = "NextFlickPos" });
		exSpriteAnimation keyAnim = keyDown.AddComponent<exSpriteAnimation>();
		keyAnim.defaultAnimation = keyClip;
		keyAnim.playAutomatically = true;
		keyDown.AddComponent<KeyDown>();

		exSprite[] numOnKey = new exSprite[7];
		// Key numbers are 1-based in names but 0-based in images and KeyPos; for example, i 0
		// gives NumOnKey1 with NumbersOnCloud_0 at KeyPos[0].
		for (int i = 0; i < 7; i++)
			numOnKey[i] = Sprite("NumOnKey" + (i + 1), "NumbersOnCloud_" + i, new Vector3(global.KeyPos[i], -340, -1)).GetComponent<exSprite>();
		Add<KeyUpdate>("KeyUpdate", k =>
		{
			k.Number = number.GetComponent<exSpriteAnimation>();
			k.Cloud = cloud.GetComponent<exSpriteAnimation>();
			k.KeyDown = keyAnim;
			k.NumOnKey = numOnKey;
		});
		GameObject keys = new GameObject("Keys");
		for (int i = 1; i <= 7; i++)
			Sprite("Key" + i, "Key", new Vector3(global.KeyPos[i - 1], -268.5044f, 0), keys.transform).AddComponent<Key>().WhichKey = i;
		Sprite("Tips", "Tips", new Vector3(0, -263.3895f, -2)).AddComponent<TipsFlick>();
		Add<FFadeIncc>("FFadeIncc", f => f.LevelObject = new GameObject[] { background, keys });
		Add<OnBack>("OnBack");
		MakeButton(0, "Back", new Vector3(-440, 320, 0));
	}

	// Prefabs are inactive objects: they run nothing, and their clones come out active.
	static GameObject Prefab(string name, string image)
	{
		GameObject o = new GameObject(name);
		o.SetActive(false);
		o.AddComponent<exSprite>().SetSprite(Atlas, Atlas.GetIndexByName(image));
		o.transform.position = new Vector3(0, 0, 0);
		return o;
	}

	static exSpriteAnimClip Clip(WrapMode wrap, exSpriteAnimClip.StopAction stop, params string[] frames)
	{
		exSpriteAnimClip clip = ScriptableObject.CreateInstance<exSpriteAnimClip>();
		clip.wrapMode = wrap;
		clip.stopAction = stop;
		foreach (string frame in frames)
			clip.frameInfos.Add(new exSpriteAnimClip.FrameInfo { atlas = Atlas, index = Atlas.GetIndexByName(frame), length = 0.1f });
		clip.length = 0.1f * frames.Length;
		return clip;
	}
}
