// Stand-in for the Unity engine's Java bridge (AndroidJavaClass, AndroidJavaObject): not Unity's
// code. There is no Java here: each call prints "java Class.member(args)" with the arguments as the
// code built them, and a call with a result gives a new object standing for it, or the type's
// default value.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string label;

		AndroidJavaObject(string label, bool quiet) { this.label = label; }

		public AndroidJavaObject(string className, params object[] args)
		{
			label = className;
			if (!(this is AndroidJavaClass)) Print("new " + className + "(" + Args(args) + ")");
		}

		public void Call(string methodName, params object[] args) { Print(label + "." + methodName + "(" + Args(args) + ")"); }

		public T Call<T>(string methodName, params object[] args) { return Result<T>(label + "." + methodName + "(" + Args(args) + ")"); }

		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(label + "." + methodName + "(" + Args(args) + ")"); }

		public T GetStatic<T>(string fieldName) { return Result<T>(label + "." + fieldName); }

		public void Dispose() { }

		public override string ToString() { return label; }

		static T Result<T>(string call)
		{
			Print(call);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(call, true) : default(T);
		}

		static string Args(object[] args) { return string.Join(", ", args.Select(a => Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))); }

		static void Print(string call) { Engine.Out.WriteLine("java " + call); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
