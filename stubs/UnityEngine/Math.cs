// Stand-in for the Unity engine (UnityEngine): vectors, rotations as Euler angles, rectangles and
// random numbers, with only the members that the game's scripts call.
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

		public static Vector2 operator *(Vector2 v, float d)
		{
			return new Vector2(v.x * d, v.y * d);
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

		public Vector3(float x, float y) : this(x, y, 0f)
		{
		}

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1f, 1f, 1f); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 v, float d)
		{
			return new Vector3(v.x * d, v.y * d, v.z * d);
		}

		// As in the engine, vectors closer than 1e-5 are equal.
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Vector3 v && x == v.x && y == v.y && z == v.z;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y, z);
		}

		/// <summary>Turns a toward b and scales its length between theirs: t = 1 gives b.</summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			float la = a.magnitude, lb = b.magnitude;
			if (la < 1e-6f || lb < 1e-6f)
			{
				return a + (b - a) * t;
			}
			Vector3 ua = a * (1f / la), ub = b * (1f / lb);
			double angle = Math.Acos(Math.Clamp(ua.x * ub.x + ua.y * ub.y + ua.z * ub.z, -1f, 1f));
			Vector3 dir = angle < 1e-6 ? ub : ua * (float)(Math.Sin((1 - t) * angle) / Math.Sin(angle)) + ub * (float)(Math.Sin(t * angle) / Math.Sin(angle));
			return dir * (la + (lb - la) * t);
		}
	}

	/// <summary>Holds the Euler angles in degrees, each kept in 0..360.</summary>
	public struct Quaternion
	{
		/// <summary>
		/// The Euler angles are kept as given, wrapped into 0..360, unlike Unity, whose Quaternion
		/// holds x, y, z and w, so its eulerAngles can return another triple for the same rotation,
		/// such as (80, 180, 180) for Euler(100, 0, 0).
		/// </summary>
		readonly Vector3 angles;

		Quaternion(Vector3 angles)
		{
			this.angles = new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z));
		}

		static float Wrap(float degrees)
		{
			float d = degrees % 360f;
			return d < 0f ? d + 360f : d + 0f;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(Vector3.zero); }
		}

		public Vector3 eulerAngles
		{
			get { return angles; }
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion(new Vector3(x, y, z));
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion(euler);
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

	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		/// <summary>Both ends included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)(rng.Next() / (double)(int.MaxValue - 1));
		}

		/// <summary>The upper end excluded; min when the range is empty.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : rng.Next(min, max);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = rng.NextDouble() * 2 * Math.PI, radius = Math.Sqrt(rng.NextDouble());
				return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
			}
		}
	}
}
