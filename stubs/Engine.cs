// Stand-in for the Unity engine's player loop: not Unity's code. It keeps the scene's objects and
// runs one frame at a time as Unity does: pending Starts, Updates, due invokes, coroutines, OnGUI,
// destroys, a requested level load, then this frame's input is cleared. The console host and the
// tests drive it through the public members below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending
		{
			public readonly MonoBehaviour target; public readonly string method; public readonly float due;
			public Pending(MonoBehaviour target, string method, float due) { this.target = target; this.method = method; this.due = due; }
		}

		internal class Routine
		{
			readonly MonoBehaviour owner; readonly IEnumerator body; int frame;
			public Routine(MonoBehaviour owner, IEnumerator body) { this.owner = owner; this.body = body; }

			// Runs to the next yield; false once the routine has ended.
			public bool Step()
			{
				frame = Time.frameCount;
				try { return body.MoveNext(); }
				catch (Exception e) { Debug.LogError(e); return false; }
			}

			// A yield of 0 resumes next frame; a yield of a download resumes once it is done.
			public bool Resume()
			{
				if (!owner) return false;
				if (frame == Time.frameCount || !owner.gameObject.activeInHierarchy) return true;
				if (body.Current is WWW www) www.Wait();
				return Step();
			}
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int levelToLoad = -1;

		/// <summary>Where the game's console lines go: sounds, labels, Java calls and logs.</summary>
		public static TextWriter Out = Console.Out;
		public static bool QuitRequested { get; private set; }
		public static int LoadedLevel { get; private set; }

		/// <summary>Registers a scene builder; the first registered is level 0.</summary>
		public static void AddLevel(string name, Action build) { levels.Add((name, build)); }

		/// <summary>Builds level 0 at once, as the player does at start-up.</summary>
		public static void Start() { BuildLevel(0); }

		/// <summary>Destroys every object and forgets the frame counters and levels.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			invokes.Clear(); routines.Clear(); destroys.Clear(); levels.Clear();
			levelToLoad = -1; QuitRequested = false;
			Time.Reset(); Input.Clear(); GUI.Clear();
		}

		/// <summary>The active object of that name, or null.</summary>
		public static GameObject Find(string name) { return objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		public static IEnumerable<GameObject> ActiveObjects { get { return objects.Where(o => o.activeInHierarchy).ToArray(); } }

		public static void Frame(float seconds)
		{
			Time.Advance(seconds);
			foreach (MonoBehaviour mb in Live())
				if (!mb.started) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Live())
				if (mb.started && Runs(mb)) Call(mb, "Update");
			foreach (Pending p in invokes.ToArray())
			{
				if (!p.target) { invokes.Remove(p); continue; }
				if (p.due > Time.time || !p.target.gameObject.activeInHierarchy) continue;
				invokes.Remove(p);
				Call(p.target, p.method);
			}
			foreach (Routine r in routines.ToArray())
				if (!r.Resume()) routines.Remove(r);
			foreach (MonoBehaviour mb in Live())
				if (mb.started && Runs(mb)) Call(mb, "OnGUI");
			RunDestroys();
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				levelToLoad = -1;
				foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToArray()) DestroyNow(go);
				BuildLevel(level);
				// What the new scene destroys while it wakes is gone before its first Start.
				RunDestroys();
			}
			Input.Clear();
		}

		static void RunDestroys()
		{
			foreach (var d in destroys.ToArray())
			{
				if (d.due > Time.time) continue;
				destroys.Remove(d);
				if (d.obj) DestroyNow(d.obj);
			}
		}

		static IEnumerable<MonoBehaviour> Live() { return behaviours.Where(Runs).ToArray(); }

		static bool Runs(MonoBehaviour mb) { return mb && mb.enabled && mb.awake && mb.gameObject.activeInHierarchy; }

		static void BuildLevel(int level)
		{
			LoadedLevel = level;
			levels[level].build();
		}

		internal static void LoadLevel(string name) { levelToLoad = levels.FindIndex(l => l.name == name); }
		internal static void LoadLevel(int index) { levelToLoad = index; }
		internal static void Quit() { QuitRequested = true; }

		internal static void Destroy(Object obj, float delay)
		{
			if (obj) destroys.Add((obj, Time.time + delay));
		}

		static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				go.transform.parent = null;
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			if (obj is Component comp && !comp.destroyed)
			{
				if (comp is Transform) return;
				if (comp is MonoBehaviour mb && mb.awake) Call(mb, "OnDestroy");
				comp.destroyed = true;
				comp.owner.components.Remove(comp);
				if (comp is MonoBehaviour b) behaviours.Remove(b);
				return;
			}
			obj.destroyed = true;
		}

		internal static void Wake(Component c)
		{
			if (c is MonoBehaviour mb && !mb.awake)
			{
				mb.awake = true;
				Call(mb, "Awake");
			}
		}

		internal static void WakeTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Wake(c);
			foreach (Transform child in go.transform)
				if (child.gameObject.active) WakeTree(child.gameObject);
		}

		/// <summary>Calls a parameterless method of that name, private or inherited; false where none is.</summary>
		internal static bool Call(object target, string name)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, name)] = m;
			}
			if (m == null) return false;
			try
			{
				object result = m.Invoke(target, null);
				if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
			return true;
		}

		/// <summary>
		/// Clones the whole hierarchy with every component's public and serialized fields, as Unity
		/// serialises them; references inside the hierarchy point at the clone's own objects.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.active = true;
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			WakeTree(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.active = false;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
			{
				Component clone = copy.AddComponent(c.GetType());
				if (c is Behaviour b) ((Behaviour)clone).enabled = b.enabled;
				map[c] = clone;
			}
			foreach (Transform child in source.transform)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localScale = child.localScale;
				childCopy.active = child.gameObject.active;
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
