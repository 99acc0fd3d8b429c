// Stand-in for the Unity engine (UnityEngine): Transform, the place of a GameObject in its tree (parent,
// children) and in space: local position, rotation and scale, composed through the parents for the world
// values. The few rotation sums it needs are done here on the plain x/y/z/w fields.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public enum Space { World, Self }

/// <summary>
/// Unity's Transform also offers matrices, TransformVector and SetPositionAndRotation, among
/// others; this stub holds only the members below.
/// </summary>
public class Transform : Component, IEnumerable
{
	internal Transform parent_;
	internal readonly List<Transform> children_ = new List<Transform>();
	internal Vector3 local_position_;
	internal Quaternion local_rotation_ = new Quaternion { w = 1f };
	internal Vector3 local_scale_ = new Vector3 { x = 1f, y = 1f, z = 1f };
	public bool hasChanged = true;

	public Transform parent { get { return parent_; } set { SetParent(value, true); } }
	public Transform root { get { Transform t = this; while (t.parent_ != null) t = t.parent_; return t; } }
	public int childCount { get { return children_.Count; } }
	public Transform GetChild(int index) { return children_[index]; }
	/// <summary>
	/// The loop runs over a copy taken at the start, so reparenting or destroying children inside a
	/// foreach still visits every original child, while Unity's enumerator reads the live child
	/// list by index.
	/// </summary>
	public IEnumerator GetEnumerator() { return children_.ToArray().GetEnumerator(); }
	public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parent_) if (t == p) return true; return false; }
	public int GetSiblingIndex() { return parent_ == null ? 0 : parent_.children_.IndexOf(this); }
	/// <summary>
	/// A transform with no parent keeps no order here: its index reads 0 and moves are ignored,
	/// while Unity orders root objects within their scene.
	/// </summary>
	public void SetSiblingIndex(int i) { if (parent_ == null) return; parent_.children_.Remove(this); parent_.children_.Insert(Math.Max(0, Math.Min(i, parent_.children_.Count)), this); }
	public void SetAsFirstSibling() { SetSiblingIndex(0); }
	public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
	public void DetachChildren() { foreach (Transform c in children_.ToArray()) c.SetParent(null, true); }

	public Transform Find(string name)
	{
		Transform t = this;
		foreach (string part in name.Split('/')) {
			if (part.Length == 0) continue;
			Transform next = null;
			foreach (Transform c in t.children_) if (!c.destroyed_ && c.name == part) { next = c; break; }
			if (next == null) return null;
			t = next;
		}
		return t;
	}
	public Transform FindChild(string name) { return Find(name); }

	public void SetParent(Transform p) { SetParent(p, true); }
	public void SetParent(Transform p, bool worldPositionStays)
	{
		if (p == parent_ || (p != null && p.IsChildOf(this))) return;
		Vector3 pos = position, scale = lossyScale;
		Quaternion rot = rotation;
		bool was = gameObject.activeInHierarchy;
		if (parent_ != null) parent_.children_.Remove(this);
		parent_ = p;
		if (p != null) p.children_.Add(this);
		if (worldPositionStays) {
			position = pos; rotation = rot;
			Vector3 ps = p == null ? One : p.lossyScale;
			local_scale_ = V(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
		}
		hasChanged = true;
		bool now = gameObject.activeInHierarchy;
		if (was != now) EngineLoop.HierarchyActiveChanged(gameObject, now);
	}

	public Vector3 localPosition { get { return local_position_; } set { local_position_ = value; hasChanged = true; } }
	public Quaternion localRotation { get { return local_rotation_; } set { local_rotation_ = value; hasChanged = true; } }
	public Vector3 localScale { get { return local_scale_; } set { local_scale_ = value; hasChanged = true; } }
	public Vector3 position {
		get { return parent_ == null ? local_position_ : parent_.TransformPoint(local_position_); }
		set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
	}
	public Quaternion rotation {
		get { return parent_ == null ? local_rotation_ : Mul(parent_.rotation, local_rotation_); }
		set { localRotation = parent_ == null ? value : Mul(Inv(parent_.rotation), value); }
	}
	public Vector3 lossyScale {
		get { Vector3 s = local_scale_; if (parent_ == null) return s; Vector3 p = parent_.lossyScale; return V(s.x * p.x, s.y * p.y, s.z * p.z); }
	}
	public Vector3 eulerAngles { get { return ToEuler(rotation); } set { rotation = FromEuler(value); } }
	public Vector3 localEulerAngles { get { return ToEuler(local_rotation_); } set { localRotation = FromEuler(value); } }
	public Vector3 right { get { return Rot(rotation, V(1, 0, 0)); } }
	public Vector3 up { get { return Rot(rotation, V(0, 1, 0)); } }
	public Vector3 forward { get { return Rot(rotation, V(0, 0, 1)); } }

	public Vector3 TransformPoint(Vector3 p)
	{
		Vector3 s = local_scale_, r = Rot(local_rotation_, V(p.x * s.x, p.y * s.y, p.z * s.z));
		Vector3 l = V(r.x + local_position_.x, r.y + local_position_.y, r.z + local_position_.z);
		return parent_ == null ? l : parent_.TransformPoint(l);
	}
	public Vector3 InverseTransformPoint(Vector3 p)
	{
		Vector3 l = parent_ == null ? p : parent_.InverseTransformPoint(p);
		Vector3 r = Rot(Inv(local_rotation_), V(l.x - local_position_.x, l.y - local_position_.y, l.z - local_position_.z));
		return V(Div(r.x, local_scale_.x), Div(r.y, local_scale_.y), Div(r.z, local_scale_.z));
	}
	public Vector3 TransformDirection(Vector3 d) { return Rot(rotation, d); }
	public Vector3 InverseTransformDirection(Vector3 d) { return Rot(Inv(rotation), d); }

	public void Translate(Vector3 t) { Translate(t, Space.Self); }
	public void Translate(Vector3 t, Space relativeTo)
	{
		if (relativeTo == Space.Self) t = TransformDirection(t);
		Vector3 p = position; position = V(p.x + t.x, p.y + t.y, p.z + t.z);
	}
	public void Translate(Vector3 t, Transform relativeTo)
	{
		if (relativeTo != null) t = relativeTo.TransformDirection(t);
		Vector3 p = position; position = V(p.x + t.x, p.y + t.y, p.z + t.z);
	}
	public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
	public void Rotate(Vector3 eulers, Space relativeTo)
	{
		Quaternion q = FromEuler(eulers);
		if (relativeTo == Space.Self) localRotation = Mul(local_rotation_, q);
		else rotation = Mul(q, rotation);
	}
	public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
	public void Rotate(Vector3 axis, float angle, Space relativeTo)
	{
		if (relativeTo == Space.Self) axis = TransformDirection(axis);
		rotation = Mul(AxisAngle(axis, angle), rotation);
	}
	public void RotateAround(Vector3 point, Vector3 axis, float angle)
	{
		Quaternion q = AxisAngle(axis, angle);
		Vector3 p = position, d = Rot(q, V(p.x - point.x, p.y - point.y, p.z - point.z));
		position = V(point.x + d.x, point.y + d.y, point.z + d.z);
		rotation = Mul(q, rotation);
	}
	public void LookAt(Transform target) { LookAt(target.position, V(0, 1, 0)); }
	public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
	public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, V(0, 1, 0)); }
	public void LookAt(Vector3 worldPosition, Vector3 worldUp)
	{
		Vector3 p = position, f = Norm(V(worldPosition.x - p.x, worldPosition.y - p.y, worldPosition.z - p.z));
		if (f.x == 0 && f.y == 0 && f.z == 0) return;
		Vector3 r = Norm(Cross(worldUp, f));
		if (r.x == 0 && r.y == 0 && r.z == 0) r = Norm(Cross(V(1, 0, 0), f));
		Vector3 u = Cross(f, r);
		// rotation matrix with columns r, u, f
		float m00 = r.x, m11 = u.y, m22 = f.z, tr = m00 + m11 + m22;
		Quaternion q;
		if (tr > 0) { float s = (float)Math.Sqrt(tr + 1) * 2; q = new Quaternion { w = 0.25f * s, x = (u.z - f.y) / s, y = (f.x - r.z) / s, z = (r.y - u.x) / s }; }
		else if (m00 > m11 && m00 > m22) { float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2; q = new Quaternion { w = (u.z - f.y) / s, x = 0.25f * s, y = (u.x + r.y) / s, z = (f.x + r.z) / s }; }
		else if (m11 > m22) { float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2; q = new Quaternion { w = (f.x - r.z) / s, x = (u.x + r.y) / s, y = 0.25f * s, z = (f.y + u.z) / s }; }
		else { float s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2; q = new Quaternion { w = (r.y - u.x) / s, x = (f.x + r.z) / s, y = (f.y + u.z) / s, z = 0.25f * s }; }
		rotation = q;
	}

	// --- small sums on the fields
	static readonly Vector3 One = new Vector3 { x = 1f, y = 1f, z = 1f };
	static Vector3 V(float x, float y, float z) { return new Vector3 { x = x, y = y, z = z }; }
	static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
	static Vector3 Cross(Vector3 a, Vector3 b) { return V(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	static Vector3 Norm(Vector3 a) { float m = (float)Math.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z); return m < 1e-6f ? V(0, 0, 0) : V(a.x / m, a.y / m, a.z / m); }
	static Quaternion Mul(Quaternion a, Quaternion b)
	{
		return new Quaternion {
			x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			y = a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			z = a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z };
	}
	static Quaternion Inv(Quaternion q)
	{
		float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
		if (n == 0f) return new Quaternion { w = 1f };
		return new Quaternion { x = -q.x / n, y = -q.y / n, z = -q.z / n, w = q.w / n };
	}
	static Vector3 Rot(Quaternion q, Vector3 v)
	{
		if (q.x == 0 && q.y == 0 && q.z == 0 && q.w == 0) q.w = 1f;
		Vector3 u = V(q.x, q.y, q.z), t = Cross(u, v);
		t = V(2 * t.x, 2 * t.y, 2 * t.z);
		Vector3 c = Cross(u, t);
		return V(v.x + q.w * t.x + c.x, v.y + q.w * t.y + c.y, v.z + q.w * t.z + c.z);
	}
	static Quaternion AxisAngle(Vector3 axis, float deg)
	{
		Vector3 a = Norm(axis);
		double h = deg * Math.PI / 360.0;
		float s = (float)Math.Sin(h);
		return new Quaternion { x = a.x * s, y = a.y * s, z = a.z * s, w = (float)Math.Cos(h) };
	}
	// Rotation order of the engine: z, then x, then y.
	static Quaternion FromEuler(Vector3 e)
	{
		Quaternion qx = AxisAngle(V(1, 0, 0), e.x), qy = AxisAngle(V(0, 1, 0), e.y), qz = AxisAngle(V(0, 0, 1), e.z);
		return Mul(Mul(qy, qx), qz);
	}
	static Vector3 ToEuler(Quaternion q)
	{
		if (q.x == 0 && q.y == 0 && q.z == 0 && q.w == 0) q.w = 1f;
		double m12 = 2 * (q.y * q.z - q.w * q.x), sx = Math.Max(-1.0, Math.Min(1.0, -m12));
		double x = Math.Asin(sx), y, z;
		if (Math.Abs(sx) < 0.99999) {
			y = Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y));
			z = Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z));
		} else {
			y = Math.Atan2(-2 * (q.x * q.z - q.w * q.y), 1 - 2 * (q.y * q.y + q.z * q.z));
			z = 0;
		}
		return V(Deg(x), Deg(y), Deg(z));
	}
	static float Deg(double r) { float d = (float)(r * 180.0 / Math.PI) % 360f; if (d < 0) d += 360f; return d + 0f; }
}
}
