// Stand-in for the Unity engine (UnityEngine.GameObject): not Unity's code. Components wake when
// they are added to an active object, or when their object is activated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.owner = this;
			components.Add(t);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value)
		{
			// Switching an object off here only clears the flag, unlike Unity, which also calls
			// OnDisable on the enabled behaviours of the object and its active children.
			active = value;
			if (activeInHierarchy) Engine.WakeTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string typeName)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(x => x != null);
			return AddComponent(t);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
			c.OnAdded();
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		// Inactive children are left out, as in Unity.
		static void Collect<T>(Transform t, List<T> found)
		{
			found.AddRange(t.gameObject.components.Where(c => !c.destroyed).OfType<T>());
			foreach (Transform child in t)
				if (child.gameObject.active) Collect(child, found);
		}

		public void SendMessage(string methodName)
		{
			bool any = false;
			foreach (Component c in components.ToArray())
				if (!c.destroyed && Engine.Call(c, methodName)) any = true;
			if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
