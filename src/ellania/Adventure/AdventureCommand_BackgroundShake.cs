/*
 * Shakes the scene background for a set number of frames. init parses the duration and the shake
 * size and records the background's starting local position. Each update adds the offset from
 * AdventureUtility.getRolling for the current frame to that base position, and trigger reports
 * done once the frame count passes the duration. init must run before update, because update uses
 * the transform that init stores.
 */
using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// アドベンチャーコマンド　背景シェイク
	/// </summary>
	public class AdventureCommand_BackgroundShake : IAdventureCommand
	{
		AdventureSystemMain owner_ = null;
		Transform background_transform_ = null;

		bool is_end_ = false;
		int frame_ = 0;
		int size_ = 0;
		float max_frame_ =0;
		Vector3 base_position_ = Vector3.zero;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdventureCommand_BackgroundShake()
		{

		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="in_owner">In_owner.</param>
		/// <param name="in_param1">In_param1.</param>
		/// <param name="in_param2">In_param2.</param>
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
		{
			owner_ = in_owner;
			max_frame_ = float.Parse(in_param1, System.Globalization.CultureInfo.InvariantCulture);
			size_ = int.Parse(in_param2);
			is_end_ = false;

			background_transform_ = owner_.back_ground_field.bg_object.transform;
			base_position_ = background_transform_.localPosition;

			frame_ = 0;
		}

		/// <summary>
		/// 更新
		/// </summary>
		public void update()
		{
			frame_ ++;

			background_transform_.localPosition = base_position_ + AdventureUtility.getRolling(max_frame_, frame_, size_);

			// The test is strictly greater, so with a duration of 30 the last offset applied is
			// the one for frame 31.
			if (max_frame_ < frame_)
			{
				is_end_ = true;
			}
		}

		/// <summary>
		/// コマンド終了判定
		/// </summary>
		/// <returns>終了 = true. 継続中 = false</returns>
		public bool trigger()
		{
			return is_end_;
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		public void final()
		{
			owner_ = null;
			background_transform_ = null;
		}


	}
}
