// A stand-in of the Unity engine, which can't be had here: only the members that the scripts, the
// new classes and the example call, with the engine's semantics where the scripts rely on them.
// Engine is the stand-in's own player loop, which the example drives.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public string name;

		/// <summary>
		/// Copies the components and their fields.
		/// </summary>
		public static GameObject Instantiate (GameObject original) {
			GameObject o = new GameObject (original.name + "(Clone)");
			o.tag = original.tag;
			o.transform.position = original.transform.position;
			foreach (Component c in original.comps) {
				Component copy = (Component)c.MemberwiseClone ();
				copy.gameObject = o;
				o.comps.Add (copy);
			}
			return o;
		}

		/// <summary>
		/// Takes effect at the end of the frame, children included.
		/// </summary>
		public static void Destroy (GameObject obj) {
			obj.dead = true;
			for (int i = 0; i < obj.transform.childCount; i++) {
				Destroy (obj.transform.GetChild (i).gameObject);
			}
		}

		public static void DontDestroyOnLoad (GameObject target) {
			target.kept = true;
		}
	}

	public class GameObject : Object {

		/// <summary>
		/// The scene's objects in the order they were made; prefabs are not among them.
		/// </summary>
		static public List<GameObject> all = new List<GameObject> ();
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> comps = new List<Component> ();
		internal bool dead;
		internal bool kept;
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			all.Add (this);
		}

		/// <summary>
		/// Sees active objects only.
		/// </summary>
		public static GameObject Find (string name) {
			return all.Find (o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// Finds subclasses too.
		/// </summary>
		public T GetComponent<T> () where T : class {
			return comps.Find (c => c is T) as T;
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			comps.Add (c);
			return c;
		}

		public void SetActive (bool value) {
			active = value;
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {

		internal bool started;
	}

	public class Transform : Component {

		Vector3 local;
		Transform up;
		List<Transform> kids = new List<Transform> ();

		public Vector3 position {
			get { return up == null ? local : up.position + local; }
			set { local = up == null ? value : value - up.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position;
				if (up != null) up.kids.Remove (this);
				up = value;
				if (up != null) up.kids.Add (this);
				position = p;
			}
		}

		public int childCount {
			get { return kids.Count; }
		}

		public Transform GetChild (int index) {
			return kids [index];
		}
	}

	public static class Application {

		/// <summary>
		/// Takes effect at the end of the frame and keeps only the DontDestroyOnLoad objects.
		/// </summary>
		public static void LoadLevel (string name) {
			Engine.next = name;
		}
	}

	public static class Resources {

		static Dictionary<string, Object> saved = new Dictionary<string, Object> ();

		public static Object Load (string path) {
			return saved.GetValueOrDefault (path);
		}

		/// <summary>
		/// The stand-in's own: takes a prefab out of the scene and keeps it for Load.
		/// </summary>
		public static void Register (string path, GameObject prefab) {
			GameObject.all.Remove (prefab);
			saved [path] = prefab;
		}
	}

	/// <summary>
	/// The stand-in's own player loop, in place of the engine's.
	/// </summary>
	public static class Engine {

		/// <summary>
		/// Makes the objects of the scene that it is given by name.
		/// </summary>
		static public System.Action<string> build;
		static internal string next;
		static internal string scene;

		public static void Load (string name) {
			GameObject.all.RemoveAll (o => !o.kept);
			scene = name;
			build (name);
		}

		/// <summary>
		/// Start once before an object's first Update, Update for each active object, then the
		/// frame's destroys and scene load.
		/// </summary>
		public static void Frame () {
			List<MonoBehaviour> live = new List<MonoBehaviour> ();
			foreach (GameObject o in GameObject.all) {
				if (o.activeInHierarchy) live.AddRange (o.comps.FindAll (c => c is MonoBehaviour).ConvertAll (c => (MonoBehaviour)c));
			}
			foreach (MonoBehaviour b in live.FindAll (b => !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (MonoBehaviour b in live) {
				Call (b, "Update");
			}
			Input.down = false;
			foreach (GameObject o in GameObject.all.FindAll (o => o.dead)) {
				o.transform.parent = null;
				GameObject.all.Remove (o);
			}
			if (next != null) {
				string name = next;
				next = null;
				Load (name);
			}
		}

		/// <summary>
		/// One frame with the mouse pressed at a point.
		/// </summary>
		public static void Click (Vector3 point) {
			Input.mousePosition = point;
			Input.down = true;
			Frame ();
		}

		static void Call (MonoBehaviour b, string method) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (b, null);
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {

		public string name;
	}

	public static class SceneManager {

		public static Scene GetActiveScene () {
			return new Scene { name = Engine.scene };
		}
	}
}
