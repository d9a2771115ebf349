// Stand-in for the Unity engine, which cannot be had here: the level's objects, their scripts and the
// frame loop, with only the members that src/ and the example call. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static void Destroy(GameObject g) {
			GameObject.level.Remove(g);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var g = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			g.transform.position = position;
			g.components = original.components.Select(c => c.CopyTo(g)).ToList();
			return g;
		}
	}

	public class GameObject : Object {
		// the objects of the level now loaded; a prefab is taken out of it
		public static List<GameObject> level = new List<GameObject>();
		public string tag;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			level.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag) => level.Find(g => g.tag == tag && g.activeInHierarchy);
	}

	public class Transform {
		public GameObject gameObject;
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// a point given in this transform's space, in the level's
		Vector3 World(Vector3 p) {
			var q = localPosition + new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			return parent == null ? q : parent.World(q);
		}

		Vector3 Local(Vector3 w) {
			var q = (parent == null ? w : parent.Local(w)) - localPosition;
			return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.World(localPosition);
			set => localPosition = parent == null ? value : parent.Local(value);
		}

		public void Translate(Vector3 v) {
			position += v;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject g) {
			var c = (Component)MemberwiseClone();
			c.gameObject = g;
			c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		// the running coroutines, each with the game time at which it goes on
		internal static List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();

		public static void print(object message) {
			Console.WriteLine(message);
		}

		public void StartCoroutine(string methodName) {
			Resume((IEnumerator)Call(methodName));
		}

		internal object Call(string method) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

		internal static void Resume(IEnumerator routine) {
			if(routine.MoveNext()){
				routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Camera : Component {
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	// There is no speaker: what would be heard is written to the console.
	public class AudioSource : Component {
		public void Play() {
			Console.WriteLine($"[sound] {gameObject.name} starts");
		}

		public void Stop() {
			Console.WriteLine($"[sound] {gameObject.name} stops");
		}

		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine($"[sound] {clip.name}");
		}
	}

	// a blank placeholder: a clip is its name
	public class AudioClip : Object {
	}

	public static class Application {
		// the levels of the build by name, each with what lays it out
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static string next;

		// As in Unity, the level is built afresh when the next frame begins.
		public static void LoadLevel(string name) {
			next = name;
		}

		// The host's part: one frame of dt seconds in which the keys went down.
		public static void RunFrame(float dt, params KeyCode[] keys) {
			if(next != null){
				GameObject.level.Clear();
				MonoBehaviour.routines.Clear();
				levels[next]();
				next = null;
			}
			Time.deltaTime = dt;
			Time.time += dt;
			Input.down = keys;
			var live = GameObject.level.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach(var b in live.Where(b => !b.started)){
				b.started = true;
				b.Call("Start");
			}
			foreach(var b in live){
				b.Call("Update");
			}
			foreach(var r in MonoBehaviour.routines.ToList()){
				if(r.at <= Time.time){
					MonoBehaviour.routines.Remove(r);
					MonoBehaviour.Resume(r.routine);
				}
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Color color;
	}
}
