// Stand-in for the Unity engine, not Unity's own code: the plain value types and maths that the
// game's scripts call (Vector2, Vector3, Quaternion, Color, Mathf, Random).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 up { get { return new Vector2(0f, 1f); } }
		public static Vector2 down { get { return new Vector2(0f, -1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0f)
		{
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }

		/// <summary>
		/// Equal when closer than 1e-5, as in Unity.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }

		/// <summary>
		/// Moves towards target as a critically damped spring that reaches it in about smoothTime,
		/// over one frame of Time.deltaTime; velocity carries the spring's state between calls.
		/// </summary>
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			float dt = Time.deltaTime;
			smoothTime = Math.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			// Math.Exp gives the exact decay here, where Unity approximates it with a polynomial,
			// so positions drift slightly from Unity's; there is no maxSpeed clamp either.
			float decay = (float)Math.Exp(-omega * dt);
			Vector3 offset = current - target;
			Vector3 temp = (currentVelocity + omega * offset) * dt;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			Vector3 result = target + (offset + temp) * decay;
			// The spring never passes the target.
			if (Dot(target - current, result - target) > 0f)
			{
				result = target;
				currentVelocity = zero;
			}
			return result;
		}

		private static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>
		/// Rotation by z, then x, then y degrees.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			double rad = Math.PI / 360.0;
			double cx = Math.Cos(x * rad), sx = Math.Sin(x * rad);
			double cy = Math.Cos(y * rad), sy = Math.Sin(y * rad);
			double cz = Math.Cos(z * rad), sz = Math.Sin(z * rad);
			return new Quaternion(
				(float)(sx * cy * cz + cx * sy * sz),
				(float)(cx * sy * cz - sx * cy * sz),
				(float)(cx * cy * sz - sx * sy * cz),
				(float)(cx * cy * cz + sx * sy * sz));
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>
		/// From min up to, but not including, max.
		/// </summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}

		/// <summary>
		/// From min to max, both included.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static float value { get { return (float)random.Next(0, (1 << 24) + 1) / (1 << 24); } }
	}
}
