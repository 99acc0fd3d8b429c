// Stand-in for the Unity engine (UnityEngine): Bounds, an axis-aligned box by center and extents (half size).
using System;

namespace UnityEngine
{
public struct Bounds
{
	Vector3 center_, extents_;
	public Bounds(Vector3 center, Vector3 size) { center_ = center; extents_ = size * 0.5f; }

	public Vector3 center { get { return center_; } set { center_ = value; } }
	public Vector3 extents { get { return extents_; } set { extents_ = value; } }
	public Vector3 size { get { return extents_ * 2f; } set { extents_ = value * 0.5f; } }
	public Vector3 min { get { return center_ - extents_; } set { SetMinMax(value, max); } }
	public Vector3 max { get { return center_ + extents_; } set { SetMinMax(min, value); } }
	public void SetMinMax(Vector3 min, Vector3 max) { extents_ = (max - min) * 0.5f; center_ = min + extents_; }

	public bool Contains(Vector3 p)
	{
		Vector3 a = min, b = max;
		return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
	}
	public void Encapsulate(Vector3 p) { SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p)); }
	public void Encapsulate(Bounds b) { Encapsulate(b.center - b.extents); Encapsulate(b.center + b.extents); }
	public void Expand(float amount) { extents_ += new Vector3(amount, amount, amount) * 0.5f; }
	public void Expand(Vector3 amount) { extents_ += amount * 0.5f; }
	public bool Intersects(Bounds b)
	{
		Vector3 a0 = min, a1 = max, b0 = b.min, b1 = b.max;
		return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
	}

	public static bool operator ==(Bounds a, Bounds b) { return a.center_ == b.center_ && a.extents_ == b.extents_; }
	public static bool operator !=(Bounds a, Bounds b) { return !(a == b); }
	public override bool Equals(object o) { return o is Bounds b && center_.Equals(b.center_) && extents_.Equals(b.extents_); }
	public override int GetHashCode() { return center_.GetHashCode() ^ (extents_.GetHashCode() << 2); }
	public override string ToString() { return "Center: " + center_ + ", Extents: " + extents_; }
}
}
