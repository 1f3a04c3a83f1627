// Stand-in for the Unity engine's math, time and random types: only the members the game calls.
// Unity's left-handed frame is kept (forward is +z, up is +y); the rotation math hands on to System.Numerics.
using Numerics = System.Numerics;

namespace UnityEngine
{
	/// <summary>
	/// Gives only the vector, rotation, time and random members the game calls. Time.deltaTime is
	/// always the fixed 0.02-second step rather than the real frame time. Random draws from
	/// System.Random, so a seed gives a different sequence than Unity's generator does with the
	/// same seed.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 left => new Vector3(-1f, 0f, 0f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 down => new Vector3(0f, -1f, 0f);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);

		public Vector3 normalized => magnitude > 1E-05f ? this / magnitude : new Vector3();

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 step = target - current;
			return step.magnitude <= maxDistanceDelta ? target : current + step.normalized * maxDistanceDelta;
		}

		internal Numerics.Vector3 Numeric => new Numerics.Vector3(x, y, z);
		internal static Vector3 From(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity => From(Numerics.Quaternion.Identity);

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Numerics.Vector3 f = Numerics.Vector3.Normalize(forward.Numeric);
			Numerics.Vector3 right = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(upwards.Numeric, f));
			Numerics.Vector3 u = Numerics.Vector3.Cross(f, right);
			var m = new Numerics.Matrix4x4(right.X, right.Y, right.Z, 0f, u.X, u.Y, u.Z, 0f, f.X, f.Y, f.Z, 0f, 0f, 0f, 0f, 1f);
			return From(Numerics.Quaternion.CreateFromRotationMatrix(m));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(Numerics.Quaternion.Slerp(a.Numeric, b.Numeric, System.Math.Clamp(t, 0f, 1f)));

		internal static Quaternion Euler(Vector3 degrees) => From(Numerics.Quaternion.CreateFromYawPitchRoll(Rad(degrees.y), Rad(degrees.x), Rad(degrees.z)));

		internal static Quaternion AngleAxis(float degrees, Vector3 axis) => From(Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(axis.Numeric), Rad(degrees)));

		public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Numeric * b.Numeric);
		public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(Numerics.Vector3.Transform(v.Numeric, q.Numeric));

		static float Rad(float degrees) => degrees * (float)System.Math.PI / 180f;
		Numerics.Quaternion Numeric => new Numerics.Quaternion(x, y, z, w);
		static Quaternion From(Numerics.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
	}

	public static class Mathf
	{
		public static float Abs(float f) => System.Math.Abs(f);
	}

	public static class Time
	{
		// Every frame of the stand-in is one fixed step of 0.02 seconds.
		public static float deltaTime => Engine.Step;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) => random = new System.Random(seed);

		public static int Range(int min, int max) => random.Next(min, max);
	}
}
