using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Shop
{    /// <summary>
	/// Shop System - フェードイン
	/// </summary>
	[ActionCategory("Shop")]
	public class ShopFadeInState : FsmStateAction
	{
		/// <summary>
		/// ショップメイン
		/// </summary>
		private ShopMain shop_main_instance_ = null;

		/// <summary>
		/// 開始初期化
		/// </summary>
		public override void OnEnter ()
		{
			// The instance is cached here because OnExit uses it to release the input guard.
			shop_main_instance_ = Singleton<ShopMain>.instance;
			
			// 遷移画面説明用のフェードイン/フェードアウトを開始する
			shop_main_instance_.list_fade.FadeAlphaTo( 0.0f );
			
			// 遷移アニメーションを出入口を変更(自宅スタートなので 1 へ )
			shop_main_instance_.setMove_Animation(1);
			
			// 遷移アニメーションを入口を設置
			shop_main_instance_.list_anime_top.setPoint(0);			
		}
		
		/// <summary>
		/// 毎フレーム処理
		/// </summary>
		public override void OnUpdate ()
		{
			// まだ透明度が 0 じゃない
			if( GameSystem.instance.fade.color.a > 0 ) {
				// The state waits until the alpha reaches 0 and the fade flag is also cleared.
				return;
			}
			// フェード演出が終わったのでステートを終わる。
			if( GameSystem.instance.fade.is_fadeing == false ) {
				// OnExit runs only after Finish, so input stays guarded until the fade has fully
				// ended.
				Finish ();
			}
		}
		
		/// <summary>
		/// 終了時関数
		/// </summary>
		public override void OnExit ()
		{
			// 入力ガードを解除
			shop_main_instance_.guard_collider.SetActive(false);
		}		
	}	
}
