// Stand-in for the Unity engine's Java bridge (headless, no Java): AndroidJavaObject/AndroidJavaClass/AndroidJavaRunnable.
// A call on a Java class goes to the public static method (or field) of the C# stand-in marked [JavaClass("that.class.Name")]
// in any loaded assembly (the Plugins assembly is loaded on first use); a call with no stand-in answers its type's default.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class JavaClassAttribute : Attribute
	{
		public readonly string Name;
		public JavaClassAttribute(string name) { Name = name; }
	}

	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		static Dictionary<string, Type> standIns;
		readonly Type standIn;

		public AndroidJavaObject(string className, params object[] args)
		{
			if (standIns == null)
			{
				standIns = new Dictionary<string, Type>();
				try { Assembly.Load("Plugins"); } catch (Exception) { }
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
					foreach (Type t in types)
						foreach (JavaClassAttribute j in t.GetCustomAttributes<JavaClassAttribute>(false)) standIns[j.Name] = t;
				}
			}
			standIns.TryGetValue(className, out standIn);
		}

		object Invoke(string method, object[] args)
		{
			MethodInfo m = standIn?.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			return m?.Invoke(null, args);
		}

		static T As<T>(object o) { return o is T t ? t : default(T); }

		public void Call(string method, params object[] args) { Invoke(method, args); }
		public T Call<T>(string method, params object[] args) { return As<T>(Invoke(method, args)); }
		public void CallStatic(string method, params object[] args) { Invoke(method, args); }
		public T CallStatic<T>(string method, params object[] args) { return As<T>(Invoke(method, args)); }
		public T GetStatic<T>(string field) { return As<T>(standIn?.GetField(field, BindingFlags.Public | BindingFlags.Static)?.GetValue(null)); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
