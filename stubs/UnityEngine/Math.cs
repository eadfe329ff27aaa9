// Stand-in for Unity's math types: Vector2, Vector3, Color, Mathf, Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }

		public static float Distance (Vector2 a, Vector2 b) {
			return (a - b).magnitude;
		}

		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta) {
			Vector2 offset = target - current;
			float distance = offset.magnitude;
			if (distance <= maxDistanceDelta || distance == 0f) {
				return target;
			}
			return current + offset * (maxDistanceDelta / distance);
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3 (1f, 1f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { return Normalize (this); } }

		public static Vector3 Normalize (Vector3 v) {
			float length = v.magnitude;
			return length > 1e-5f ? v / length : zero;
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 Scale (Vector3 a, Vector3 b) {
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1f, 1f, 1f, 1f); } }
		public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f, 1f); } }

		/// <summary>
		/// Unlike Unity, whose Color.Lerp clamps t to 0..1, this stub extrapolates: t = 2 from
		/// black to white gives 2 in each channel.
		/// </summary>
		public static Color Lerp (Color from, Color to, float t) {
			return new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Floor (float f) { return (float)Math.Floor (f); }
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
		public static float Abs (float f) { return Math.Abs (f); }
		public static int Min (int a, int b) { return Math.Min (a, b); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01 (float value) { return Clamp (value, 0f, 1f); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }

		public static float PingPong (float t, float length) {
			float cycle = t - Floor (t / (length * 2f)) * length * 2f;
			return length - Abs (cycle - length);
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random ();

		public static int Range (int min, int max) {
			return max <= min ? min : generator.Next (min, max);
		}

		/// <summary>
		/// Here max is never returned, as NextDouble stays below 1; Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range (float min, float max) {
			return min + (float)generator.NextDouble () * (max - min);
		}
	}
}
