// Stand-in for the Unity engine (UnityEngine): Quaternion, the engine's rotation (Euler order z, then x, then y;
// angles in degrees).
using System;
using System.Globalization;

namespace UnityEngine
{
public struct Quaternion
{
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

	public Vector3 eulerAngles {
		get {
			Quaternion q = this;
			double m12 = 2.0 * (q.y * q.z - q.w * q.x), sx = Math.Max(-1.0, Math.Min(1.0, -m12));
			double ax = Math.Asin(sx), ay, az;
			if (Math.Abs(sx) < 0.999999) {
				ay = Math.Atan2(2.0 * (q.x * q.z + q.w * q.y), 1.0 - 2.0 * (q.x * q.x + q.y * q.y));
				az = Math.Atan2(2.0 * (q.x * q.y + q.w * q.z), 1.0 - 2.0 * (q.x * q.x + q.z * q.z));
			} else {
				ay = Math.Atan2(-2.0 * (q.x * q.z - q.w * q.y), 1.0 - 2.0 * (q.y * q.y + q.z * q.z));
				az = 0.0;
			}
			return new Vector3(Deg(ax), Deg(ay), Deg(az));
		}
		set { this = Euler(value); }
	}
	static float Deg(double r) { double d = r * 180.0 / Math.PI % 360.0; if (d < 0) d += 360.0; float f = (float)d; return f >= 360f ? 0f : f + 0f; }

	public static Quaternion Euler(float x, float y, float z) { return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward); }
	public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		Vector3 a = axis.normalized;
		if (a.sqrMagnitude == 0f) return identity;
		double h = angle * Math.PI / 360.0;
		float s = (float)Math.Sin(h);
		return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(h));
	}
	public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
	public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
	{
		Vector3 f = forward.normalized;
		if (f.sqrMagnitude == 0f) { Debug.Log("Look rotation viewing vector is zero"); return identity; }
		Vector3 r = Vector3.Cross(upwards, f).normalized;
		if (r.sqrMagnitude == 0f) return FromToRotation(Vector3.forward, f);
		Vector3 u = Vector3.Cross(f, r);
		// Rotation matrix with the columns r, u, f.
		float tr = r.x + u.y + f.z;
		if (tr > 0f) {
			float s = (float)Math.Sqrt(tr + 1f) * 2f;
			return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
		}
		if (r.x > u.y && r.x > f.z) {
			float s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
			return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
		}
		if (u.y > f.z) {
			float s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
			return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
		}
		float s2 = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
		return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, 0.25f * s2, (r.y - u.x) / s2);
	}
	public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
	{
		Vector3 a = fromDirection.normalized, b = toDirection.normalized;
		float d = Vector3.Dot(a, b);
		if (d >= 1f - 1E-06f) return identity;
		if (d <= -1f + 1E-06f) {
			// Half turn about any axis at right angles to a.
			Vector3 axis = Vector3.Cross(Vector3.right, a);
			if (axis.sqrMagnitude < 1E-06f) axis = Vector3.Cross(Vector3.up, a);
			return AngleAxis(180f, axis);
		}
		return AngleAxis((float)Math.Acos(d) * Mathf.Rad2Deg, Vector3.Cross(a, b));
	}
	public static Quaternion Inverse(Quaternion q)
	{
		float n = Dot(q, q);
		return n == 0f ? q : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
	}
	public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
	public static float Angle(Quaternion a, Quaternion b)
	{
		float d = Dot(a, b);
		// Unity's Angle returns 0 once the dot passes the same 0.999999 test that == uses. This
		// stub takes the arccosine anyway, so a dot of 0.9999995 gives about 0.1 degrees instead
		// of 0. RotateTowards then slerps in such cases rather than returning to.
		return (float)Math.Acos(Math.Min(Math.Abs(d), 1f)) * 2f * Mathf.Rad2Deg;
	}
	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return SlerpUnclamped(a, b, Mathf.Clamp01(t)); }
	public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
	{
		float d = Dot(a, b);
		if (d < 0f) { d = -d; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
		float ka, kb;
		if (d > 0.9995f) { ka = 1f - t; kb = t; }
		else {
			double th = Math.Acos(d), sn = Math.Sin(th);
			ka = (float)(Math.Sin((1 - t) * th) / sn); kb = (float)(Math.Sin(t * th) / sn);
		}
		Quaternion q = new Quaternion(a.x * ka + b.x * kb, a.y * ka + b.y * kb, a.z * ka + b.z * kb, a.w * ka + b.w * kb);
		float n = (float)Math.Sqrt(Dot(q, q));
		return n > 0f ? new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n) : identity;
	}
	public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
	{
		float angle = Angle(from, to);
		if (angle == 0f) return to;
		return SlerpUnclamped(from, to, Math.Min(1f, maxDegreesDelta / angle));
	}

	public static Quaternion operator *(Quaternion a, Quaternion b)
	{
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = 2f * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}
	public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
	public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

	public override bool Equals(object o) { return o is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w); }
	public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
	public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
}
}
