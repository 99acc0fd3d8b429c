// Stand-in for the Unity engine (UnityEngine): Vector3, the engine's 3D vector with its operators and helpers.
using System;
using System.Globalization;

namespace UnityEngine
{
/// <summary>
/// A 3D float vector with the engine's arithmetic, including a critically damped SmoothDamp that
/// clamps the step to maxSpeed times smoothTime and, on overshooting the target, returns the target
/// itself with the velocity reset to zero.
/// </summary>
public struct Vector3
{
	public const float kEpsilon = 1E-05f;
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }

	public float this[int i] {
		get { switch (i) { case 0: return x; case 1: return y; case 2: return z; default: throw new IndexOutOfRangeException("Invalid Vector3 index!"); } }
		set { switch (i) { case 0: x = value; break; case 1: y = value; break; case 2: z = value; break; default: throw new IndexOutOfRangeException("Invalid Vector3 index!"); } }
	}
	public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
	public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
	public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
	public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
	public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
	public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
	public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
	public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public Vector3 normalized { get { return Normalize(this); } }
	public void Normalize() { this = Normalize(this); }
	public static Vector3 Normalize(Vector3 v) { float m = v.magnitude; return m > kEpsilon ? v / m : zero; }
	public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }

	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
	public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
	public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
	{
		Vector3 a = target - current;
		float m = a.magnitude;
		if (m <= maxDistanceDelta || m == 0f) return target;
		return current + a / m * maxDistanceDelta;
	}
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
	{
		return SmoothDamp(current, target, ref currentVelocity, smoothTime, float.PositiveInfinity, Time.deltaTime);
	}
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
	{
		// Critically damped spring, the engine's SmoothDamp.
		smoothTime = Math.Max(0.0001f, smoothTime);
		float omega = 2f / smoothTime, k = omega * deltaTime;
		float e = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
		Vector3 original = target;
		Vector3 change = ClampMagnitude(current - target, maxSpeed * smoothTime);
		target = current - change;
		Vector3 temp = (currentVelocity + omega * change) * deltaTime;
		currentVelocity = (currentVelocity - omega * temp) * e;
		Vector3 output = target + (change + temp) * e;
		if (Dot(original - current, output - original) > 0f) {
			output = original;
			currentVelocity = deltaTime > 0f ? (output - original) / deltaTime : zero;
		}
		return output;
	}
	public static Vector3 ClampMagnitude(Vector3 v, float maxLength) { return v.sqrMagnitude > maxLength * maxLength ? v.normalized * maxLength : v; }
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	public void Scale(Vector3 s) { x *= s.x; y *= s.y; z *= s.z; }
	public static float Angle(Vector3 from, Vector3 to) { return (float)Math.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f)) * Mathf.Rad2Deg; }
	public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
	public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

	public override bool Equals(object o) { return o is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z); }
	public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
	public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	public string ToString(string format)
	{
		return "(" + x.ToString(format, CultureInfo.InvariantCulture) + ", " + y.ToString(format, CultureInfo.InvariantCulture) + ", " + z.ToString(format, CultureInfo.InvariantCulture) + ")";
	}
}
}
