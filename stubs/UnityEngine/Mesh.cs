// Stand-in for the Unity engine (UnityEngine): Mesh and MeshFilter, state holders for vertex data. The array
// properties hand out and take copies, as the engine's do.
using System;

namespace UnityEngine
{
public class Mesh : Object
{
	Vector3[] vertices_ = new Vector3[0], normals_ = new Vector3[0];
	Vector4[] tangents_ = new Vector4[0];
	Vector2[] uv_ = new Vector2[0], uv2_ = new Vector2[0];
	Color32[] colors_ = new Color32[0];
	int[] triangles_ = new int[0];

	public Bounds bounds { get; set; }
	public int vertexCount { get { return vertices_.Length; } }
	public Vector3[] vertices { get { return (Vector3[])vertices_.Clone(); } set { vertices_ = Copy(value); } }
	public Vector3[] normals { get { return (Vector3[])normals_.Clone(); } set { normals_ = Copy(value); } }
	public Vector4[] tangents { get { return (Vector4[])tangents_.Clone(); } set { tangents_ = Copy(value); } }
	public Vector2[] uv { get { return (Vector2[])uv_.Clone(); } set { uv_ = Copy(value); } }
	public Vector2[] uv2 { get { return (Vector2[])uv2_.Clone(); } set { uv2_ = Copy(value); } }
	public Color32[] colors32 { get { return (Color32[])colors_.Clone(); } set { colors_ = Copy(value); } }
	public Color[] colors {
		get { return Array.ConvertAll(colors_, c => (Color)c); }
		set { colors_ = value == null ? new Color32[0] : Array.ConvertAll(value, c => (Color32)c); }
	}
	public int[] triangles { get { return (int[])triangles_.Clone(); } set { triangles_ = Copy(value); } }
	static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

	public void Clear() { Clear(true); }
	public void Clear(bool keepVertexLayout)
	{
		vertices_ = new Vector3[0]; normals_ = new Vector3[0]; tangents_ = new Vector4[0];
		uv_ = new Vector2[0]; uv2_ = new Vector2[0]; colors_ = new Color32[0]; triangles_ = new int[0];
		bounds = new Bounds();
	}
	public void RecalculateBounds()
	{
		if (vertices_.Length == 0) { bounds = new Bounds(); return; }
		Bounds b = new Bounds(vertices_[0], Vector3.zero);
		foreach (Vector3 v in vertices_) b.Encapsulate(v);
		bounds = b;
	}
	public void MarkDynamic() { }
}

public class MeshFilter : Component
{
	public Mesh sharedMesh { get; set; }
	public Mesh mesh {
		// In Unity, the first read of mesh copies the shared mesh and gives the filter its own
		// mesh. This stub hands back the shared mesh itself, so an edit shows on every filter that
		// holds it.
		get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
		set { sharedMesh = value; }
	}
}
}
