/*
 * Scene root for the battle piece screen. Other parts of the screen reach its references through
 * the instance, and it turns launcher and header button presses into a scene change. Awake
 * subscribes to both button events, hides the guard collider and starts BGM 0. A press is ignored
 * while the global fade runs or connecting_flg_ is set. Otherwise it raises the guard collider,
 * stores the target scene and sends DataUpdate to the PlayMaker FSM. setScene later switches to
 * next_scene_name_ with the current scene's parameter and unsubscribes. OnDestroy unsubscribes
 * again and re-enables the launcher panel.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.BattlePiece
{
	/// <summary>
	/// 戦闘ピースメイン
	/// </summary>
	public class BattlePieceMain : SceneMain<BattlePieceMain>
	{
		/// <summary>
		/// 戦闘用ピーストップ
		/// </summary>
		[SerializeField]
		private BattlePieceTop				battle_piece_top_;

		/// <summary>
		/// フェード
		/// </summary>
		[SerializeField]
		private FadeQuad					fade_quad_;

		/// <summary>
		/// This is taken from the same GameObject in Awake and receives the DataUpdate event.
		/// </summary>
		private PlayMakerFSM				main_fsm_;

		/// <summary>
		/// 遷移シーン名
		/// </summary>
		private string						next_scene_name_ = string.Empty;

		/// <summary>
		/// データ受信中は true
		/// </summary>
		private bool                        connecting_flg_;

		/// <summary>
		/// 戻るボタンキー
		/// </summary>
		[SerializeField]
		private AndroidBackKey				android_back_key_;

		/// <summary>
		/// シーン遷移先
		/// </summary>
		public string next_scene_name
		{
			get
			{
				return next_scene_name_;
			}
			set
			{
				next_scene_name_ = value;
			}
		}

		/// <summary>
		/// 戦闘用ピーストップ
		/// </summary>
		public BattlePieceTop battle_piece_top
		{
			get
			{
				return battle_piece_top_;
			}
		}

		/// <summary>
		/// フェード
		/// </summary>
		public FadeQuad fade_quad
		{
			get
			{
				return fade_quad_;
			}
		}

		/// <summary>
		/// 通信状態かどうか
		/// </summary>
		public bool connecting_flg
		{
			get
			{
				return connecting_flg_;
			}
			set
			{
				connecting_flg_ = value;
			}
		}

		/// <summary>
		/// 戻るボタンキー
		/// </summary>
		public AndroidBackKey android_back_key
		{
			get
			{
				return android_back_key_;
			}
		}

		/// <summary>
		/// 持ち上限カウンター
		/// </summary>
		[SerializeField]
		private CardList.CardListCounter card_list_counter_;

		/// <summary>
		/// 持ち上限カウンター
		/// </summary>
		public CardList.CardListCounter card_list_counter
		{
			get
			{
				return card_list_counter_;
			}
		}
		/// <summary>
		///  情報スライド
		/// </summary>
		[SerializeField]
		private InfoSlide info_slide_;

		/// <summary>
		///  情報スライド
		/// </summary>
		public InfoSlide info_slide
		{
			get
			{
				return info_slide_;
			}
		}

		/// <summary>
		/// ロックアニメ
		/// </summary>
		[SerializeField]
		private PointMoveAnimation lock_anim_;

		/// <summary>
		/// ロックアニメ
		/// </summary>
		public PointMoveAnimation lock_anim
		{
			get{ return lock_anim_; }
		}
		
		/// <summary>
		/// The guard collider is hidden in Awake and raised when a scene change is accepted.
		/// </summary>
		[SerializeField]
		private GameObject guard_collider_;
		
		public GameObject guard_collider
		{
			get{ return guard_collider_; }
		}

		public void setScene()
		{
			// シーン破棄
			GameSystem.scene_manager.setScene (next_scene_name_, GameSystem.scene_manager.current_scene.parameter_);
			// 遷移のためイベントは購読解除
			GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
		}

		/// <summary>
		/// 最初
		/// </summary>
		private void Awake()
		{
			main_fsm_ = GetComponent<PlayMakerFSM>();
			// Init runs before the subscriptions that reach into its launcher and header
			// controllers.
			GameSystem.portal_manager.Init ();
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
			guard_collider_.SetActive(false);

			playBgm(0);
		}

		private void OnDestroy()
		{
			// The launcher controller alone decides whether both handlers are removed and the
			// panel is re-enabled.
			if(GameSystem.portal_manager._launcher_ctrl != null)
			{
				GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
				GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
				GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
			}
		}
		
		private void _pushLauncherButton(string in_scene_name)
		{
			// シーン遷移
			_pushHeaderAndLauncherEvent(in_scene_name);
		}
		
		private void _pushHeaderButton()
		{
			// Header presses go to the strongest finals scene name that the header controller
			// holds.
			_pushHeaderAndLauncherEvent (GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name);
		}
		
		private void _pushHeaderAndLauncherEvent(string in_scene_name)
		{
			// フェード中かどうか
			if(!GameSystem.instance.fade.is_fadeing && !connecting_flg_)
			{
				// The guard collider goes up before the FSM event to block further input, and this
				// class does not lower it again.
				guard_collider_.SetActive(true);
				playSe ("select");
				next_scene_name_ = in_scene_name;
				main_fsm_.SendEvent ("DataUpdate");
			}
		}
		/// <summary>
		/// フェードイン
		/// </summary>
		private void _fadeIn()
		{
			fade_quad_.Fadein();
		}
	}
}
