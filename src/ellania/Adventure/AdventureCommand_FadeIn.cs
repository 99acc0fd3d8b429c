using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// フェードイン
	/// </summary>
	public class AdventureCommand_FadeIn : IAdventureCommand
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdventureCommand_FadeIn()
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
			// The fade belongs to the global GameSystem rather than the owner; parameters are
			// ignored.
			GameSystem.instance.fade.Fadein();
		}
		
		/// <summary>
		/// 更新
		/// </summary>
		public void update()
		{

		}
		
		/// <summary>
		/// コマンド終了判定
		/// </summary>
		/// <returns>終了 = true. 継続中 = false</returns>
		public bool trigger()
		{
			// Blocks the script until the global fade reports it is no longer fading.
			return !GameSystem.instance.fade.is_fadeing;
		}
		
		/// <summary>
		/// 終了処理
		/// </summary>
		public void final()
		{

		}
	}

}
