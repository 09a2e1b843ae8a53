// Stands in for the Unity engine: its value types and math helpers.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right
		{
			get { return new Vector3(1, 0, 0); }
		}

		public float sqrMagnitude
		{
			get { return x * x + y * y + z * z; }
		}

		public Vector3 normalized
		{
			get
			{
				float length = Mathf.Sqrt(sqrMagnitude);
				// Only a vector of exactly zero length gives the zero vector here; Unity also
				// returns the zero vector for vectors too small to normalize.
				return length > 0 ? new Vector3(x / length, y / length, z / length) : new Vector3();
			}
		}

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>Blends a into b by t, clamped to 0..1.</summary>
		public static Color Lerp(Color a, Color b, float t)
		{
			return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
		}

		public override string ToString()
		{
			return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Sqrt(float f)
		{
			return MathF.Sqrt(f);
		}

		/// <summary>Blends a into b by t, clamped to 0..1.</summary>
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0.0f, 1.0f);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>An integer from min up to but not including max.</summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public enum PrimitiveType
	{
		Plane
	}

	public enum TextureFormat
	{
		RGB24
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		LinuxPlayer
	}
}
