// A stand-in of the Unity engine's value types, Mathf and Random: only the members that the
// scripts and the example call.
namespace UnityEngine {

	public struct Vector2 {

		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Vector3 {

		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Color {

		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a = 1.0f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {

		public static int Max (int a, int b) {
			return System.Math.Max (a, b);
		}

		public static float Floor (float f) {
			return (float)System.Math.Floor (f);
		}

		public static int FloorToInt (float f) {
			return (int)System.Math.Floor (f);
		}

		/// <summary>
		/// 1 for 0 too.
		/// </summary>
		public static float Sign (float f) {
			return f >= 0.0f ? 1.0f : -1.0f;
		}
	}

	public static class Random {

		static System.Random rng = new System.Random ();

		/// <summary>
		/// A seed gives the sequence of System.Random here, not the numbers that Unity's own
		/// generator yields for that seed, so seeded results only repeat within this stub.
		/// </summary>
		public static void InitState (int seed) {
			rng = new System.Random (seed);
		}

		/// <summary>
		/// The max is excluded.
		/// </summary>
		public static int Range (int min, int max) {
			return rng.Next (min, max);
		}
	}
}
