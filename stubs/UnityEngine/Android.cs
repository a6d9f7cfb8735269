// Stand-in for the game engine's Java bridge (AndroidJavaClass/AndroidJavaObject): a Java class name is
// matched to a type marked [JavaClass("...")] in the loaded assemblies (whole name or its last segment);
// calls go to its public members by name. A class with no stand-in throws, as a missing Java class does.
using System;
using System.Reflection;

namespace UnityEngine
{
	//----------------------------------------------------------------------------
	// Java のクラス名 (全体か最後の部分) で代わりの型を示す
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class JavaClassAttribute : Attribute
	{
		public string Name;
		public JavaClassAttribute(string name) { Name = name; }
	}

	public sealed class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	//----------------------------------------------------------------------------
	public class AndroidJavaObject : IDisposable
	{
		internal Type mType;
		internal object mInstance;

		/// <summary>
		/// Unlike Unity's AndroidJavaObject, this stub has no public constructor that builds a Java
		/// object from a class name and arguments; instances come only from AndroidJavaClass or
		/// from Convert.
		/// </summary>
		internal AndroidJavaObject() { }

		public void Call(string methodName, params object[] args) { Invoke(mInstance, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Convert<T>(Invoke(mInstance, methodName, args)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(null, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Convert<T>(Invoke(null, methodName, args)); }
		public T GetStatic<T>(string fieldName)
		{
			FieldInfo f = mType.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
			if (f != null) return Convert<T>(f.GetValue(null));
			PropertyInfo p = mType.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static);
			if (p == null) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
			return Convert<T>(p.GetValue(null));
		}
		/// <summary>
		/// Nothing is released here; Unity's Dispose frees the Java reference the object holds.
		/// </summary>
		public void Dispose() { }

		object Invoke(object target, string methodName, object[] args)
		{
			args = args ?? new object[0];
			BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			foreach (MethodInfo m in mType.GetMethods(flags))
			{
				if (m.Name != methodName) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length != args.Length) continue;
				object[] real = new object[args.Length];
				bool fits = true;
				for (int i = 0; i < args.Length; i++)
				{
					real[i] = args[i] is AndroidJavaObject ? ((AndroidJavaObject)args[i]).mInstance : args[i];
					Type p = ps[i].ParameterType;
					fits &= real[i] == null ? !p.IsValueType : p.IsInstanceOfType(real[i]) || (p.IsPrimitive && real[i].GetType().IsPrimitive);
				}
				if (!fits) continue;
				try { return m.Invoke(target, real); }
				catch (TargetInvocationException e) { throw e.InnerException; }
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: no method with name='" + methodName + "' in class " + mType.Name);
		}

		// 基本型と文字列はそのまま, ほかは AndroidJavaObject に包む
		static T Convert<T>(object value)
		{
			if (value == null) return default(T);
			if (value is T) return (T)value;
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject { mType = value.GetType(), mInstance = value };
			return (T)System.Convert.ChangeType(value, typeof(T));
		}
	}

	//----------------------------------------------------------------------------
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { mType = FindType(className); }

		static System.Collections.Generic.Dictionary<string, Type> sTypes = new System.Collections.Generic.Dictionary<string, Type>();

		internal static Type FindType(string className)
		{
			Type found;
			if (sTypes.TryGetValue(className, out found)) return found;
			string last = className.Substring(className.LastIndexOfAny(new[] { '.', '/', '$' }) + 1);
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (Array.Find(a.GetReferencedAssemblies(), r => r.Name == "UnityEngine") == null) continue;
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
				{
					if (t == null) continue;
					JavaClassAttribute j = t.GetCustomAttribute<JavaClassAttribute>();
					if (j != null && (j.Name == className || j.Name == last)) return sTypes[className] = t;
				}
			}
			throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
		}
	}
}
