/*
 * Builds a four-vertex quad mesh, in play mode and in the editor, sized by size_, placed relative
 * to the object by anchor_ and tinted per vertex. Awake creates the Colors helper and the mesh,
 * and UpdateMesh then fills vertices and colors. After that, each property setter rebuilds only
 * the part it affects. Until Awake has created the mesh, the setters only store their values.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class QuadVertexColor : MonoBehaviour {

	/// <summary>
	/// Pivot
	/// </summary>
	public enum Anchor
	{
		/// <summary>
		/// The low two bits hold the column (0 left, 1 center, 2 right) and the next two the row (0
		/// upper, 1 middle, 2 lower); kLowerRight is 8|2 = 10.
		/// </summary>
		kUpperLeft = 0,
		kUpperCenter = 1,
		kUpperRight = 2,
		kMiddleLeft = 4 << 0,
		kMiddleCenter = 4 << 0 | 1,
		kMiddleRight = 4 << 0 | 2,
		kLowerLeft = 4 << 1,
		kLowerCenter = 4 << 1 | 1,
		kLowerRight = 4 << 1 | 2,
	};

	[SerializeField]
	private Anchor anchor_ = Anchor.kMiddleCenter;		//!< ピボット位置
	/// <summary>
	/// Pivot への更新
	/// 画面描画上書き換えられるので、　インスペクタ上で更新されない
	/// </summary>
	public Anchor anchor {
		get {
			return anchor_;
		}
		set {
			anchor_ = value;
			UpdateVertices();
		}
	}

	[SerializeField]
	private Vector2 size_ = Vector2.one;				//!< Quadのサイズ
	/// <summary>
	/// Size の更新
	/// </summary>
	public Vector2 size {
		get {
			return size_;
		}
		set {
			size_ = value;
			UpdateVertices();
		}
	}

	[SerializeField]
	private Color32 color_ = new Color32(255, 255, 255, 255);	//!< 全 Vertexの色変更
	/// <summary>
	/// Color の更新
	/// </summary>
	public Color32 color {
		get {
		    return color_;
		}
		set {
			color_ = value;
			// Clearing multi_color_ makes UpdateColor overwrite all four vertex colors with this
			// single color.
			multi_color_ = false;
			UpdateColor();
		}
	}

	/// <summary>
	/// One entry per vertex, in the same order as vertices_; the Colors indexer must stay within 0
	/// to 3.
	/// </summary>
	[SerializeField]
	private Color32[] colors_ = new Color32[4];			//!< Vertexの色

    /// <summary>
    /// Colorの更新
    /// </summary>
    public class Colors {
        QuadVertexColor target_;

        /// <summary>
        /// 変更するColorの参照を指定する
        /// </summary>
        /// <param name="target">参照するQuadVertexColor</param>
        public Colors(QuadVertexColor target) {
            target_ = target;
        }

        /// <summary>
        /// Quadそれぞれの色を登録
        /// </summary>
        /// <param name="index">色を登録するVertexの番号</param>
        public Color32 this[int index]
        {
            set
            {
                target_.colors_[index] = value;
                // Marking multi-color stops UpdateColor from replacing these per-vertex values
                // with color_ until the color property is set again.
                target_.multi_color_ = true;
                target_.UpdateColor();
            }
            get
            {
                return target_.colors_[index];
            }
        }
	}

	private QuadVertexColor.Colors colors_class_;

	[SerializeField]
	private bool multi_color_;							//!< Vertexをそれぞれ指定したか

	/// <summary>
    /// Quadそれぞれの色を変更するためのクラスを取得
	/// </summary>
	public Colors colors {							//!< Color の更新		
		get {
			return colors_class_;
		}
	}

	private Vector3[] vertices_ = new Vector3[4];		//!< 頂点座標.
	private int[] triangles_ = new int[] { 0 , 1 , 2 , 3 , 2 , 1 };
	private Mesh mesh_;									//!< 動的に生成するMesh

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		colors_class_ = new Colors(this);
		CreateMesh();
	}

	/// <summary>
	/// 廃棄
	/// </summary>
	private void OnDestroy()
	{
		if(mesh_) {
			Destroy(mesh_);
			mesh_ = null;
		}

		vertices_ = null;
		triangles_ = null;
		colors_ = null;
	}

	/// <summary>
	/// Mesh の動的生成
	/// </summary>
	private void CreateMesh()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		mesh_ = new Mesh();
		// DontSave keeps the generated mesh out of saved scenes and assets.
		mesh_.hideFlags = HideFlags.DontSave;
		filter.mesh = mesh_;
		
		UpdateMesh();
	}

	/// <summary>
	/// Mesh の更新
	/// ピボットと色
	/// </summary>
	public void UpdateMesh()
	{
		UpdateVertices();
		UpdateColor();
	}

	/// <summary>
	/// Meshのピボットを更新
	/// </summary>
	private void UpdateVertices()
	{
		if(mesh_ != null) {
			// The quad matches size_ on each axis; a size of (10,4) builds a 10×4
			// mesh.
			float sx = size_.x;
			float sy = size_.y;

			float offset_x = 0;
			float offset_y = 0;
			// Decodes anchor_: for kMiddleCenter (5), x and y are both 1, so with size (10,4) the
			// offsets are (-5,-2) and the quad spans -5..5 by -2..2.
			int x = (int)anchor_ & 0x3;
			int y = ((int)anchor_ >> 2) & 0x3;
			if(x == 2) {
				offset_x = -sx;
			}
			else if(x == 1) {
				offset_x = -sx / 2;
			}
			// Row 0 is upper, so the quad is shifted down by its full height and its top edge sits
			// at the object's origin; the lower row keeps offset 0, putting the bottom edge there.
			if(y == 0) {
				offset_y = -sy;
			}
			else if(y == 1) {
				offset_y = -sy / 2;
			}

			// Vertex order is bottom-left, bottom-right, top-left, top-right, which triangles_
			// splits into (0,1,2) and (3,2,1).
			vertices_[0] = new Vector3(offset_x, offset_y, 0);
			vertices_[1] = new Vector3(vertices_[0].x + sx, vertices_[0].y, 0);
			vertices_[2] = new Vector3(vertices_[0].x, vertices_[0].y + sy, 0);
			vertices_[3] = new Vector3(vertices_[1].x, vertices_[2].y, 0);

			// The mesh is cleared, then vertices are set before triangles, because Unity checks
			// triangle indices against the vertex array the mesh already holds.
			mesh_.Clear();
			mesh_.vertices = vertices_;
			mesh_.triangles = triangles_;
			mesh_.colors32 = colors_;
		}
	}

	/// <summary>
	/// Meshの色変更
	/// </summary>
	private void UpdateColor()
	{
		if(mesh_ != null) {
			if (multi_color_ == false) {
				for (var i = 0; i < colors_.GetLength(0); ++i) {
					colors_[i] = color_;
				}
			}
			mesh_.colors32 = colors_;
		}
	}

	/// <summary>
	/// ゲームオブジェクトに本コンポーネントと必要なものを登録する
	/// </summary>
	/// <param name="obj">設定するゲームオブジェクト</param>
	public static QuadVertexColor AddComponent(GameObject obj)
	{
		// RequireComponent makes this also add a MeshFilter and MeshRenderer, so renderer exists
		// when the material is assigned.
		var component = obj.AddComponent<QuadVertexColor>();
		Material material = Resources.Load("Materials/VertexColorOnly", typeof(Material)) as Material;
		obj.renderer.material = material;

		return component;
	}
}
