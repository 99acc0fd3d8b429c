/*
 * Builds a scrolling, looping background from template objects: Awake clones the templates for
 * each entry in parts_param_, parents the clones under root_, and then hides the templates. Every
 * frame each clone moves by its velocity, and once its x passes end_x_ it jumps by space_ to
 * re-enter from the other side. Per-type settings in parts_type_param_ are looked up by PartsType,
 * so each type used in parts_param_ needs a matching entry.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Gasha{
public class CommonBG2 : MonoBehaviour {

	//---- define ----
	private const float ScreenWidth = 640f;

	//---- parts object ----

	private enum PartsType
	{
		PARTS_NONE = -1,
		PARTS_01A = 0,
		PARTS_01B = 1,
		PARTS_01C = 2,
		PARTS_02 = 3,
	}

	[System.Serializable]
	private class PartsTypeParam
	{
		public GameObject object_;// 元オブジェクト
		public PartsType type_ = PartsType.PARTS_NONE;// 種類
		public int loop_count_ = 1;// 並べる数
		public float space_ = 640f;// 間隔
	}

	[System.Serializable]
	private struct PartsParam
	{
		public PartsType type_;// 種類
		public Vector3 pos_;// 位置
		public float speed_;// 速度
		public Vector2 scale_;// サイズ
	}

	private class PartsObject
	{
		public PartsType type_;// 種類
		public Transform transform_;// 位置
		public Vector3 vel_;// 移動速度
		public Vector2 scale_;// サイズ
		public Vector3 space_;// 折り返し時の移動量
		/// <summary>
		/// X position beyond which the clone wraps: half the 640-unit screen width plus half the
		/// type's spacing scaled by x, on the side it moves toward.
		/// </summary>
		public float end_x_; //後続として変更する位置

		/// <summary>
		/// 動かす
		/// </summary>
		public void move()
		{
			transform_.localPosition += vel_ * Time.deltaTime;// 移動速度
		}
	}

	[SerializeField]
	private PartsTypeParam[] parts_type_param_;// パーツ種類データ

	[SerializeField]
	private Transform root_;// 基点

	[SerializeField]
	private PartsParam[] parts_param_;// 初期配置データ
	private List<PartsObject> parts_object_list_ = new List<PartsObject>();// 配置したパーツ

	//---- function ----

	void Awake()
	{
		createObjectAll();
	}


	void Update()
	{
		moveObjectAll();
	}

	/// <summary>
	/// オブジェクトを作成
	/// </summary>
	private void createObjectAll()
	{
		foreach(PartsParam param in parts_param_){

			createPartsObject(param);
		}

		foreach(PartsTypeParam param in parts_type_param_){
			// Templates are hidden only after all clones exist, so the clones are copied while
			// still active.
			param.object_.SetActive(false);
		}
	}

	/// <summary>
	/// 指定の座標と繰り返し距離と共に指定の種類のパーツ生成する
	/// </summary>
	/// <param name="in_type">In_type.</param>
	/// <param name="in_pos">In_position.</param>
	/// <param name="in_scale">In_scale.</param>
	/// <param name="in_vel">In_velocity.</param>
	/// <param name="in_space">In_space.</param>
	private void createPartsObject(PartsType in_type, Vector3 in_pos, Vector2 in_scale, Vector3 in_vel, Vector3 in_space)
	{
		// オブジェクト生成
		PartsTypeParam parts_type_param = getPartsTypeParam(in_type);
		GameObject obj = Instantiate(parts_type_param.object_) as GameObject;
		Transform trans = obj.transform;
		trans.parent = root_;
		trans.localPosition = in_pos;
		
		// size変更 // BG2_2用　スライスして拡大
		if(in_type == PartsType.PARTS_01B || in_type == PartsType.PARTS_01C){
			trans.localScale = Vector3.one;
			
			tk2dSlicedSprite sprite = obj.GetComponent<tk2dSlicedSprite>();
			Vector2 dim = sprite.dimensions;
			sprite.dimensions = new Vector2(dim.x * in_scale.x, dim.y);
			trans.localScale = new Vector3(1f, in_scale.y, 1f);
		}

		//BG2_1通常dotスライス
		else{
			trans.localScale = new Vector3(in_scale.x, in_scale.y, 1f);
		}
		// リストに追加
		PartsObject parts = new PartsObject();
		parts.transform_ = trans;
		parts.vel_ = in_vel;
		parts.type_ = in_type;
		parts.scale_ = in_scale;
		parts.space_ = in_space;
		parts.end_x_ = (in_vel.x < 0f)? (-ScreenWidth / 2f) - (parts_type_param.space_ / 2f) * in_scale.x
										: (ScreenWidth / 2f) + (parts_type_param.space_ / 2f) * in_scale.x;
		parts_object_list_.Add(parts);
	}

	/// <summary>
	/// パーツ作成(詰めていく)
	/// </summary>
	/// <param name="in_param">In_parameter.</param>
	private void createPartsObject(PartsParam in_param)
	{

		if(in_param.type_ == PartsType.PARTS_NONE){
			return;
		}

		float l_speed= in_param.speed_;
		// The same speed is used for x and y, so parts move diagonally and the wrap jump shifts
		// both axes equally.
		Vector3 vel = new Vector3(l_speed, l_speed, 0f);

		float l_scale_x = in_param.scale_.x;

		// ループする回数と位置を取得
		PartsTypeParam parts_type_param = getPartsTypeParam(in_param.type_);
		Vector3 space = Vector3.zero;//０代入
		if(parts_type_param.loop_count_ > 1){//ループ
			// Example: speed -50, scale x 1, loop_count_ 2, space_ 640: copies start at pos and
			// pos+(640,640,0.1), space is (1280,1280,0) and end_x_ is -640, so a copy reaching x
			// -640 jumps +1280 in x and y to follow the other copy.
			space = (new Vector3(ScreenWidth * l_scale_x, ScreenWidth * l_scale_x, 0f)) * parts_type_param.loop_count_;
		}else{
			space = new Vector3(ScreenWidth + parts_type_param.space_ * l_scale_x,//進むサイズx
			                    ScreenWidth + parts_type_param.space_ * l_scale_x,//進むサイズy
			                    0f);
		}
		// A positive speed moves right, so the wrap jump is made negative to send the part back
		// left.
		if(l_speed > 0f){//スピードがマイナスじゃない時・・
			space *= -1f;
		}
		// 生成
		Vector3 pos = in_param.pos_;
		
		for(int i = 0; i < parts_type_param.loop_count_; i++){
			createPartsObject(in_param.type_, pos, in_param.scale_, vel, space);
			pos += (l_speed < 0f)? new Vector3(parts_type_param.space_ * l_scale_x, parts_type_param.space_ * l_scale_x, 0.1f)//スピードがマイナス
									: new Vector3(-(parts_type_param.space_ * l_scale_x), -(parts_type_param.space_ * l_scale_x), 0.1f);//スピードがプラス
		}
	}

	/// <summary>
	/// オブジェクト全体を動かす
	/// </summary>   
	private void moveObjectAll()
	{
		foreach(PartsObject parts in parts_object_list_){
			// 移動
			parts.move();
			
			// 座標によって位置を変更する
			Vector3 pos = parts.transform_.localPosition;
			// Only x decides when to wrap, so a part with zero x velocity never wraps.
			if(parts.vel_.x < 0f && pos.x <=  parts.end_x_){
				parts.transform_.localPosition = pos + parts.space_;

			}else if(parts.vel_.x > 0f && pos.x >=  parts.end_x_){
				parts.transform_.localPosition = pos + parts.space_;
			}
		}
	}

	/// <summary>
	/// パーツのタイプパラメータを取得
	/// </summary>
	/// <returns>The parts type parameter.</returns>
	/// <param name="l_type">type.</param>
	private PartsTypeParam getPartsTypeParam(PartsType l_type)
	{
		foreach(PartsTypeParam param in parts_type_param_){
			if(param.type_ == l_type){
				return param;
			}
		}
		// Logs an error and returns null when no entry has the requested type.
		Debug.LogError("type none");
		return null;
	}
}
}
