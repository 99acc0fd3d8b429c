// Stand-in for the Unity engine (UnityEngine): Rect, a rectangle by x, y, width and height (y grows upward;
// xMin/xMax/yMin/yMax setters move one edge and keep the other).
using System;
using System.Globalization;

namespace UnityEngine
{
public struct Rect
{
	float x_, y_, w_, h_;
	public Rect(float x, float y, float width, float height) { x_ = x; y_ = y; w_ = width; h_ = height; }
	public Rect(Vector2 position, Vector2 size) { x_ = position.x; y_ = position.y; w_ = size.x; h_ = size.y; }
	public Rect(Rect source) { this = source; }
	public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) { return new Rect(xmin, ymin, xmax - xmin, ymax - ymin); }

	public float x { get { return x_; } set { x_ = value; } }
	public float y { get { return y_; } set { y_ = value; } }
	public float width { get { return w_; } set { w_ = value; } }
	public float height { get { return h_; } set { h_ = value; } }
	public Vector2 position { get { return new Vector2(x_, y_); } set { x_ = value.x; y_ = value.y; } }
	public Vector2 size { get { return new Vector2(w_, h_); } set { w_ = value.x; h_ = value.y; } }
	public Vector2 center { get { return new Vector2(x_ + w_ / 2f, y_ + h_ / 2f); } set { x_ = value.x - w_ / 2f; y_ = value.y - h_ / 2f; } }
	public Vector2 min { get { return new Vector2(xMin, yMin); } set { xMin = value.x; yMin = value.y; } }
	public Vector2 max { get { return new Vector2(xMax, yMax); } set { xMax = value.x; yMax = value.y; } }
	public float xMin { get { return x_; } set { float xm = xMax; x_ = value; w_ = xm - x_; } }
	public float yMin { get { return y_; } set { float ym = yMax; y_ = value; h_ = ym - y_; } }
	public float xMax { get { return w_ + x_; } set { w_ = value - x_; } }
	public float yMax { get { return h_ + y_; } set { h_ = value - y_; } }

	public bool Contains(Vector2 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
	public bool Contains(Vector3 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
	public bool Overlaps(Rect o) { return o.xMax > xMin && o.xMin < xMax && o.yMax > yMin && o.yMin < yMax; }

	public static bool operator ==(Rect a, Rect b) { return a.x_ == b.x_ && a.y_ == b.y_ && a.w_ == b.w_ && a.h_ == b.h_; }
	public static bool operator !=(Rect a, Rect b) { return !(a == b); }
	public override bool Equals(object o) { return o is Rect r && this == r; }
	public override int GetHashCode() { return x_.GetHashCode() ^ (w_.GetHashCode() << 2) ^ (y_.GetHashCode() >> 2) ^ (h_.GetHashCode() >> 1); }
	public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x_, y_, w_, h_); }
}
}
