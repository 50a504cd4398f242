// Stand-in for the Unity engine's player loop: the scene's objects, the frame loop (Engine.Tick), coroutines,
// destruction, Time, Input and Screen. The host and the tests drive it; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, Object>> delayed = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static string pendingLevel;

		// Prints what happens to the scenes when set (the host sets it to Console.WriteLine).
		public static Action<string> Log;

		// Exceptions thrown by the scripts' messages: as in Unity, each is logged and the frame goes on.
		public static readonly List<Exception> Errors = new List<Exception>();

		internal static void ReportError(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine("error: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim());
		}

		internal static void Register(GameObject go) { scene.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return scene.ToArray(); }
		public static GameObject[] Objects { get { return scene.ToArray(); } }

		public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }

		// Builds a scene at once, as Application.LoadLevel does at the end of a frame.
		public static void LoadScene(string name)
		{
			Action builder;
			if (!sceneBuilders.TryGetValue(name, out builder)) { Debug.LogError("Level '" + name + "' is not in the build"); return; }
			foreach (GameObject go in scene.ToArray()) if (ReferenceEquals(go.transform.parent, null)) DestroyNow(go);
			Application.loadedLevelName = name;
			if (Log != null) Log("scene: " + name);
			builder();
		}

		// Activates a scene's objects together, then wakes them, so that every Awake finds all of them.
		public static void Activate(params GameObject[] roots)
		{
			foreach (GameObject go in roots) go.activeFlag = true;
			foreach (GameObject go in roots) if (go.activeInHierarchy) Messages.AwakeTree(go);
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		// Clears the whole engine state: objects, coroutines, time and input. Tests call it between runs.
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray()) if (ReferenceEquals(go.transform.parent, null)) DestroyNow(go);
			scene.Clear();
			coroutines.Clear();
			delayed.Clear();
			pendingLevel = null;
			Errors.Clear();
			Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
			Input.Reset();
		}

		// One frame: time, input, Start, Update, coroutines, animations and their events, LateUpdate, delayed work.
		public static void Tick(float seconds)
		{
			Time.deltaTime = seconds;
			Time.time += seconds;
			Time.frameCount++;
			Input.BeginFrame();

			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live)
				if (Runs(mb) && !mb.started) { mb.started = true; Messages.Call(mb, "Start", null); }
			foreach (MonoBehaviour mb in live)
				if (Runs(mb) && mb.started) Messages.Call(mb, "Update", null);

			foreach (Coroutine co in coroutines.ToArray()) if (co.startFrame != Time.frameCount) co.Step();
			coroutines.RemoveAll(c => c.done);

			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Animation a in go.GetComponents<Animation>())
						if (a.enabled) a.Advance(seconds);

			foreach (MonoBehaviour mb in live)
				if (Runs(mb) && mb.started) Messages.Call(mb, "LateUpdate", null);

			for (int i = delayed.Count - 1; i >= 0; i--)
				if (delayed[i].Key <= Time.time) { Object o = delayed[i].Value; delayed.RemoveAt(i); DestroyNow(o); }

			Input.EndFrame();
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadScene(level); }
		}

		static bool Runs(MonoBehaviour mb) { return mb.IsAlive && mb.enabled && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.awoken) list.Add(mb);
					}
			return list;
		}

		public static void SendApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.IsAlive) Messages.Call(mb, "OnApplicationPause", paused);
		}

		internal static void DestroyLater(Object obj, float t) { delayed.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.AllChildren(true))
				{
					GameObject g = t.gameObject;
					foreach (Component c in g.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.awoken && !mb.destroyed) Messages.Call(mb, "OnDestroy", null);
					}
				}
				foreach (Transform t in go.transform.AllChildren(true))
				{
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components) c.destroyed = true;
					scene.Remove(t.gameObject);
				}
				if (!ReferenceEquals(go.transform.parent, null)) go.transform.parent.children.Remove(go.transform);
				coroutines.RemoveAll(c => !c.owner.IsAlive);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.awoken) Messages.Call(mb, "OnDestroy", null);
				comp.destroyed = true;
				if (comp.owner != null) comp.owner.components.Remove(comp);
				coroutines.RemoveAll(c => !c.owner.IsAlive);
				return;
			}
			obj.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			co.Step();
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutinesInTree(GameObject go)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner.IsAlive && !c.owner.gameObject.activeInHierarchy) c.done = true;
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitOn;
		float resumeAt;
		internal bool done;

		internal readonly int startFrame = Time.frameCount;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		bool Waiting()
		{
			if (waitOn is WaitForSeconds) return Time.time < resumeAt;
			if (waitOn is WWW) return !((WWW)waitOn).isDone;
			if (waitOn is Coroutine) return !((Coroutine)waitOn).done;
			return false;
		}

		internal void Step()
		{
			if (done) return;
			if (!owner.IsAlive) { done = true; return; }
			if (Waiting()) return;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Engine.ReportError(e); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				waitOn = top.Current;
				if (waitOn is IEnumerator) { stack.Push((IEnumerator)waitOn); waitOn = null; continue; }
				if (waitOn is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)waitOn).seconds;
				return;
			}
			done = true;
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static int frameCount;
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public enum KeyCode { None, Escape }

	// Input of the current frame. The host and the tests queue a touch or a key; each frame applies one step of it.
	public static class Input
	{
		static readonly Queue<Action> pending = new Queue<Action>();
		static readonly HashSet<string> buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition;

		// A touch at screen point (x, y): Fire1 goes down in the next frame and up in the one after.
		public static void Tap(float x, float y)
		{
			pending.Enqueue(() => { mousePosition = new Vector3(x, y, 0); buttonsDown.Add("Fire1"); });
			pending.Enqueue(() => buttonsUp.Add("Fire1"));
		}

		// A key pressed in the next frame and released in the one after.
		public static void Key(KeyCode key)
		{
			pending.Enqueue(() => keysDown.Add(key));
			pending.Enqueue(() => keysUp.Add(key));
		}

		internal static void BeginFrame() { if (pending.Count > 0) pending.Dequeue()(); }

		internal static void EndFrame()
		{
			buttonsDown.Clear(); buttonsUp.Clear(); keysDown.Clear(); keysUp.Clear();
		}

		internal static void Reset()
		{
			pending.Clear(); EndFrame(); mousePosition = Vector3.zero;
		}

		public static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }
		public static bool GetButtonUp(string name) { return buttonsUp.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	// Screen size from the GAME_SCREEN setting ("WIDTHxHEIGHT"), 800x480 when unset.
	public static class Screen
	{
		public static int width = Size(0, 800);
		public static int height = Size(1, 480);

		static int Size(int part, int fallback)
		{
			string s = Environment.GetEnvironmentVariable("GAME_SCREEN");
			int v;
			if (s != null && s.Split('x').Length == 2 && int.TryParse(s.Split('x')[part], out v)) return v;
			return fallback;
		}
	}
}
