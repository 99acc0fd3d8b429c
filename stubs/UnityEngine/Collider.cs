// Stand-in for the Unity engine (UnityEngine): colliders, state holders of their shape (no physics runs).
// Physics2D.OverlapPoint finds an active, enabled 2D box that holds the point.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class Collider : Component
{
	public bool enabled { get; set; } = true;
	public bool isTrigger { get; set; }
}
public class BoxCollider : Collider
{
	public Vector3 size { get; set; } = Vector3.one;
	public Vector3 center { get; set; }
}

public class Collider2D : Behaviour
{
	public bool isTrigger { get; set; }
	/// <summary>
	/// Only BoxCollider2D overrides this, so other 2D shapes never hold a point in this stub; Unity
	/// tests each collider's own shape.
	/// </summary>
	public virtual bool OverlapPoint(Vector2 point) { return false; }
}
public class BoxCollider2D : Collider2D
{
	public Vector2 size { get; set; } = Vector2.one;
	public Vector2 center { get; set; }
	public Vector2 offset { get { return center; } set { center = value; } }
	public override bool OverlapPoint(Vector2 point)
	{
		Transform t = transform;
		Vector3 l = t != null ? t.InverseTransformPoint(new Vector3(point.x, point.y, t.position.z)) : (Vector3)point;
		Vector2 c = center, h = size * 0.5f;
		return Math.Abs(l.x - c.x) <= Math.Abs(h.x) && Math.Abs(l.y - c.y) <= Math.Abs(h.y);
	}
}

public static class Physics2D
{
	public const int DefaultRaycastLayers = -5;
	public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, DefaultRaycastLayers); }
	public static Collider2D OverlapPoint(Vector2 point, int layerMask)
	{
		foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(point)) return c;
		return null;
	}
}
}
