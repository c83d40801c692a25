// Stand-in for the Unity engine: time, input, application, random numbers, logging, resources and cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, realtimeSinceStartup;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;
		internal static void Reset()
		{
			time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public enum KeyCode { None, Escape, Return, Space, Backspace, Menu }

	/// <summary>Input as the start program sets it for one frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly bool[] buttons = new bool[3], buttonsDown = new bool[3];
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return buttonsDown[button]; }

		/// <summary>Sets a key down for the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		internal static void Clear()
		{
			keysDown.Clear();
			Array.Clear(buttons, 0, 3);
			Array.Clear(buttonsDown, 0, 3);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>The save folder: the GAME_SAVE_DIR setting, else ./save.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
				dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "save" : dir);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		/// <summary>
		/// Always reports a local network here, unlike Unity, which reports the device's actual
		/// connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static void LoadLevel(string name) { Host.LoadLevel(name, null); }
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			Host.LoadLevel(levelName, op);
			return op;
		}
		public static void Quit() { Host.Quit(); }
	}

	public static class Random
	{
		static System.Random rng;
		static Random() { Reseed(); }
		/// <summary>Seeded from the GAME_RANDOM_SEED setting when it is set, so runs repeat.</summary>
		internal static void Reseed()
		{
			int seed;
			string s = Environment.GetEnvironmentVariable("GAME_RANDOM_SEED");
			rng = int.TryParse(s, out seed) ? new System.Random(seed) : new System.Random();
		}
		/// <summary>
		/// Never returns max here, since NextDouble stays below 1, unlike Unity, whose float Range
		/// and value can both return the top of the range.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.Print("Error: " + message); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, unlike Unity, which reports the actual screen size through
		/// read-only properties.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.MachineName + "-standin"; } }
	}

	public class TextAsset : Object
	{
		public string text = "";
		public override string ToString() { return text; }
	}

	public class Texture : Object
	{
		public int width = 64, height = 64;
	}
	public class Texture2D : Texture { }
	public class Shader : Object
	{
		/// <summary>
		/// Always gives a new shader here, unlike Unity, which gives null when no shader has that
		/// name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class AudioClip : Object
	{
		public float length;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		/// <summary>The Resources folder: beside the program, or the GAME_RESOURCES setting.</summary>
		static string Root
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_RESOURCES");
				return string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "Resources") : dir;
			}
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, null); }

		static Object Load(string path, Type type)
		{
			string key = path + "|" + (type == null ? "" : type.Name);
			Object found;
			if (cache.TryGetValue(key, out found)) return found;
			found = Find(path, type);
			cache[key] = found;
			return found;
		}

		static Object Find(string path, Type type)
		{
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (type == null || type == typeof(GameObject) || type == typeof(Object))
			{
				GameObject prefab = Host.Asset(() => Host.Prefabs(path));
				if (prefab != null) return prefab;
			}
			foreach (string ext in new[] { ".json", ".txt", ".bytes", "" })
			{
				string file = Path.Combine(Root, path + ext);
				if (File.Exists(file) && (type == null || type == typeof(TextAsset) || type == typeof(Object)))
					return new TextAsset { name = last, text = File.ReadAllText(file) };
			}
			if (type == typeof(TextAsset)) return null;
			// Art is blank: a placeholder of the asked type, or by the folder the path names.
			if (type == null || type == typeof(Object))
			{
				if (path.StartsWith("Textures")) type = typeof(Texture2D);
				else if (path.StartsWith("Sound") || path.StartsWith("Audio") || path.StartsWith("Music")) type = typeof(AudioClip);
				else type = typeof(GameObject);
			}
			// Where Unity gives null for a path with no asset, this stub returns a blank object of
			// the asked or guessed type.
			if (type == typeof(GameObject))
			{
				if (path.StartsWith("Prefabs/")) Host.Print("(" + path + " has no builder: a blank placeholder)");
				return Host.Asset(() => new GameObject(last));
			}
			if (type == typeof(Texture)) type = typeof(Texture2D);
			Object placeholder = (Object)Activator.CreateInstance(type);
			placeholder.name = last;
			return placeholder;
		}
	}

	/// <summary>Instantiate: copies an object with its children and components, pointing references inside the copy at the copy.</summary>
	internal static class Cloner
	{
		static readonly Assembly engine = typeof(Object).Assembly;

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			Host.BeginDefer();
			try
			{
				GameObject copy = CopyTree(source, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
				if (place)
				{
					copy.transform.position = position;
					copy.transform.rotation = rotation;
				}
				return map[original];
			}
			finally { Host.EndDefer(); }
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.activeFlag = source.activeFlag;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			map[st] = ct;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.go = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Component c in copy.components) if (!(c is Transform)) Host.Added(c);
			foreach (Transform child in st.children)
			{
				CopyTree(child.gameObject, map).transform.AttachQuietly(ct);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabledFlag = ((Behaviour)from).enabledFlag;
			if (from is Transform) return;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool ours = t.Assembly == engine;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!ours && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object value;
					if (Copied(f.GetValue(from), f.FieldType, map, out value)) f.SetValue(to, value);
				}
			}
		}

		/// <summary>What Unity would serialize: values, strings, objects (remapped), arrays and lists of them, serializable classes.</summary>
		static bool Copied(object value, Type type, Dictionary<Object, Object> map, out object result)
		{
			result = value;
			if (typeof(Delegate).IsAssignableFrom(type)) return false;
			if (value == null || type.IsPrimitive || type.IsEnum || value is string) return true;
			if (value is Object)
			{
				Object mapped;
				if (map.TryGetValue((Object)value, out mapped)) result = mapped;
				return true;
			}
			// A serializable struct of the scripts (a group of Inspector fields) is copied field by field, as a class is.
			if (type.IsValueType && (!type.IsSerializable || type.Assembly == engine || type.Assembly == typeof(object).Assembly)) return true;
			if (value is Array)
			{
				Array a = (Array)value;
				Type et = type.GetElementType();
				Array n = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object v;
					n.SetValue(Copied(a.GetValue(i), et, map, out v) ? v : a.GetValue(i), i);
				}
				result = n;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = type.GetGenericArguments()[0];
				IList n = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)value)
				{
					object v;
					n.Add(Copied(e, et, map, out v) ? v : e);
				}
				result = n;
				return true;
			}
			if (type.IsSerializable && !(value is IEnumerable))
			{
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
				for (Type t = value.GetType(); t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v;
						f.SetValue(n, Copied(f.GetValue(value), f.FieldType, map, out v) ? v : f.GetValue(value));
					}
				result = n;
				return true;
			}
			return false;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	/// <summary>
	/// The required type is ignored here, so adding a component adds nothing with it, unlike Unity,
	/// which adds the required component too.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }

	/// <summary>There is no Android here: a call does nothing.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		/// <summary>An object field (such as currentActivity) is another object whose calls do nothing.</summary>
		public T GetStatic<T>(string fieldName) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T); }
		public void Call(string methodName, params object[] args) { }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
