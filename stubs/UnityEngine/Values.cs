// Stand-in for the Unity engine, which cannot be had here: its values, time, keys and random numbers,
// with only the members that src/ and the example call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 left => new Vector2(-1, 0);

		public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static float Distance(Vector3 a, Vector3 b) {
			var d = a - b;
			return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	// Only the alpha is kept, as nothing is drawn.
	public struct Color {
		public float a;

		public Color(float r, float g, float b, float a) {
			this.a = a;
		}
	}

	public static class Mathf {
		public const float PI = MathF.PI;

		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	public static class Random {
		static System.Random rng = new System.Random();

		/// <summary>
		/// Unlike Unity, where the float Range can return max itself, this stub stays below max,
		/// since NextDouble is under 1.
		/// </summary>
		public static int Range(int min, int max) => rng.Next(min, max);

		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class Time {
		public static float deltaTime;
		internal static float time;
	}

	public enum KeyCode { Space, Escape }

	public static class Input {
		internal static KeyCode[] down = { };

		public static bool GetKeyDown(KeyCode key) => Array.IndexOf(down, key) >= 0;
	}
}
