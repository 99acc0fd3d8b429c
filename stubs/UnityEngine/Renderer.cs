// Stand-in for the Unity engine (UnityEngine): Renderer and MeshRenderer, state holders (nothing is drawn).
// bounds is the world box of the object's mesh (MeshFilter) or text (TextMesh); reading material gives the
// renderer its own copy of the shared material, as the engine does.
using System;

namespace UnityEngine
{
public class Renderer : Component
{
	Material[] shared_ = new Material[1];
	bool own_material_;
	public bool enabled { get; set; } = true;
	public int sortingOrder { get; set; }
	public string sortingLayerName { get; set; } = "Default";
	public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }

	public Material sharedMaterial { get { return shared_.Length > 0 ? shared_[0] : null; } set { if (shared_.Length == 0) shared_ = new Material[1]; shared_[0] = value; own_material_ = false; } }
	public Material[] sharedMaterials { get { return (Material[])shared_.Clone(); } set { shared_ = value == null ? new Material[0] : (Material[])value.Clone(); own_material_ = false; } }
	public Material material {
		get {
			if (!own_material_ || sharedMaterial == null) {
				Material m = sharedMaterial;
				sharedMaterial = m == null ? new Material() : new Material(m);
				own_material_ = true;
			}
			return sharedMaterial;
		}
		set { sharedMaterial = value; }
	}

	public Bounds bounds {
		get {
			Transform t = transform;
			Bounds local;
			TextMesh tm = GetComponent<TextMesh>();
			MeshFilter mf = GetComponent<MeshFilter>();
			if (tm != null) local = tm.LocalBounds();
			else if (mf != null && mf.sharedMesh != null) local = mf.sharedMesh.bounds;
			else return new Bounds(t != null ? t.position : Vector3.zero, Vector3.zero);
			if (t == null) return local;
			Vector3 c = local.center, e = local.extents;
			Bounds w = new Bounds(t.TransformPoint(c - e), Vector3.zero);
			for (int i = 1; i < 8; i++)
				w.Encapsulate(t.TransformPoint(c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
			return w;
		}
	}
}

public class MeshRenderer : Renderer { }
}
