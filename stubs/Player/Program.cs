// Stand-in for the Unity player: loads the first scene, runs the frame loop and takes typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static int Main()
		{
			Console.OutputEncoding = Encoding.UTF8;
			Console.InputEncoding = Encoding.UTF8;
			Game.Launch();
			string line;
			while (!Host.quitRequested && (line = Console.ReadLine()) != null)
				Console.Write(Game.Command(line));
			return 0;
		}
	}

	public static class Game
	{
		public const string FirstScene = "Start";

		/// <summary>The game server's base URL: the GAME_SERVER_URL setting, else the server stand-in's default address on this machine.</summary>
		public static string ServerUrl
		{
			get
			{
				string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
				url = string.IsNullOrEmpty(url) ? "http://127.0.0.1:9001/" : url;
				return url.EndsWith("/") ? url : url + "/";
			}
		}

		/// <summary>Starts the game as a new process of the player would: fresh statics, the first scene, the server address from the setting.</summary>
		public static void Launch()
		{
			Host.Reset();
			FreshStatics();
			Host.Scenes = Scenes.Find;
			Host.Prefabs = Prefabs.Find;
			Host.Load(FirstScene);
			// GameInfo.Awake has written its fixed addresses; runs go to the setting's address instead.
			ParameterManager.url = ServerUrl;
		}

		static List<KeyValuePair<FieldInfo, object>> initialStatics;

		/// <summary>
		/// The game's static fields as a new process has them: taken once before the first launch,
		/// put back (as fresh copies) before each later launch in the same process.
		/// </summary>
		static void FreshStatics()
		{
			if (initialStatics != null)
			{
				foreach (KeyValuePair<FieldInfo, object> field in initialStatics) field.Key.SetValue(null, Copy(field.Value));
				return;
			}
			initialStatics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(ParameterManager).Assembly.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) initialStatics.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
			}
		}

		static object Copy(object value)
		{
			if (value == null || value is string || value is Delegate || value.GetType().IsValueType) return value;
			if (value is Array) return ((Array)value).Clone();
			if (value.GetType().Namespace == "System.Collections.Generic") return Activator.CreateInstance(value.GetType(), value);
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
		}

		/// <summary>Runs one typed command and returns what it prints.</summary>
		public static string Command(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return "";
			string arg = words.Length > 1 ? words[1] : null;
			string rest = words.Length > 2 ? words[2] : "";
			try
			{
				switch (words[0])
				{
					case "wait":
						Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
						return "";
					case "click":
						return With(arg, go => UICamera.Notify(Topmost(go), "OnClick", null));
					case "tap":
						return With(arg, go => { if (!Host.Tap(go)) Console.WriteLine(arg + " takes no tap"); });
					case "type":
						return With(arg, go => Need<UIInput>(go).value = rest);
					case "set":
						return With(arg, go =>
						{
							UIToggle toggle = go.GetComponent<UIToggle>();
							if (toggle != null) toggle.value = bool.Parse(rest);
							else Need<UIProgressBar>(go).value = float.Parse(rest, CultureInfo.InvariantCulture);
						});
					case "key":
						Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
						Host.Frame();
						return "";
					case "hit":
						GameObject a = Find(arg), b = Find(rest);
						if (a == null || b == null) return "Nothing named " + (a == null ? arg : rest) + " is active.\n";
						return Host.Hit(a, b) + "\n";
					case "show":
						return Show(arg);
					case "quit":
						Application.Quit();
						return "";
					default:
						return "Unknown command: " + words[0] + "\n";
				}
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidOperationException)
			{
				return "Cannot do that: " + e.Message + "\n";
			}
		}

		static string With(string name, Action<GameObject> act)
		{
			GameObject go = name == null ? null : Find(name);
			if (go == null) return "Nothing named " + name + " is active.\n";
			act(go);
			return "";
		}

		/// <summary>What a tap on the object reaches, as NGUI gives it to the topmost collider: an active child with an enabled collider (an overlay) covers it.</summary>
		static GameObject Topmost(GameObject go)
		{
			foreach (Transform child in go.transform)
			{
				Collider c = child.GetComponent<Collider>();
				if (child.gameObject.activeSelf && c != null && c.enabled) return child.gameObject;
			}
			return go;
		}

		static T Need<T>(GameObject go) where T : Component
		{
			T c = go.GetComponent<T>();
			if (c == null) throw new InvalidOperationException(go.name + " has no " + typeof(T).Name);
			return c;
		}

		/// <summary>An active object by name, or by a path "Parent/Child" of its last names; "#N" at the end picks the N-th of several.</summary>
		public static GameObject Find(string path)
		{
			int hash = path.LastIndexOf('#'), nth;
			if (hash < 0 || !int.TryParse(path.Substring(hash + 1), out nth)) nth = 1;
			else path = path.Substring(0, hash);
			string[] parts = path.Split('/');
			foreach (GameObject go in Host.Objects())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				int i = parts.Length - 2;
				while (i >= 0 && t.parent != null && t.parent.name == parts[i]) { t = t.parent; i--; }
				if (i < 0 && --nth == 0) return go;
			}
			return null;
		}

		/// <summary>The scene's active objects as a tree, with what their widgets show.</summary>
		public static string Show(string name)
		{
			StringBuilder sb = new StringBuilder();
			if (name != null)
			{
				GameObject go = Find(name);
				if (go == null) return "Nothing named " + name + " is active.\n";
				Tree(sb, go.transform, 0);
				return sb.ToString();
			}
			sb.Append("Scene: ").Append(Host.sceneName).Append('\n');
			foreach (GameObject go in Host.Objects())
				if (go.transform.parent == null && go.activeSelf) Tree(sb, go.transform, 1);
			return sb.ToString();
		}

		static void Tree(StringBuilder sb, Transform t, int depth)
		{
			sb.Append(' ', depth * 2).Append(t.name);
			UIWidget widget = t.GetComponent<UIWidget>();
			if (widget != null && !widget.enabled) sb.Append(" (hidden)");
			UILabel label = t.GetComponent<UILabel>();
			if (label != null) sb.Append(" \"").Append(label.text).Append('"');
			UIInput input = t.GetComponent<UIInput>();
			if (input != null) sb.Append(" [").Append(input.value).Append(']');
			UISprite sprite = t.GetComponent<UISprite>();
			if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" <").Append(sprite.spriteName).Append('>');
			UITexture texture = t.GetComponent<UITexture>();
			if (texture != null && texture.mainTexture != null) sb.Append(" <").Append(texture.mainTexture.name).Append('>');
			UIToggle toggle = t.GetComponent<UIToggle>();
			if (toggle != null) sb.Append(toggle.value ? " (on)" : " (off)");
			UIProgressBar bar = t.GetComponent<UIProgressBar>();
			if (bar != null) sb.Append(" = ").Append(bar.value.ToString("0.00", CultureInfo.InvariantCulture));
			sb.Append('\n');
			foreach (Transform child in t)
				if (child.gameObject.activeSelf) Tree(sb, child, depth + 1);
		}
	}
}
