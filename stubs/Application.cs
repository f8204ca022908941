// Stand-in for the Unity engine (Application, Screen, Time, Debug, GUI): not Unity's code. The
// settings come from the environment: UNITY_PLATFORM, LANG and UNITY_PERSISTENT_DATA_PATH.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.WindowsPlayer; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("es") ? SystemLanguage.Spanish : SystemLanguage.English; }
		}

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".music-game") : path;
			}
		}

		public static int loadedLevel { get { return Engine.LoadedLevel; } }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void Quit() { Engine.Quit(); }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		/// <summary>
		/// The fullscreen argument is ignored here; in Unity it also sets full-screen mode.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		/// <summary>
		/// Real time advances only by the seconds each frame is given, not by the wall clock as in
		/// Unity, so it stands still between frames.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float seconds)
		{
			frameCount++;
			deltaTime = seconds * timeScale;
			time += deltaTime;
			realtimeSinceStartup += seconds;
		}

		internal static void Reset() { timeScale = 1; deltaTime = time = realtimeSinceStartup = 0; frameCount = 0; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Out.WriteLine(message); }
		public static void LogWarning(object message) { Engine.Out.WriteLine("warning " + message); }
		public static void LogError(object message) { Engine.Out.WriteLine("error " + message); }
	}

	public static class GUI
	{
		static readonly Dictionary<(float, float), string> shown = new Dictionary<(float, float), string>();

		/// <summary>Prints "label TEXT" when the text at that place changes.</summary>
		public static void Label(Rect position, string text)
		{
			if (shown.TryGetValue((position.x, position.y), out string old) && old == text) return;
			shown[(position.x, position.y)] = text;
			Engine.Out.WriteLine("label " + text);
		}

		internal static void Clear() { shown.Clear(); }
	}
}
