/****************************************************/
/*! SpriteNumberLite.cs
 */

using UnityEngine;
using System;

#region							数値から描画用スプライトIDを計算して数字を描画する

/**
 * tk2dtキーに依存が少ない数字表示
 * Global Variables -> Kioskでtk2dで表示するのが(自分の知る限り)唯一の方法（後は平面ポリゴンとuv頑張るなど)、
 * が、それだとGlobal Variablesのtk2dキーをKioskのtk2dキーと同データにしないと（分かり易くいうとSakeKoubouProなどは別のtk2dキー）sprite取得できないなど依存が強くデメリット大なので
 * それを回避する為に作った数字表示機能
 */
[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class SpriteNumberLite : MonoBehaviour {
	// struct
	
	/*
	 * @brief	基点
	 * 
	 * @date	2013/06/18
	 */
	public enum Align {
		/// <summary>
		/// Left, Center and Right choose where Reposition places the drawn digits relative to the
		/// local origin. Right has no case there and uses the default start at x 0.
		/// </summary>
		Left	=	0,
		Center	=	1,
		Right	=	2
	};

	// member

	private Mesh					mesh_;
	/// <summary>
	/// The vertex, uv and color arrays hold digit_ * 4 entries, one quad for every possible digit.
	/// Only the first draw_digit_ quads are referenced by mesh_indices_.
	/// </summary>
	private Vector3[]				mesh_vertices_;
	private Vector2[]				mesh_uvs_;
	private Color32[]				mesh_colors_;
	/// <summary>
	/// Normals and tangents are empty arrays unless every digit sprite supplies them
	/// (valid_normals_, valid_tangents_).
	/// </summary>
	private Vector3[]				mesh_normals_;
	private Vector4[]				mesh_tangents_;
	private int[]					mesh_indices_;
	/// <summary>
	/// UpdateIndices sets this when it builds a new triangle list, and UpdateMesh clears it after
	/// clearing the mesh and reassigning the data.
	/// </summary>
	private bool					update_indices_;

	/// <summary>
	/// The runtime instance (.inst) of sprite_collection_data_. Every sprite definition lookup goes
	/// through it, not through the serialized asset.
	/// </summary>
	private tk2dSpriteCollectionData sprite_collection_data_instance_;
	/// <summary>
	/// Sprite id for each digit value 0 to 9, indexed by that value. It is null when the collection
	/// is missing or any lookup failed, and then UpdateVertices and UpdateGeometry do nothing.
	/// </summary>
	private int[]					sprite_collection_number_sprite_ids_;
	private bool					valid_normals_;
	private bool					valid_tangents_;

	/// <summary>
	/// Digits of number_ from least significant upward: numbers_[0] is the ones digit and also the
	/// rightmost quad.
	/// </summary>
	private int[]					numbers_;
	/// <summary>
	/// The number of significant digits, at least 1 whenever digit_ &gt; 0. draw_digit_ equals this
	/// under zero suppression and digit_ otherwise.
	/// </summary>
	private int						valid_digit_;
	private int						draw_digit_;
	/// <summary>
	/// Local offset of each drawn digit, stored in the same order as numbers_.
	/// </summary>
	private Vector3[]				sprite_positions_;

	[SerializeField]
	private tk2dSpriteCollectionData sprite_collection_data_;

	[SerializeField]
	private string					number_sprite_name_ = string.Empty;

	[SerializeField]
	private bool					number_sprite_name_use_format_;

	[SerializeField]
	private Align					align_ = Align.Right;

	[SerializeField]
	private float					horizontal_offset_;

	/// <summary>
	/// The maximum digit count. Higher-order digits beyond it are dropped, so 12345 with digit_ 3
	/// shows 345.
	/// </summary>
	[SerializeField]
	private int						digit_;

	/// <summary>
	/// Only values above zero produce non-zero digits. Zero or less shows as a single 0, or as
	/// digit_ zeros when suppression is off.
	/// </summary>
	[SerializeField]
	private int						number_;

	[SerializeField]
	private bool					zero_suppress_ = true;

	[SerializeField]
	private Color					color_ = Color.white;

	/// <summary>
	/// Applied per axis to each sprite's own vertex positions, not to the horizontal_offset_
	/// spacing.
	/// </summary>
	[SerializeField]
	private Vector3					scale_ = Vector3.one;

	// accessor

	public tk2dSpriteCollectionData	sprite_collection_data {
		get { return sprite_collection_data_; }
		set { SetSpriteCollectionData( value ); }
	}

	public string					number_sprite_name {
		get { return number_sprite_name_; }
		set { SetNumberSpriteName( value ); }
	}

	public bool						number_sprite_name_use_format {
		get { return number_sprite_name_use_format_; }
		set { SetNumberSpriteNameUseFormat( value ); }
	}

	public Align					align {
		get { return align_; }
		set { SetAlign( value ); }
	}

	public float					horizontal_offset {
		get { return horizontal_offset_; }
		set { SetHorizontalOffset( value ); }
	}

	public int						digit {
		get { return digit_; }
		set { SetDigit( value ); }
	}

	public int						valid_digit {
		get { return valid_digit_; }
	}

	public int						draw_digit {
		get { return draw_digit_; }
	}

	public int						number {
		get { return number_; }
		set { SetNumber( value ); }
	}

	public bool						zero_suppress {
		get { return zero_suppress_; }
		set { SetZeroSuppress( value ); }
	}

	public Color					color {
		get { return color_; }
		set { SetColor( value ); }
	}

	public Vector3					scale {
		get { return scale_; }
		set { SetScale( value ); }
	}

	// method

	public float GetDrawWidth() {
		// Width of the drawn digit slots, e.g. 3 digits at offset 10 give 30. The sprites' own
		// size is not included.
		return draw_digit_ * horizontal_offset_;
	}

	// private

	private void Awake()
	{
		Initialize();
	}

	private void OnDestroy()
	{
		// mesh_ is created by this component, so it is destroyed along with it.
		if( mesh_ ) {
			Destroy( mesh_ );
		}
	}

	/*
	 * @brief	初期化
	 * 
	 * @date	2013/06/18
	 */
	private void Initialize()
	{
		// The order matters: UpdateDigit allocates numbers_ and sprite_positions_, UpdateNumber
		// fills them and sets draw_digit_, and Reposition needs draw_digit_.
		UpdateDigit();

		UpdateNumber();

		Reposition();

		// Resolved only when not already set; later changes go through SetSpriteCollectionData.
		if( sprite_collection_data_instance_ == null ) {
			sprite_collection_data_instance_ = sprite_collection_data_ != null ? sprite_collection_data_.inst : null;
		}

		// Must run before the geometry steps, which read the sprite ids and the normal and tangent
		// flags it sets.
		UpdateSpriteCollectionNumberSpriteIdsAndMaterial();

		ResizeMeshArray();

		UpdateGeometry();

		UpdateColor();

		UpdateIndices();

		// Creates mesh_ on the first run, and the setters treat a non-null mesh_ as proof that
		// this method has run.
		UpdateMesh();
	}

	/*
	 * @brief	tk sprite情報取得
	 * 
	 * @note	sprite名が未指定の場合は取得してこない
	 * 
	 * @date	2013/06/18
	 */
	private void UpdateSpriteCollectionNumberSpriteIdsAndMaterial()
	{
		int[]	sprite_ids = null;
		Material	material = null;
		valid_normals_ = false;
		valid_tangents_ = false;
		
		if( sprite_collection_data_instance_ != null ) {
			bool	error = false;
			valid_normals_ = true;
			valid_tangents_ = true;

			// Looks up all ten digit sprites. A missing name, a non-quad sprite or a second
			// material rejects the whole set.
			sprite_ids = new int[10];
			for( int i = 0 ; i < 10 ; ++i ) {
				// Without the format flag the digit is appended, so "num_" becomes "num_0" through
				// "num_9".
				string	sprite_name = number_sprite_name_use_format_ ? string.Format( number_sprite_name_, i ) : number_sprite_name_ + i;
				// -1 is the fallback for an unknown name, and the check just below catches it.
				sprite_ids[i] = sprite_collection_data_instance_.GetSpriteIdByName( sprite_name, -1 );
				
				if( sprite_ids[i] < 0 ) {
					error = true;
					break;
				}
				
				tk2dSpriteDefinition	def = sprite_collection_data_instance_.spriteDefinitions[sprite_ids[i]];
				// The geometry code copies exactly four positions, uvs, normals and tangents per
				// digit, so only quad sprites are accepted.
				if( def.positions.Length != 4 ) {
					error = true;
					Debug.LogWarning( "sprite \"" + sprite_name + "\" is not supported position length." );
					break;
				}
				
				Material	dest_material = def.materialInst;
				if( material != null ) {
					if( material != dest_material ) {
						// 全sprite同一マテリアル以外は対応しない
						error = true;
						Debug.LogWarning( "different material found at sprite \"" + sprite_name + "\"" );
						break;
					}
				} else {
					material = dest_material;
				}
				
				// Normals and tangents stay enabled only if all ten sprites have them, because the
				// mesh arrays cover every quad or none.
				if( def.normals == null || def.normals.Length <= 0 ) {
					valid_normals_ = false;
				}
				if( def.tangents == null || def.tangents.Length <= 0 ) {
					valid_tangents_ = false;
				}
			}

			// On failure nothing partial is kept: the ids and material become null, no digits are
			// built and the renderer gets a null material.
			if( error ) {
				sprite_ids = null;
				material = null;
				valid_normals_ = false;
				valid_tangents_ = false;
			}
		}
		
		sprite_collection_number_sprite_ids_ = sprite_ids;
		// The normal and tangent flags may have changed, and ResizeMeshArray sizes those arrays
		// from them.
		ResizeMeshArray();
		
		// マテリアル設定
		Renderer	renderer = this.renderer;
		// Reassigned only when the shared material differs from the digit material, or from null
		// after a failure.
		if( renderer.sharedMaterial != material ) {
			renderer.material = material;
		}
	}

	/*
	 * @brief	配列最大サイズ確保
	 * 
	 * @date	2013/06/18
	 */
	private void ResizeMeshArray()
	{
		// Capacity follows digit_, not draw_digit_, so changing the number or zero suppression
		// never reallocates.
		int	v4_length = digit_ * 4;
		int	n4_length = valid_normals_ ? v4_length : 0;
		int	t4_length = valid_tangents_ ? v4_length : 0;

		// 大きすぎず,小さすぎず
		if( mesh_vertices_ == null || mesh_vertices_.Length != v4_length ) {
			mesh_vertices_ = new Vector3[v4_length];
			mesh_uvs_ = new Vector2[v4_length];
			mesh_colors_ = new Color32[v4_length];
		}
		if( mesh_normals_ == null || mesh_normals_.Length != n4_length ) {
			mesh_normals_ = new Vector3[n4_length];
		}
		if( mesh_tangents_ == null || mesh_tangents_.Length != t4_length ) {
			mesh_tangents_ = new Vector4[t4_length];
		}
	}

	/*
	 * @brief	頂点配列更新のみ
	 * 
	 * @date	2013/06/18
	 */
	private void UpdateVertices()
	{
		if( sprite_collection_number_sprite_ids_ == null ) {
			return;
		}

		int	index = 0;
		// Each quad is the sprite's four positions scaled by scale_ and moved to its slot. For
		// example, slot x -10, corner (2,3,0) and scale 2 give (-6,6,0).
		for( int i = 0 ; i < draw_digit_ ; ++i ) {
			tk2dSpriteDefinition	def = sprite_collection_data_instance_.spriteDefinitions[sprite_collection_number_sprite_ids_[numbers_[i]]];
			Vector3[]	def_positions = def.positions;

			for( int j = 0 ; j < 4 ; ++j, ++index ) {
				mesh_vertices_[index] = sprite_positions_[i] + Vector3.Scale( def_positions[j], scale_ );
			}
		}
	}

	/*
	 * @brief	配列更新
	 * 
	 * @date	2013/06/18
	 */
	private void UpdateGeometry()
	{
		if( sprite_collection_number_sprite_ids_ == null ) {
			return;
		}

		UpdateVertices();

		// The uv, normal and tangent loops walk quads in the same order as UpdateVertices, so
		// entry 4*i+j lines up across all arrays.
		int	index = 0;
		for( int i = 0 ; i < draw_digit_ ; ++i ) {
			tk2dSpriteDefinition	def = sprite_collection_data_instance_.spriteDefinitions[sprite_collection_number_sprite_ids_[numbers_[i]]];
			Vector2[]	def_uvs = def.uvs;
			for( int j = 0 ; j < 4 ; ++j, ++index ) {
				mesh_uvs_[index] = def_uvs[j];
			}
		}
		
		// The length is above 0 only when valid_normals_ was set, which means every digit sprite
		// has normals.
		if( mesh_normals_ != null && mesh_normals_.Length > 0 ) {
			index = 0;
			for( int i = 0 ; i < draw_digit_ ; ++i ) {
				tk2dSpriteDefinition	def = sprite_collection_data_instance_.spriteDefinitions[sprite_collection_number_sprite_ids_[numbers_[i]]];
				Vector3[]	def_normals = def.normals;
				for( int j = 0 ; j < 4 ; ++j, ++index ) {
					mesh_normals_[index] = def_normals[j];
				}
			}
		}
		if( mesh_tangents_ != null && mesh_tangents_.Length > 0 ) {
			index = 0;
			for( int i = 0 ; i < draw_digit_ ; ++i ) {
				tk2dSpriteDefinition	def = sprite_collection_data_instance_.spriteDefinitions[sprite_collection_number_sprite_ids_[numbers_[i]]];
				Vector4[]	def_tangents = def.tangents;
				for( int j = 0 ; j < 4 ; ++j, ++index ) {
					mesh_tangents_[index] = def_tangents[j];
				}
			}
		}
	}

	/*
	 * @brief	三角形インデックス配列作成
	 * 
	 * @date	2013/06/18
	 */
	private void UpdateIndices()
	{
		// Six indices per drawn digit make two triangles per quad. The list is rebuilt only when
		// the drawn count changes, since nothing else affects it.
		int	size = draw_digit_ * 6;
		if( mesh_indices_ == null || mesh_indices_.Length != size ) {
			// 3----2
			// |   /|
			// |  / |
			// | /  |
			// |/   |
			// 0----1
			int[]	indices = new int[size];

			int	v4_index = 0;
			int	offset = 0;
			for( int i = 0 ; i < draw_digit_ ; ++i ) {
				indices[offset + 0] = v4_index + 0;
				indices[offset + 1] = v4_index + 3;
				indices[offset + 2] = v4_index + 1;
				indices[offset + 3] = v4_index + 2;
				indices[offset + 4] = v4_index + 3;
				indices[offset + 5] = v4_index + 0;

				// 頂点配列インデックス増加
				v4_index += 4;
				// 三角形配列インデックス増加
				offset += 6;
			}

			mesh_indices_ = indices;
			update_indices_ = true;
		}
	}

	/*
	 * @brief	カラー配列作成
	 * 
	 * @date	2013/06/18
	 */
	private void UpdateColor()
	{
		if( sprite_collection_data_instance_ != null ) {
			// Fills the whole color array, unused quads included, with color_ using the
			// collection's premultiplied-alpha setting, so later number changes need no color
			// pass.
			tk2dSpriteGeomGen.SetSpriteColors( mesh_colors_, 0, mesh_colors_.Length, color_, sprite_collection_data_instance_.premultipliedAlpha );
		}
	}

	/*
	 * @brief	描画情報を設定
	 * 
	 * @date	2013/06/18
	 */
	private void UpdateMesh()
	{
		// mesh作成
		if( mesh_ == null ) {
			mesh_ = new Mesh();
			// DontSave keeps the runtime mesh out of saved scenes, which matters because the
			// component also runs in edit mode.
			mesh_.hideFlags = HideFlags.DontSave;
		}
		else if( update_indices_ ) {
			// Indices更新するとき
			mesh_.Clear();
		}

		// Assigned on every call so the filter always points at the current mesh.
		GetComponent<MeshFilter>().mesh = mesh_;

		mesh_.vertices = mesh_vertices_;
		mesh_.colors32 = mesh_colors_;
		mesh_.uv = mesh_uvs_;

		mesh_.normals = mesh_normals_;
		mesh_.tangents = mesh_tangents_;
		
		mesh_.triangles = mesh_indices_;
		
		if( !update_indices_ ) {
			// indices更新時以外はBounds更新必要
			mesh_.RecalculateBounds();
		}
		update_indices_ = false;
	}

	/*
	 * @brief	digit更新
	 * 
	 * @date	2013/06/18
	 */
	private void UpdateDigit()
	{
		// Reallocating discards the previous contents, so UpdateNumber and Reposition must follow.
		numbers_ = new int[digit_];
		sprite_positions_ = new Vector3[digit_];
	}

	/*
	 * @brief	数値作成
	 * 
	 * @date	2013/06/18
	 */
	private void UpdateNumber()
	{
		// Example: number_ 305 with digit_ 5 gives numbers_ {5,0,3,0,0} and valid_digit_ 3 (last
		// non-zero index 2, plus one). number_ 0 gives all zeros and valid_digit_ 1.
		valid_digit_ = 0;
		// With digit_ 0 nothing is drawn, because valid_digit_ and draw_digit_ stay 0.
		if( digit_ > 0 ) {
			int	tmp = number_;
			for( int i = 0 ; i < numbers_.Length ; ++i ) {
				if( tmp > 0 ) {
					numbers_[i] = tmp % 10;
					valid_digit_ = i;
					tmp /= 10;
				}
				else {
					numbers_[i] = 0;
				}
			}

			valid_digit_++;
		}
		
		// 描画桁数更新
		UpdateDrawDigit();
	}

	/*
	 * @brief	描画桁数更新
	 * 
	 * @date	2013/10/07
	 */
	private void UpdateDrawDigit()
	{
		draw_digit_ = zero_suppress_ ? valid_digit_ : digit_;
	}

	/*
	 * @brief	再配置
	 * 
	 * @date	2013/06/18
	 */
	private void Reposition()
	{
		// Slots run right to left from sprite_positions_[0], the ones digit. With 3 digits and
		// offset 10, Right gives 0,-10,-20, Left gives 20,10,0 and Center gives 10,0,-10.
		Vector3	position = Vector3.zero;
		float	width = draw_digit_ * horizontal_offset_;
		
		switch( align_ ) {
		case Align.Left:
			position.x = width - horizontal_offset_;
			break;
		case Align.Center:
			position.x = (width - horizontal_offset_) * 0.5f;
			break;
		}
		
		for( int i = 0 ; i < draw_digit_ ; ++i ) {
			sprite_positions_[i] = position;
			position.x -= horizontal_offset_;
		}
	}

	/*
	 * @brief	頂点値更新と境界更新
	 * 
	 * @date	2013/06/18
	 */
	private void UpdateMeshOnlyVertices()
	{
		// Used when only positions or scale change; the uvs, colors and indices stay as they are.
		UpdateVertices();
		
		mesh_.vertices = mesh_vertices_;
		mesh_.RecalculateBounds();
	}

	/*
	 * @brief	データ情報差替更新
	 * 
	 * @date	2013/06/18
	 */
	private void SetSpriteCollectionData( tk2dSpriteCollectionData data )
	{
		sprite_collection_data_ = data;
		tk2dSpriteCollectionData	instance = sprite_collection_data_ != null ? sprite_collection_data_.inst : null;
		
		// Runtime instances are compared, so an asset that resolves to the same instance causes no
		// refresh.
		if( sprite_collection_data_instance_ != instance ) {
			sprite_collection_data_instance_ = instance;
			
			// Awake前は視覚的な更新は不要
			if( mesh_ == null ) {
				 Initialize();
			} else {
				// Colors are refreshed too because the new collection may differ in premultiplied
				// alpha. Indices are not, because draw_digit_ is unchanged.
				UpdateSpriteCollectionNumberSpriteIdsAndMaterial();

				UpdateColor();
				UpdateGeometry();
				UpdateMesh();
			}
		}
	}

	/*
	 * @brief	数字の元になるスプライト名を更新
	 * 
	 * @api
	 * 
	 * @date	2013/06/18
	 */
	private void SetNumberSpriteName( string name )
	{
		// All setters follow one pattern: ignore an unchanged value, run the full Initialize when
		// mesh_ does not exist yet, and otherwise redo only the steps this property affects.
		if( !number_sprite_name_.Equals( name ) ) {
			number_sprite_name_ = name;
			
			// Awake前は視覚的な更新は不要
			if( mesh_ == null ) {
				 Initialize();
			} else {
				UpdateSpriteCollectionNumberSpriteIdsAndMaterial();

				UpdateGeometry();
				UpdateMesh();
			}
		}
	}

	/*
	 * @brief	数字の元になるスプライト名はフォーマット利用
	 * 
	 * @api
	 * 
	 * @date	2013/06/18
	 */
	private void SetNumberSpriteNameUseFormat( bool flag )
	{
		if( number_sprite_name_use_format_ != flag ) {
			number_sprite_name_use_format_ = flag;
			
			// Awake前は視覚的な更新は不要
			if( mesh_ == null ) {
				 Initialize();
			} else {
				UpdateSpriteCollectionNumberSpriteIdsAndMaterial();

				UpdateGeometry();
				UpdateMesh();
			}
		}
	}

	/*
	 * @brief	基点更新
	 * 
	 * @api
	 * 
	 * @date	2013/06/18
	 */
	private void SetAlign( Align align )
	{
		if( align_ != align ) {
			align_ = align;
			
			// Awake前は視覚的な更新は不要
			if( mesh_ == null ) {
				 Initialize();
			} else {
				// The drawn count is unchanged, so only the slot positions and vertices are
				// redone.
				Reposition();
				UpdateMeshOnlyVertices();
			}
		}
	}

	/*
	 * @brief	各桁横間隔更新
	 * 
	 * @api
	 * 
	 * @date	2013/06/18
	 */
	private void SetHorizontalOffset( float offset )
	{
		if( horizontal_offset_ != offset ) {
			horizontal_offset_ = offset;
			
			// Awake前は視覚的な更新は不要
			if( mesh_ == null ) {
				 Initialize();
			} else {
				Reposition();
				UpdateMeshOnlyVertices();
			}
		}
	}

	/*
	 * @brief	桁数更新
	 * 
	 * @api
	 * 
	 * @date	2013/06/18
	 */
	private void SetDigit( int digit )
	{
		if( digit_ != digit ) {
			digit_ = digit;
			
			// Awake前は視覚的な更新は不要
			if( mesh_ == null ) {
				 Initialize();
			} else {
				// digit_ changes the array sizes and can change the drawn count, so every step
				// except the sprite lookup runs again, in Initialize's order.
				UpdateDigit();
				UpdateNumber();
				Reposition();

				ResizeMeshArray();

				UpdateGeometry();
				UpdateColor();
				UpdateIndices();
				UpdateMesh();
			}
		}
	}

	/*
	 * @brief	数値更新
	 * 
	 * @api
	 * 
	 * @date	2013/06/18
	 */
	private void SetNumber( int number )
	{
		if( number_ != number ) {
			number_ = number;

			// Awake前は視覚的な更新は不要
			if( mesh_ == null ) {
				 Initialize();
			} else {
				// Indices are rebuilt because under zero suppression the drawn count can change,
				// e.g. going from 9 to 10.
				UpdateNumber();
				Reposition();

				UpdateGeometry();
				UpdateIndices();
				UpdateMesh();
			}
		}
	}

	/*
	 * @brief	0埋め更新
	 * 
	 * @api
	 * 
	 * @date	2013/06/18
	 */
	private void SetZeroSuppress( bool flag )
	{
		if( zero_suppress_ != flag ) {
			zero_suppress_ = flag;
			
			// Awake前は視覚的な更新は不要
			if( mesh_ == null ) {
				 Initialize();
			} else {
				// valid_digit_ is already known, so only the drawn count is recomputed.
				UpdateDrawDigit();

				Reposition();

				UpdateGeometry();
				UpdateIndices();
				UpdateMesh();
			}
		}
	}

	/*
	 * @brief	色変更
	 * 
	 * @api
	 * 
	 * @date	2013/06/18
	 */
	private void SetColor( Color color )
	{
		if( color_ != color ) {
			color_ = color;
			
			// Awake前は視覚的な更新は不要
			if( mesh_ == null ) {
				 Initialize();
			} else {
				UpdateColor();
				// Only the color stream changes, so it is pushed without touching the other mesh
				// data.
				mesh_.colors32 = mesh_colors_;
			}
		}
	}

	/*
	 * @brief	スケール変更
	 * 
	 * @api
	 * 
	 * @date	2013/06/18
	 */
	private void SetScale( Vector3 scale )
	{
		if( scale_ != scale ) {
			scale_ = scale;
			
			// Awake前は視覚的な更新は不要
			if( mesh_ == null ) {
				 Initialize();
			} else {
				// Slot spacing is not scaled, so the positions stay and only the vertices are
				// rebuilt.
				UpdateMeshOnlyVertices();
			}
		}
	}
}

#endregion
