// A stand-in of the Unity engine's sprites, physics, camera, input, audio and UI text: no renderer
// and no audio device, so sprites, colours, sizes and clips are data that the example reads. Only
// the members that the scripts, the new classes and the example call.
using System.Collections.Generic;

namespace UnityEngine {

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {

		public Sprite sprite;
		public Color color = new Color (1.0f, 1.0f, 1.0f);
		public Vector2 size;
		public bool flipX;
		public int sortingOrder;
	}

	public class Collider2D : Component {
	}

	public class BoxCollider2D : Collider2D {

		public Vector2 size;
	}

	public static class Physics2D {

		/// <summary>
		/// The first active collider whose box holds the point.
		/// </summary>
		public static Collider2D OverlapPoint (Vector2 point) {
			foreach (GameObject o in GameObject.all) {
				BoxCollider2D c = o.GetComponent<BoxCollider2D> ();
				Vector3 p = o.transform.position;
				if (c != null && o.activeInHierarchy && System.Math.Abs (point.x - p.x) * 2 <= c.size.x && System.Math.Abs (point.y - p.y) * 2 <= c.size.y) return c;
			}
			return null;
		}
	}

	public class Camera : Component {

		/// <summary>
		/// The active camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get { GameObject o = GameObject.all.Find (g => g.tag == "MainCamera" && g.activeInHierarchy); return o == null ? null : o.GetComponent<Camera> (); }
		}

		/// <summary>
		/// The stand-in's screen is measured in world units.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return position;
		}
	}

	public static class Input {

		public static Vector3 mousePosition;
		internal static bool down;

		/// <summary>
		/// True only in the frame of the click.
		/// </summary>
		public static bool GetMouseButtonDown (int button) {
			return down && button == 0;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {

		/// <summary>
		/// The stand-in's own: what was heard, in order, for the example to tell.
		/// </summary>
		public static List<string> log = new List<string> ();
		public AudioClip clip;
		public float volume;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
			log.Add ("start " + clip.name + (loop ? " looped" : ""));
		}

		public void Stop () {
			if (isPlaying) log.Add ("stop " + clip.name);
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip, float volumeScale) {
			log.Add ("play " + clip.name);
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {

		public string text = "";
	}
}
