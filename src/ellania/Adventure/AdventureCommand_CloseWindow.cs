using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// メッセージのウィンドウを隠す
	/// </summary>
	public class AdventureCommand_CloseWindow : IAdventureCommand
	{
		AdventureSystemMain owner_ = null;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdventureCommand_CloseWindow()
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
			// Starts the window's exit animation; update does nothing while it plays.
			owner_.message_window.outAnimation();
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
			// Completion depends entirely on the window's isAnimation flag.
			return owner_.message_window.isAnimation;
		}
		
		/// <summary>
		/// 終了処理
		/// </summary>
		public void final()
		{
			owner_ = null;
		}
	}

}
