// Stand-in for the Unity engine's object model: Object, Component, Behaviour, MonoBehaviour, GameObject.
// Messages (Awake, Start, Update, ...) are called by name through reflection, whatever their access.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		internal virtual bool IsAlive { get { return !destroyed; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || !a.IsAlive;
			bool bn = ReferenceEquals(b, null) || !b.IsAlive;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null)) return;
			if (t > 0f) { Engine.DestroyLater(obj, t); return; }
			// With no delay, the object is destroyed at once and compares equal to null right
			// after this call, whereas Unity waits until the end of the current frame's update
			// loop.
			Engine.DestroyNow(obj);
		}


		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		internal override bool IsAlive { get { return !destroyed && owner != null && !owner.destroyed; } }

		public Collider collider { get { return owner.collider; } }

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		/// <summary>
		/// Setting enabled here only flips the flag, whereas Unity also sends OnEnable or
		/// OnDisable.
		/// </summary>
		public virtual bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// Unity refuses to start a coroutine on an inactive GameObject and logs an error, but this
		/// stub starts it anyway.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		internal bool activeFlag = true;
		Transform trans;

		/// <summary>
		/// Any string is accepted here, whereas Unity throws when the tag is not defined in its tag
		/// list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool scene)
		{
			this.name = name;
			trans = new Transform();
			trans.owner = this;
			components.Add(trans);
			inScene = scene;
			if (scene) Engine.Register(this);
		}

		public Transform transform { get { return trans; } }
		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!activeFlag || destroyed || !inScene) return false;
				Transform p = trans.parent;
				return ReferenceEquals(p, null) || p.gameObject.activeInHierarchy;
			}
		}

		/// <summary>
		/// Unlike Unity, no OnEnable or OnDisable message is sent. Activating only wakes behaviours
		/// not yet awoken, and deactivating only stops coroutines whose owners are no longer active
		/// in the hierarchy.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			if (value && activeInHierarchy) Messages.AwakeTree(this);
			else if (!value) Engine.StopCoroutinesInTree(this);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Serializer.FillDefaults(c);
			Attach(c);
			MonoBehaviour mb = c as MonoBehaviour;
			// Unity also sends OnEnable to a new behaviour on an active object, but this stub only
			// calls Awake.
			if (mb != null && activeInHierarchy) Messages.Awake(mb);
			return c;
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (!c.destroyed && c is T) return c as T;
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T) list.Add(c as T);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list) where T : class
		{
			if (!includeInactive && !go.activeFlag) return;
			foreach (Component c in go.components) if (!c.destroyed && c is T) list.Add(c as T);
			foreach (Transform child in go.trans.children) Collect(child.gameObject, includeInactive, list);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.IsAlive && Messages.Call(mb, methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>
		/// Unity treats a name containing '/' as a path through the hierarchy, but this stub
		/// compares the whole string with each object's name.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	// Finds and calls a message method by name on a MonoBehaviour, public or not, in its class or a base class.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Find(Type type, string name)
		{
			MethodInfo[] found;
			if (cache.TryGetValue((type, name), out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) list.Add(m);
				if (list.Count > 0) break;
			}
			found = list.ToArray();
			cache[(type, name)] = found;
			return found;
		}

		// A method with no parameter is called even when an argument is given, as Unity does.
		internal static bool Call(MonoBehaviour mb, string name, object value)
		{
			MethodInfo[] methods = Find(mb.GetType(), name);
			if (methods.Length == 0) return false;
			MethodInfo pick = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value)) { pick = m; break; }
				if (ps.Length == 0 && pick == null) pick = m;
			}
			if (pick == null) pick = methods[0];
			object[] args;
			if (pick.GetParameters().Length == 0) args = new object[0];
			else
			{
				Type pt = pick.GetParameters()[0].ParameterType;
				object v = value;
				if (v != null && !pt.IsInstanceOfType(v)) v = Convert.ChangeType(v, pt);
				if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
				args = new object[] { v };
			}
			try
			{
				object r = pick.Invoke(mb, args);
				IEnumerator co = r as IEnumerator;
				if (co != null) mb.StartCoroutine(co);
			}
			catch (TargetInvocationException e)
			{
				Engine.ReportError(e.InnerException);
			}
			return true;
		}

		// An animation event: the method gets the event, or its string, float or int parameter, as it asks.
		internal static bool CallEvent(MonoBehaviour mb, AnimationEvent e)
		{
			MethodInfo[] methods = Find(mb.GetType(), e.functionName);
			if (methods.Length == 0) return false;
			ParameterInfo[] ps = methods[0].GetParameters();
			object arg = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (pt == typeof(AnimationEvent)) arg = e;
				else if (pt == typeof(string)) arg = e.stringParameter;
				else if (pt == typeof(float)) arg = e.floatParameter;
				else if (pt == typeof(int)) arg = e.intParameter;
			}
			return Call(mb, e.functionName, arg);
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake", null);
		}

		internal static void AwakeTree(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Transform t in go.transform.AllChildren(true))
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components)
						if (c is MonoBehaviour && !((MonoBehaviour)c).awoken) list.Add((MonoBehaviour)c);
			foreach (MonoBehaviour mb in list) if (mb.IsAlive && mb.gameObject.activeInHierarchy) Awake(mb);
			foreach (Transform t in go.transform.AllChildren(true))
				if (t.gameObject.activeInHierarchy)
					foreach (Animation a in t.gameObject.GetComponents<Animation>()) a.PlayAutomatically();
		}
	}
}
