// Stand-in for the Unity engine, which cannot run here. It holds only the members that the
// mission manager, its start in example/ and the tests call, and the engine's own part: a scene
// of live objects and a frame loop (Engine.Frame) that calls Start, Update and the coroutines and
// carries out Destroy, as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
#pragma warning disable 660, 661 // == and != are the engine's null test; Equals stays by reference
	public class Object {
		public string name;
		internal bool destroyed;

		// As in the engine, an object that has been destroyed compares equal to null.
		public static bool operator ==(Object a, Object b) {
			if (a is null) return b is null || b.destroyed;
			if (b is null) return a.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// Takes effect at the end of the current frame; a second call on the same object does nothing more.
		public static void Destroy(Object obj) { Engine.pending.Add((GameObject)obj); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }

		// Active in the hierarchy and not destroyed.
		internal bool Live { get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.Live); } }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.scene.FirstOrDefault(g => g.tag == tag && g.Live);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print(object message) { Console.WriteLine(message); }

		// Runs the routine at once up to its first yield; the frame loop resumes it from there.
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return FormattableString.Invariant($"({x}, {y}, {z})"); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public override string ToString() { return FormattableString.Invariant($"({x}, {y}, {z}, {w})"); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { int value; return ints.TryGetValue(key, out value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Time {
		public static float timeScale = 1;
	}

	// The engine's own part: the scene and the frame loop.
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static HashSet<GameObject> pending = new HashSet<GameObject>();
		// Scaled game time, which the frame loop advances.
		static float time;
		static List<KeyValuePair<float, IEnumerator>> coroutines = new List<KeyValuePair<float, IEnumerator>>();

		// Drops the current scene and its coroutines, as loading a new scene does.
		public static void NewScene() {
			scene.Clear();
			pending.Clear();
			coroutines.Clear();
		}

		// One frame of the given length in seconds.
		public static void Frame(float length) {
			time += length * Time.timeScale;
			MonoBehaviour[] behaviours = scene.Where(g => g.Live).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours) Call(b, "Update");
			foreach (KeyValuePair<float, IEnumerator> c in coroutines.ToArray()) {
				if (c.Key > time) continue;
				coroutines.Remove(c);
				Resume(c.Value);
			}
			foreach (GameObject g in pending) Remove(g);
			pending.Clear();
		}

		internal static void Resume(IEnumerator routine) {
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			coroutines.Add(new KeyValuePair<float, IEnumerator>(time + (wait == null ? 0 : wait.seconds), routine));
		}

		static void Call(MonoBehaviour b, string method) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke(b, null);
		}

		static void Remove(GameObject g) {
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			scene.Remove(g);
			foreach (Transform child in g.transform.children) Remove(child.gameObject);
		}
	}
}
