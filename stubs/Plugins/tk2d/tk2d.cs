// Stand-in for 2D Toolkit (tk2d) sprites: written from the callers in src/, not the real library.
// Sprites keep their collection, sprite id, color, scale, dimensions and clip rectangles and look
// sprite names up in their collection's definitions. Nothing is drawn: the geometry hooks that
// src/AngleClippedSprite.cs overrides do nothing here. A sprite comes with its MeshRenderer, as in
// the library.
using System;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
	// Corners in the order left bottom, right bottom, left top, right top.
	public Vector3[] positions;
	public Vector2[] uvs;
	public Vector3[] normals = new Vector3[0];
	public Vector4[] tangents = new Vector4[0];
	// Center and size of the sprite, trimmed and untrimmed.
	public Vector3[] boundsData, untrimmedBoundsData;
	public Vector2 texelSize;
	public bool complexGeometry;
	public Material materialInst;

	public Bounds GetBounds() { return new Bounds(boundsData[0], boundsData[1]); }
}

public class tk2dSpriteCollectionSize
{
	public float pixelsPerMeter = 1f;
	public static tk2dSpriteCollectionSize PixelsPerMeter(float pixelsPerMeter) { return new tk2dSpriteCollectionSize { pixelsPerMeter = pixelsPerMeter }; }
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
	public bool premultipliedAlpha;
	internal Texture2D[] textures = new Texture2D[0];

	/// <summary>
	/// This is always this same object here; in tk2d, inst gives the platform-specific collection
	/// when the collection has one.
	/// </summary>
	public tk2dSpriteCollectionData inst { get { return this; } }
	public int Count { get { return spriteDefinitions.Length; } }

	/// <summary>The id of the first sprite with this name; an unknown name gives 0, the first sprite.</summary>
	public int GetSpriteIdByName(string name) { return GetSpriteIdByName(name, 0); }

	public int GetSpriteIdByName(string name, int defaultValue)
	{
		for (int i = 0; i < spriteDefinitions.Length; ++i)
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
		return defaultValue;
	}

	public void UnloadTextures() { textures = new Texture2D[0]; }
}

public static class tk2dSpriteGeomGen
{
	public static void SetSpriteColors(Color32[] dest, int offset, int numVertices, Color c, bool premulAlpha)
	{
		if (premulAlpha) c = new Color(c.r * c.a, c.g * c.a, c.b * c.a, c.a);
		Color32 c32 = c;
		for (int i = 0; i < numVertices; ++i) dest[offset + i] = c32;
	}

	/// <summary>Each vertex gets the corner normal and tangent nearest to it (pMin is corner 0, pMax corner 3).</summary>
	public static void SetSpriteVertexNormals(Vector3[] pos, Vector3 pMin, Vector3 pMax, Vector3[] spriteDefNormals, Vector4[] spriteDefTangents, Vector3[] normals, Vector4[] tangents)
	{
		float midX = (pMin.x + pMax.x) * 0.5f, midY = (pMin.y + pMax.y) * 0.5f;
		bool rightUp = pMax.x >= pMin.x, topUp = pMax.y >= pMin.y;
		for (int i = 0; i < pos.Length; ++i) {
			int corner = ((pos[i].x >= midX) == rightUp ? 1 : 0) + ((pos[i].y >= midY) == topUp ? 2 : 0);
			if (i < normals.Length && corner < spriteDefNormals.Length) normals[i] = spriteDefNormals[corner];
			if (i < tangents.Length && corner < spriteDefTangents.Length) tangents[i] = spriteDefTangents[corner];
		}
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] protected tk2dSpriteCollectionData collection;
	protected tk2dSpriteCollectionData collectionInst;
	[SerializeField] protected Color _color = Color.white;
	[SerializeField] protected Vector3 _scale = Vector3.one;
	[SerializeField] protected int _spriteId;
	public int renderLayer;

	public tk2dSpriteCollectionData Collection {
		get { return collection; }
		set { collection = value; collectionInst = value != null ? value.inst : null; }
	}
	public Color color { get { return _color; } set { _color = value; UpdateColors(); } }
	public Vector3 scale { get { return _scale; } set { _scale = value; UpdateVertices(); } }
	public int spriteId { get { return _spriteId; } set { SetSprite(value); } }
	public bool FlipX { get { return _scale.x < 0; } set { if (FlipX != value) scale = new Vector3(-_scale.x, _scale.y, _scale.z); } }
	public bool FlipY { get { return _scale.y < 0; } set { if (FlipY != value) scale = new Vector3(_scale.x, -_scale.y, _scale.z); } }

