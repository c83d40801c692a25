// Stand-in for the Unity player: what scene and prefab files hold, made in code (objects, components, Inspector fields).
using System;
using System.Reflection;
using UnityEngine;

namespace Player
{
	static class Make
	{
		static readonly Assembly game = typeof(ParameterManager).Assembly;

		/// <summary>An object under parent (or a root), with plain children of the given names.</summary>
		public static GameObject Obj(string name, GameObject parent = null, bool active = true, params string[] children)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			foreach (string child in children) Obj(child, go);
			if (!active) go.SetActive(false);
			return go;
		}

		/// <summary>A child of parent with a component on it.</summary>
		public static T Part<T>(GameObject parent, string name, bool active = true) where T : Component
		{
			return Obj(name, parent, active).AddComponent<T>();
		}

		/// <summary>Children of parent with a component on each, in order.</summary>
		public static T[] Many<T>(GameObject parent, params string[] names) where T : Component
		{
			T[] parts = new T[names.Length];
			for (int i = 0; i < names.Length; i++) parts[i] = Part<T>(parent, names[i]);
			return parts;
		}

		/// <summary>Tabs: toggles of one radio group, the first one on or none.</summary>
		public static UIToggle[] Tabs(GameObject parent, int group, bool firstOn, params string[] names)
		{
			UIToggle[] toggles = Many<UIToggle>(parent, names);
			foreach (UIToggle t in toggles) t.group = group;
			toggles[0].value = firstOn;
			return toggles;
		}

		/// <summary>A lesson's text box: the label that types its lines, with the speaker's name and face in it, shown and hidden with it.</summary>
		public static TypewriterEffect LessonText(GameObject teach, out UILabel name, out UITexture face)
		{
			GameObject text = Obj("textLabel", teach);
			text.AddComponent<UILabel>();
			name = Part<UILabel>(text, "textName");
			face = Part<UITexture>(text, "textImage");
			return text.AddComponent<TypewriterEffect>();
		}

		/// <summary>The scene's main camera, looking at the world's origin.</summary>
		public static void MainCamera()
		{
			GameObject camera = Obj("Main Camera");
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0, 0, -10);
			camera.AddComponent<Camera>();
		}

		/// <summary>A root object with the given scripts, the rest of its Inspector fields wired as Wire does.</summary>
		public static GameObject With(string name, params Type[] scripts)
		{
			GameObject go = Obj(name);
			foreach (Type t in scripts) go.AddComponent(t);
			WireAll(go);
			return go;
		}

		public static void WireAll(GameObject go)
		{
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) Wire(b, go, go);
		}

		/// <summary>
		/// Gives each empty Inspector field of the game's own script (also inside its serializable
		/// structs) the object named after the field: one already below root, else a new child of
		/// parent; a component field gets that component on the object.
		/// </summary>
		public static void Wire(object script, GameObject root, GameObject parent)
		{
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (f.DeclaringType.Assembly != game || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
				Type t = f.FieldType;
				if (t.IsValueType && !t.IsEnum && t.Assembly == game)
				{
					object boxed = f.GetValue(script);
					Wire(boxed, root, parent);
					f.SetValue(script, boxed);
					continue;
				}
				bool objectField = t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
				if (!objectField || t.IsAbstract || (UnityEngine.Object)f.GetValue(script) != null) continue;
				Transform found = Below(root.transform, f.Name);
				GameObject go = found != null ? found.gameObject : Obj(f.Name, parent);
				object value = t == typeof(GameObject) ? go : (object)(go.GetComponent(t) ?? go.AddComponent(t));
				f.SetValue(script, value);
			}
		}

		/// <summary>The first object below t (inactive ones too) with that name.</summary>
		public static Transform Below(Transform t, string name)
		{
			foreach (Transform child in t)
			{
				if (child.name == name) return child;
				Transform found = Below(child, name);
				if (found != null) return found;
			}
			return null;
		}
	}
}
