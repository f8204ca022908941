// Stand-in for the Unity engine (Resources): not Unity's code. Assets come from the Resources folder
// beside the program: sound/X.wav as an AudioClip, any other type from <path>.json, fields by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path, Type type)
		{
			if (loaded.TryGetValue((path, type), out Object asset) && asset) return asset;
			string file = Path.Combine(Root, path + (type == typeof(AudioClip) ? ".wav" : ".json"));
			if (!File.Exists(file)) return null;
			if (type == typeof(AudioClip))
				asset = AudioClip.FromWav(File.ReadAllBytes(file));
			else
				asset = (Object)JsonSerializer.Deserialize(File.ReadAllText(file), type, new JsonSerializerOptions { IncludeFields = true });
			asset.name = Path.GetFileName(path);
			loaded[(path, type)] = asset;
			return asset;
		}
	}
}
