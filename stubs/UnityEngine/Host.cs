// Stand-in for the Unity engine: the player loop (lifecycle, frames, coroutines, Invoke, scene loads, contacts) that the start program drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What the Unity player does around the scripts. The start program sets Scenes and Prefabs,
	/// builds scenes through Build, and runs frames through Frame or Run.
	/// </summary>
	public static class Host
	{
		/// <summary>The builder of a scene by name, or null when there is none.</summary>
		public static Func<string, Action> Scenes = delegate { return null; };
		/// <summary>Builds the prefab for a Resources path (inside Asset), or returns null when there is none.</summary>
		public static Func<string, GameObject> Prefabs = delegate { return null; };
		public const float FrameTime = 0.02f;
		public static string sceneName = "";
		public static bool quitRequested;
		/// <summary>Every exception a script threw, as Unity would log it.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>Every line Debug printed.</summary>
		public static readonly List<string> Log = new List<string>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Collider2D, Collider2D>> touching = new List<KeyValuePair<Collider2D, Collider2D>>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int deferDepth, assetDepth;
		static string pendingLevel;
		static AsyncOperation pendingOp;
		static float fixedTime;

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
			public bool cancelled;
		}

		internal static void Register(GameObject go)
		{
			if (assetDepth > 0) go.isAsset = true;
			else objects.Add(go);
		}

		/// <summary>Every object of the scene, in the order they were made.</summary>
		public static GameObject[] Objects() { return objects.ToArray(); }

		/// <summary>Runs a builder with Awake held back until every object and field is in place, as a scene load does.</summary>
		public static void Build(Action build)
		{
			deferDepth++;
			try { build(); }
			finally { EndDefer(); }
		}

		/// <summary>Builds a prefab: an object outside the scene whose scripts never run.</summary>
		public static GameObject Asset(Func<GameObject> build)
		{
			assetDepth++;
			try { return build(); }
			finally { assetDepth--; }
		}

		internal static void BeginDefer() { deferDepth++; }
		internal static void EndDefer()
		{
			if (--deferDepth > 0) return;
			while (pending.Count > 0)
			{
				MonoBehaviour b = pending[0];
				pending.RemoveAt(0);
				if (!b.destroyed && b.go.activeInHierarchy) Awaken(b);
			}
		}

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || c.go.isAsset) return;
			if (deferDepth > 0) pending.Add(b);
			else if (c.go.activeInHierarchy) Awaken(b);
		}

		static void Awaken(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			behaviours.Add(b);
			Call(b, "Awake", null);
			if (b.enabledFlag && !b.destroyed && b.go.activeInHierarchy) Call(b, "OnEnable", null);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (go.isAsset) return;
			// The children as they were: one a script parents here in its OnEnable is already active.
			Transform[] children = go.transform.children.ToArray();
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				if (nowActive)
				{
					if (!b.awoken) { if (deferDepth > 0) pending.Add(b); else Awaken(b); }
					else if (b.enabledFlag) Call(b, "OnEnable", null);
				}
				else
				{
					if (b.awoken && b.enabledFlag) Call(b, "OnDisable", null);
					StopCoroutines(b, null);
				}
				if (go.activeInHierarchy != nowActive) return;
			}
			foreach (Transform child in children)
				if (child.parent == go.transform && child.go.activeFlag) ActivationChanged(child.go, nowActive);
		}

		/// <summary>Calls a script's message method by name, as Unity does; true if the script has it.</summary>
		public static bool Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator && !b.destroyed) StartCoroutine(b, (IEnumerator)r);
			}
			catch (TargetInvocationException e) { Report(b, name, e.InnerException); }
			catch (ArgumentException e) { Report(b, name, e); }
			return true;
		}

		static void Report(MonoBehaviour b, string where, Exception e)
		{
			string line = e.GetType().Name + ": " + e.Message + " (" + b.GetType().Name + "." + where + " on " + b.go.name + ")";
			Errors.Add(line + "\n" + e.StackTrace);
			Print(line);
		}

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) { found = m; break; }
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		// ---- frames ----

		/// <summary>Runs frames for the given seconds of the player's clock.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !quitRequested; i++) Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = FrameTime;
			Time.realtimeSinceStartup += FrameTime;
			float dt = FrameTime * Time.timeScale;
			Time.time += dt;

			Starts();

			fixedTime += dt;
			Time.deltaTime = Time.fixedDeltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Each("FixedUpdate");
				Rigidbody2D.Step(Time.fixedDeltaTime);
				Touching();
			}
			Time.deltaTime = dt;
			Each("Update");
			RunCoroutines();
			RunInvokes();
			Each("LateUpdate");
			EndOfFrame();
			Input.Clear();
		}

		/// <summary>Start, once, for each script enabled since: before its first Update or contact.</summary>
		static void Starts()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start", null); }
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.isActiveAndEnabled) Call(b, message, null);
		}

		static void EndOfFrame()
		{
			for (int i = 0; i < doomed.Count; i++)
			{
				if (doomed[i].Value > Time.time) continue;
				Object o = doomed[i].Key;
				doomed.RemoveAt(i--);
				DestroyNow(o);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				AsyncOperation op = pendingOp;
				pendingLevel = null;
				pendingOp = null;
				LoadNow(level);
				if (op != null) op.Done();
			}
		}

		// ---- destroy and scenes ----

		internal static void Destroy(Object obj, float t)
		{
			if (!Object.Alive(obj)) return;
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void DestroyNow(Object o)
		{
			if (!Object.Alive(o)) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				Ending(c, c.go.activeInHierarchy);
				c.go.components.Remove(c);
				return;
			}
			if (go.activeInHierarchy)
			{
				// As in Unity, the scripts of the object and its children get OnDisable before any of their components is gone.
				go.activeFlag = false;
				ActivationChanged(go, false);
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.go);
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray()) Ending(c, active);
			go.destroyed = true;
			go.transform.DetachQuietly();
			objects.Remove(go);
		}

		static void Ending(Component c, bool active)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken)
			{
				if (active && b.enabledFlag) Call(b, "OnDisable", null);
				Call(b, "OnDestroy", null);
			}
			c.destroyed = true;
			if (b == null) return;
			behaviours.Remove(b);
			StopCoroutines(b, null);
			CancelInvoke(b, null);
		}

		internal static void LoadLevel(string name, AsyncOperation op)
		{
			pendingLevel = name;
			pendingOp = op;
		}

		static void LoadNow(string name)
		{
			Action build = Scenes(name);
			if (build == null)
			{
				Print("The scene " + name + " has no builder yet: it stays on " + sceneName + ".");
				return;
			}
			foreach (GameObject go in Objects())
				if (go.transform.parent == null && !go.kept) DestroyNow(go);
			sceneName = name;
			Build(build);
		}

		/// <summary>Loads a scene at once, as the player does for the first scene.</summary>
		public static void Load(string name) { LoadNow(name); }

		/// <summary>Forgets every object and timer, for a fresh start in the same process.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Objects())
				if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			pending.Clear();
			coroutines.Clear();
			invokes.Clear();
			touching.Clear();
			doomed.Clear();
			Resources.cache.Clear();
			pendingLevel = null;
			pendingOp = null;
			sceneName = "";
			quitRequested = false;
			Errors.Clear();
			Log.Clear();
			Time.Reset();
			Input.Clear();
			Random.Reseed();
		}

		/// <summary>Application.Quit: OnApplicationQuit runs on every script.</summary>
		internal static void Quit()
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.destroyed) Call(b, "OnApplicationQuit", null);
			quitRequested = true;
		}

		// ---- input and contacts ----

		/// <summary>OnMouseDown on the object's scripts; a disabled collider takes no tap.</summary>
		public static bool Tap(GameObject go)
		{
			if (!go.activeInHierarchy) return false;
			Collider2D c2 = go.GetComponent<Collider2D>();
			Collider c3 = go.GetComponent<Collider>();
			if ((c2 != null && !c2.enabled) || (c3 != null && !c3.enabled)) return false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnMouseDown", null);
			return true;
		}

		/// <summary>A contact between two objects, delivered to both as trigger or collision.</summary>
		public static string Hit(GameObject a, GameObject b)
		{
			Starts();
			Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
			if (ca == null || cb == null) return "no collider on " + (ca == null ? a.name : b.name);
			if (!ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy) return "collider off";
			bool trigger = ca.isTrigger || cb.isTrigger;
			Contact(a, trigger ? (object)cb : new Collision2D(cb), trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
			Contact(b, trigger ? (object)ca : new Collision2D(ca), trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
			KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(ca, cb);
			if (trigger && !touching.Contains(pair)) touching.Add(pair);
			return trigger ? "trigger" : "collision";
		}

		/// <summary>
		/// A reported trigger contact lasts, with OnTriggerStay2D every physics step, until one side
		/// is gone, inactive or has its collider off; the other side then gets OnTriggerExit2D.
		/// </summary>
		static void Touching()
		{
			foreach (KeyValuePair<Collider2D, Collider2D> pair in touching.ToArray())
			{
				bool a = Touches(pair.Key), b = Touches(pair.Value);
				if (a && b)
				{
					Contact(pair.Key.gameObject, pair.Value, "OnTriggerStay2D");
					Contact(pair.Value.gameObject, pair.Key, "OnTriggerStay2D");
					continue;
				}
				touching.Remove(pair);
				if (a) Contact(pair.Key.gameObject, pair.Value, "OnTriggerExit2D");
				if (b) Contact(pair.Value.gameObject, pair.Key, "OnTriggerExit2D");
			}
		}

		static bool Touches(Collider2D c) { return Object.Alive(c) && c.enabled && c.gameObject.activeInHierarchy; }

		static void Contact(GameObject go, object other, string message)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed)
					Call((MonoBehaviour)c, message, other);
		}

		internal static void Print(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = b, root = routine };
			if (!b.go.activeInHierarchy)
			{
				Print("Coroutine couldn't be started because the game object '" + b.go.name + "' is inactive!");
				c.done = true;
				return c;
			}
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.stepFrame = Time.frameCount;
			while (!c.done)
			{
				if (c.stack.Count == 0) { c.done = true; break; }
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Report(c.owner, "coroutine", e); c.done = true; break; }
				if (c.done) break;
				if (!moved) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.wait = y;
				if (y is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			coroutines.Remove(c);
		}

		static bool Ready(Coroutine c)
		{
			object w = c.wait;
			if (w is WaitForSeconds) return Time.time >= c.until - 1e-5f;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.stepFrame == Time.frameCount) continue;
				if (c.owner.destroyed) { c.done = true; coroutines.Remove(c); continue; }
				if (Ready(c)) Step(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour b, IEnumerator routine)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)b && (routine == null || c.root == routine)) { c.done = true; coroutines.Remove(c); }
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour b, string method, float time, float rate)
		{
			invokes.Add(new Invocation { owner = b, method = method, due = Time.time + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour b, string method)
		{
			foreach (Invocation i in invokes)
				if (i.owner == (object)b && (method == null || i.method == method)) i.cancelled = true;
			invokes.RemoveAll(i => i.cancelled);
		}

		internal static bool IsInvoking(MonoBehaviour b, string method)
		{
			return invokes.Exists(i => i.owner == (object)b && i.method == method && !i.cancelled);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.cancelled || i.due > Time.time + 1e-5f) continue;
				if (i.owner.destroyed) { i.cancelled = true; continue; }
				if (i.rate > 0) i.due += Math.Max(i.rate, FrameTime / 2);
				else i.cancelled = true;
				Call(i.owner, i.method, null);
			}
			invokes.RemoveAll(i => i.cancelled);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int stepFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		public float progress { get; private set; }
		internal void Done() { isDone = true; progress = 1f; }
	}
}