	public tk2dSpriteDefinition CurrentSprite {
		get {
			tk2dSpriteCollectionData c = collectionInst ?? (collection != null ? collection.inst : null);
			return c != null && _spriteId >= 0 && _spriteId < c.Count ? c.spriteDefinitions[_spriteId] : null;
		}
	}
	public tk2dSpriteDefinition GetCurrentSpriteDef() { return CurrentSprite; }

	protected void Awake() { if (collection != null) collectionInst = collection.inst; }

	public int GetSpriteIdByName(string name) { return collection.GetSpriteIdByName(name); }
	public int GetSpriteIdByName(string name, int defaultValue) { return collection.GetSpriteIdByName(name, defaultValue); }

	public void SetSprite(int newSpriteId) { SetSprite(collection, newSpriteId); }
	public bool SetSprite(string spriteName) { return SetSprite(collection, spriteName); }

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		Collection = newCollection;
		_spriteId = newSpriteId;
		UpdateGeometry();
		UpdateMaterial();
	}

	/// <summary>An unknown name leaves the sprite as it is and gives false.</summary>
	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		int id = newCollection.GetSpriteIdByName(spriteName, -1);
		if (id < 0) return false;
		SetSprite(newCollection, id);
		return true;
	}

	/// <summary>The sprite's bounds in local space, scaled.</summary>
	public Bounds GetBounds()
	{
		tk2dSpriteDefinition def = CurrentSprite;
		if (def == null) return new Bounds(Vector3.zero, Vector3.zero);
		Vector3 size = Vector3.Scale(def.boundsData[1], _scale);
		return new Bounds(Vector3.Scale(def.boundsData[0], _scale), new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
	}

	public virtual void Build() { }
	protected virtual void UpdateGeometry() { }
	protected virtual void UpdateColors() { }
	protected virtual void UpdateVertices() { }
	protected virtual void UpdateMaterial() { }
	protected virtual int GetCurrentVertexCount() { return 0; }
	public virtual void ReshapeBounds(Vector3 dMin, Vector3 dMax) { }
	/// <summary>
	/// This does nothing here; in tk2d it updates the sprite's collider to fit the current sprite.
	/// </summary>
	protected void UpdateCollider() { }
	protected static Bounds AdjustedMeshBounds(Bounds bounds, int renderLayer) { return bounds; }
}

public class tk2dSprite : tk2dBaseSprite
{
	public static tk2dSprite AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId)
	{
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.SetSprite(spriteCollection, spriteId);
		return sprite;
	}
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 _dimensions = new Vector2(50f, 50f);
	public float borderLeft = 0.2f, borderRight = 0.2f, borderTop = 0.2f, borderBottom = 0.2f;

	public Vector2 dimensions { get { return _dimensions; } set { _dimensions = value; UpdateVertices(); } }
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	[SerializeField] Rect _clipRect = new Rect(0f, 0f, 1f, 1f);
	public Rect ClipRect { get { return _clipRect; } set { _clipRect = value; UpdateVertices(); } }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	/// <summary>
	/// This does nothing here; in tk2d, Commit rebuilds the text mesh so that changes to text,
	/// color or scale are shown.
	/// </summary>
	public void Commit() { }
}

namespace tk2dRuntime
{
public static class SpriteCollectionGenerator
{
	/// <summary>A new collection on its own object, holding one sprite, named after the texture,
	/// cut from region (pixels) with its origin at anchor (pixels from the region's top left).</summary>
	public static tk2dSpriteCollectionData CreateFromTexture(Texture2D texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
	{
		float ppm = size.pixelsPerMeter;
		float left = -anchor.x / ppm, right = (region.width - anchor.x) / ppm;
		float top = anchor.y / ppm, bottom = (anchor.y - region.height) / ppm;
		float u0 = region.x / texture.width, u1 = (region.x + region.width) / texture.width;
		float v1 = 1f - region.y / texture.height, v0 = 1f - (region.y + region.height) / texture.height;
		Vector3 center = new Vector3((left + right) * 0.5f, (top + bottom) * 0.5f, 0f);
		Vector3 extent = new Vector3(right - left, top - bottom, 0f);
		tk2dSpriteDefinition def = new tk2dSpriteDefinition {
			name = texture.name,
			positions = new[] { new Vector3(left, bottom, 0f), new Vector3(right, bottom, 0f), new Vector3(left, top, 0f), new Vector3(right, top, 0f) },
			uvs = new[] { new Vector2(u0, v0), new Vector2(u1, v0), new Vector2(u0, v1), new Vector2(u1, v1) },
			boundsData = new[] { center, extent },
			untrimmedBoundsData = new[] { center, extent },
			texelSize = new Vector2(1f / ppm, 1f / ppm),
		};
		tk2dSpriteCollectionData data = new GameObject("SpriteCollection").AddComponent<tk2dSpriteCollectionData>();
		data.spriteDefinitions = new[] { def };
		data.textures = new[] { texture };
		return data;
	}
}
}
