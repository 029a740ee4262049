// Stand-in for the Unity 4 engine (UnityEngine), which can't be had here: a plain object model with
// no rendering and no physics, enough for the game's scripts to run as they do in the player.
// Messages (Awake, OnEnable, Start, Update, ...) are called by name as Unity calls them; the host
// runs the frames and delivers taps and contacts through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		/// <summary>
		/// Only a GameObject is destroyed, and at once; Unity destroys components too and waits
		/// until the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject go = obj as GameObject;
			if (go != null) go.Destroy();
		}

		public static T FindObjectOfType<T>() where T : Component {
			return GameObject.all.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull == bNull : (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return (object)this == other; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (activeInHierarchy && !EngineHost.loading) EngineHost.Enable(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		// Like Unity's default: this object and its active children.
		public T[] GetComponentsInChildren<T>() {
			List<T> found = components.OfType<T>().ToList();
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public void SetActive(bool value) {
			if (value == activeSelf) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy && !EngineHost.loading) EngineHost.Propagate(this, value);
		}

		/// <summary>
		/// A message that no behaviour takes is silently dropped; Unity's SendMessage by default
		/// logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
				if (mb.enabled) EngineHost.Send(mb, methodName, value);
		}

		/// <summary>
		/// Only the whole name matches; Unity also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) {
			return all.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return all.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}

		internal void Destroy() {
			if (destroyed) return;
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			all.Remove(this);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Destroy();
			transform.parent = null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public static void print(object message) { Console.WriteLine(message); }

		public Coroutine StartCoroutine(IEnumerator routine) {
			return EngineHost.Run(new Coroutine { owner = this, body = routine });
		}

		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return EngineHost.Run(new Coroutine { owner = this, body = (IEnumerator)m.Invoke(this, null), name = methodName });
		}

		// As in Unity, only coroutines started by this name stop.
		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in EngineHost.coroutines)
				if (c.owner == this && c.name == methodName) c.done = true;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			EngineHost.invokes.Add(new EngineHost.Invoke { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal string name;
		internal int frame;
		internal float due;
		internal bool done;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable {
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		/// <summary>
		/// Parents' rotation and scale are ignored and the world position is just the sum of local
		/// positions, unlike Unity.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		// Finds a direct child by name, inactive ones too.
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public Transform FindChild(string name) { return Find(name); }

		/// <summary>
		/// Adds the angles to the stored Euler values axis by axis; Unity composes a rotation,
		/// which gives other angles when more than one axis turns.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) {
			Vector3 e = localRotation.eulerAngles + new Vector3(xAngle, yAngle, zAngle);
			localRotation.eulerAngles = new Vector3(e.x % 360, e.y % 360, e.z % 360);
		}

		/// <summary>
		/// Adds straight to localPosition; Unity's Translate by default moves along the object's
		/// own rotated axes.
		/// </summary>
		public void Translate(Vector3 translation) { localPosition += translation; }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	/// <summary>
	/// For the host only: what Unity's player does around the scripts.
	/// </summary>
	public static class EngineHost {
		internal static bool loading;
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invoke> invokes = new List<Invoke>();
		private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static int frameCount;
		private const float EPSILON = 1e-4f;

		/// <summary>The left mouse button is held; and a key pressed for the next frame only.</summary>
		public static bool mouseHeld;
		internal static bool mouseWasHeld;
		public static KeyCode? keyDown;

		internal class Invoke {
			internal MonoBehaviour owner;
			internal string method;
			internal float next, rate;
		}

		/// <summary>
		/// As a scene load does: clears every object, lets build make the new ones, then wakes the
		/// active ones (Awake and OnEnable); Start comes before their first Update.
		/// </summary>
		public static void LoadScene(Action build) {
			foreach (GameObject go in GameObject.all.ToArray()) go.Destroy();
			coroutines.Clear();
			invokes.Clear();
			Application.quitRequested = false;
			loading = true;
			build();
			loading = false;
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parent == null && go.activeSelf) Propagate(go, true);
		}

		/// <summary>Runs one frame of the given length.</summary>
		public static void RunFrame(float deltaTime) {
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> live = GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && Alive(mb)) { mb.started = true; Send(mb, "Start"); }
			Each(live, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && Alive(c.owner) && frameCount >= c.frame && Time.time >= c.due - EPSILON) Step(c);
			coroutines.RemoveAll(c => c.done || !c.owner.gameObject.activeInHierarchy);
			foreach (Invoke i in invokes.ToArray())
				if (Alive(i.owner) && Time.time >= i.next - EPSILON) { i.next += i.rate; Send(i.owner, i.method); }
			Each(live, "LateUpdate");
			mouseWasHeld = mouseHeld;
			keyDown = null;
		}

		private static bool Alive(MonoBehaviour mb) {
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		private static void Each(List<MonoBehaviour> live, string message) {
			foreach (MonoBehaviour mb in live)
				if (Alive(mb)) Send(mb, message);
		}

		internal static Coroutine Run(Coroutine c) {
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		private static void Step(Coroutine c) {
			if (!c.body.MoveNext()) { c.done = true; return; }
			WaitForSeconds wait = c.body.Current as WaitForSeconds;
			c.frame = frameCount + 1;
			c.due = Time.time + (wait == null ? 0 : wait.seconds);
		}

		internal static void Enable(Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (mb.enabled) Send(mb, "OnEnable");
		}

		internal static void Propagate(GameObject go, bool active) {
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) {
				if (active) Enable(mb);
				else if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Propagate(child.gameObject, active);
		}

		internal static void Send(MonoBehaviour mb, string message, params object[] args) {
			MethodInfo m;
			if (!methods.TryGetValue((mb.GetType(), message), out m))
				methods[(mb.GetType(), message)] = m = mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}
	}
}
