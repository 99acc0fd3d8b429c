using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Shop
{    /// <summary>
	/// Shop System - メインステート
	/// </summary>
	[ActionCategory("Shop")]
	public class Shop_MainState : FsmStateAction
	{
		/// <summary>
		/// ショップメイン
		/// </summary>
		private ShopMain shop_main_;

		/// <summary>
		/// 開始時初期化
		/// </summary>
		public override void OnEnter()
		{	
			// ランチャーパネルを有効化
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
			
			// ショップメインを保存する
			shop_main_ = Singleton<ShopMain>.instance;
			
			// ヒットマスクを非表示。
			shop_main_.setHitMaskEnable(false);

			//黒いフェード
			shop_main_.list_fade.FadeAlphaTo(0f);
				
			//遷移アニメーションを出入口を変更(自宅スタートなので 1 へ )
			shop_main_.setMove_Animation(1);		
			
			//遷移アニメーションを入口を設置
			shop_main_.list_anime_top.setPoint (0);
			
			//ボタンの入力許可をオンにする
			shop_main_.setButton_Eneble(true);
						
			//バック
			shop_main_.back_button.gameObject.collider2D.enabled = true;
			// The back button is re-enabled and its tint reset together.
			shop_main_.back_button.color = Color.white;
			
			//メリアさまのピースの数。
			shop_main_.maria_peace_num_ = GameSystem.instance.game_data.user_data.cp_num;			
			
			// 退却ボタンをオン
			shop_main_.android_back_key.enabled				= true;
			// This add is paired with removals in OnExit and _androidBackKey. Removing an
			// unsubscribed delegate is a no-op, so the second removal is harmless. Each entry
			// leaves exactly one handler attached.
			shop_main_.android_back_key.back				+= _androidBackKey;			
		}
		
		/// <summary>
		/// 終了時
		/// </summary>
		public override void OnExit ()
		{
			//ボタン入力禁止
			shop_main_.setButton_Eneble(false);
			
			// 個数パネル非表示
			shop_main_.popup_num_object.SetActive(false);
			
			// 使用完了パネル非表示
			shop_main_.final_popup_object.SetActive(false);
			
			// 退却ボタン無効化			
			shop_main_.android_back_key.back				-= _androidBackKey;			
		}
		
		/// <summary>
		/// 退却ボタン押下時処理
		/// </summary>
		private void _androidBackKey()
		{
			// ランチャーパネルを無効化
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
			
			//ボタンの入力許可をオフにする
			shop_main_.setButton_Eneble(false);
			
			// キャンセル音を鳴らす
			shop_main_.playSe("cancel");
			
			// 退却ボタン無効化			
			shop_main_.android_back_key.back				-= _androidBackKey;			
			
			// ステートを変更する
			Fsm.Event( "Cancel" );
		}
	}
}
