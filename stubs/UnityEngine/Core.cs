// Stand-in for the Unity engine's object model: objects, game objects, components, transforms,
// behaviours, messages by name, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object o) { if (o != null) Engine.destroyQueue.Add(o); }
		public static void DestroyObject(Object o) { Destroy(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		public static Object[] FindObjectsOfType(Type t)
		{
			IEnumerable<Object> found = t == typeof(GameObject) ? Engine.Live().Cast<Object>()
				: Engine.Live().SelectMany(g => g.components).Where(c => t.IsInstanceOfType(c)).Cast<Object>();
			List<Object> list = found.ToList();
			Array a = Array.CreateInstance(t, list.Count);
			for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
			return (Object[])a;
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal List<Component> components = new List<Component>();
		internal bool keep, isPrefab;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Engine.Created(c);
		}

		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			Attach(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }

		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		internal string path { get { return transform.parent == null ? "/" + name : transform.parent.gameObject.path + "/" + name; } }

		public static GameObject Find(string path)
		{
			if (path.StartsWith("/")) return Engine.Live().FirstOrDefault(g => g.path == path);
			return Engine.Live().FirstOrDefault(g => g.path.EndsWith("/" + path));
		}
		public static GameObject FindWithTag(string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag).ToArray(); }

		/// <summary>
		/// The options argument is dropped. With RequireReceiver, Unity logs an error when no
		/// component has the method, while this stub stays silent.
		/// </summary>
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null); }
		public void SendMessage(string method, object value)
		{
			foreach (Component c in components.ToList())
				if (c is MonoBehaviour) Engine.Call((MonoBehaviour)c, method, value == null ? null : new object[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public NetworkView networkView { get { return gameObject.networkView; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public Camera camera { get { return gameObject.camera; } }

		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component GetComponentInChildren(Type t) { return GetComponentsInChildren(t).FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type t)
		{
			return transform.Hierarchy().SelectMany(tr => tr.gameObject.components).Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}

		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p; rotation = r;
			}
		}
		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public Vector3 position
		{
			// The world position ignores every parent's localScale, unlike Unity, where a scaled
			// parent also scales its children's offsets.
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 TransformDirection(Vector3 v) { return rotation * v; }
		public Vector3 TransformPoint(float x, float y, float z) { return position + rotation * new Vector3(x, y, z); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
		public void DetachChildren() { foreach (Transform c in children.ToList()) c.parent = null; }

		internal IEnumerable<Transform> Hierarchy()
		{
			yield return this;
			foreach (Transform c in children.ToList())
				foreach (Transform t in c.Hierarchy()) yield return t;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float until;
		/// <summary>
		/// The deadline is fixed when the object is made. Unity times the wait from the moment the
		/// coroutine yields it, so a WaitForSeconds that is kept and yielded again returns at once
		/// here after its first use.
		/// </summary>
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this, routine = routine };
			Engine.Resume(co);
			if (!co.done) Engine.coroutines.Add(co);
			return co;
		}

		public void Invoke(string method, float time) { Engine.invokes.Add(Tuple.Create(this, method, Time.time + time)); }

		public static void print(object message) { Debug.Log(message); }
	}

	public static class Debug
	{
		public static void Log(object message) { ConsolePlayer.Out("log: " + message); }
	}

	/// <summary>The frame loop's state and the delivery of messages by name.</summary>
	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		internal static List<MonoBehaviour> pendingAwake;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && !g.isPrefab).ToList(); }

		internal static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList();
		}

		internal static void Created(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			if (pendingAwake != null) pendingAwake.Add(b);
			else Call(b, "Awake", null);
		}

		/// <summary>Runs a build with Awake held back until it is whole, as when a scene loads.</summary>
		internal static void Build(Action build, Action beforeAwake = null)
		{
			List<MonoBehaviour> outer = pendingAwake, mine = new List<MonoBehaviour>();
			pendingAwake = mine;
			try { build(); }
			finally { pendingAwake = outer; }
			if (beforeAwake != null) beforeAwake();
			foreach (MonoBehaviour b in mine) if (!b.gameObject.isPrefab) Call(b, "Awake", null);
		}

		internal static MethodInfo Method(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type x = t; x != null && m == null; x = x.BaseType)
				m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(mi => mi.Name == name);
			return methods[key] = m;
		}

		/// <summary>Calls a message on a behaviour if it has it; a coroutine message is started.</summary>
		internal static bool Call(MonoBehaviour b, string name, object[] args)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			try
			{
				int n = m.GetParameters().Length;
				object r = m.Invoke(b, n == 0 ? null : args);
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			}
			catch (Exception e) { Error(e); }
			return true;
		}

		internal static void Error(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			ConsolePlayer.Out("error: " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
		}

		internal static void Broadcast(string name, params object[] args)
		{
			foreach (MonoBehaviour b in Behaviours()) Call(b, name, args);
		}

		internal static void Resume(Coroutine co)
		{
			try
			{
				IEnumerator e = co.routine;
				if (e.MoveNext())
				{
					co.waitFor = e.Current;
					if (co.waitFor is IEnumerator) co.waitFor = co.owner.StartCoroutine((IEnumerator)co.waitFor);
				}
				else co.done = true;
			}
			catch (Exception e) { co.done = true; Error(e); }
		}

		static bool Ready(object w)
		{
			if (w is WaitForSeconds) return Time.time >= ((WaitForSeconds)w).until;
			if (w is WWW) return ((WWW)w).Done();
			if (w is Coroutine) return ((Coroutine)w).done;
			return true;
		}

		internal static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.owner.destroyed || co.owner.gameObject.destroyed) co.done = true;
				else if (Ready(co.waitFor)) Resume(co);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (var inv in invokes.ToList())
				if (Time.time >= inv.Item3)
				{
					invokes.Remove(inv);
					if (!inv.Item1.destroyed) Call(inv.Item1, inv.Item2, null);
				}
		}

		internal static void Destroy(Object o)
		{
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.Hierarchy().ToList())
				{
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components) c.destroyed = true;
					objects.Remove(t.gameObject);
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			else if (o is Component)
			{
				o.destroyed = true;
				((Component)o).gameObject.components.Remove((Component)o);
			}
		}

		internal static void EndFrame()
		{
			List<Object> q = destroyQueue.ToList();
			destroyQueue.Clear();
			foreach (Object o in q) Destroy(o);
		}
	}
}
