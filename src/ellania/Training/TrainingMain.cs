/*
 * Scene controller for training. It holds references to the list holder, the top panel, the fade
 * and the PlayMaker FSM, and turns button handlers into FSM events. Awake initialises the portal
 * and subscribes to launcher and header events; OnDestroy unsubscribes and re-enables the launcher
 * panel. A scene change is requested by setting next_scene_name and next_parameter and then
 * sending an FSM event.
 */
using UnityEngine;
using ellania.Portal;

namespace ellania.Training
{
	public class TrainingMain : SceneMain< TrainingMain > {
		[SerializeField] TrainingListHolder training_list_holder_;
		[SerializeField] TrainingTop training_top_;
		[SerializeField] FadeQuad fade_quad_;
		[SerializeField] GameObject guard_collider_;
		[SerializeField] AndroidBackKey android_back_key_;
		[SerializeField] ellania.CardList.CardListCounter card_list_counter_;

		PlayMakerFSM main_fsm_;
		string next_scene_name_ = string.Empty;

		TrainingComeBackData training_back_data_ = new TrainingComeBackData();
		object next_parameter_;

		// コンポーネントアクセサ
		public PlayMakerFSM main_fsm { get { return main_fsm_; } }
		public TrainingListHolder training_list_holder { get { return training_list_holder_; } }
		public TrainingTop training_top { get { return training_top_; } }
		public FadeQuad fade_quad { get { return fade_quad_; } }
		public GameObject guard_collider { get{ return guard_collider_; } }
		public string next_scene_name { get { return next_scene_name_; } set { next_scene_name_ = value; } }
		public object next_parameter { get { return next_parameter_; } set { next_parameter_ = value; } }
		public TrainingComeBackData training_back_data { get { return training_back_data_; } set { training_back_data_ = value; } }

		// 戻るキー取得用
		public AndroidBackKey android_back_key { get { return android_back_key_; } }
		public CardList.CardListCounter card_list_counter { get { return card_list_counter_; } }

		void Awake()
		{
			// The FSM has to be found here, before any handler tries to send events to it.
			main_fsm_ = base.gameObject.GetComponent< PlayMakerFSM >();

			// ポータル起動
			GameSystem.portal_manager.Init();
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;

			playBgm( 0 );
			fade_quad_.Fadeout( 0.05f );
		}

        private void _pushLauncherButton(string in_scene_name)
        {
            _pushHeaderAndLauncherEvent( in_scene_name );
        }

        private void _pushHeaderButton()
        {
            // The header button leads to whatever scene name the header's strongest_finals object
            // holds.
            _pushHeaderAndLauncherEvent( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
        }

        private void _pushHeaderAndLauncherEvent(string in_scene_name)
        {
            // Ignored while GameSystem's global fade runs. next_parameter_ is cleared so a
            // parameter left from a long tap is not passed to the next scene.
            if ( !GameSystem.instance.fade.is_fadeing ) {
                Debug.Log( "Training _pushLauncherButton" );
                playSe( "select" );
                next_parameter_ = null;
                next_scene_name_ = in_scene_name;
                main_fsm_.SendEvent( "Launcher" );
            }
        }

		void OnDestroy()
		{
			PortalManager manager = GameSystem.portal_manager;
			// The portal manager or its controllers may already be gone during teardown, so each
			// one is checked separately before unsubscribing.
			if( manager == null ) { return; }
			if( manager._launcher_ctrl != null ) {
				manager._launcher_ctrl._push_event -= _pushLauncherButton;
				manager._launcher_ctrl.EnablePanel( true );
			}
			if( manager._header_ctrl != null ) {
				manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
			}
		}

		////共通処理////////////////////////////////////////////////
		void _back()
		{
			playSe( "cancel" );
			main_fsm_.SendEvent( "Back" );
		}

		// Reset
		void _reset()
		{
			// Materials are cleared before "Reset" only in material-select mode.
			if( training_list_holder_.training_type == TrainingType.MaterialSelect ) {
				// 素材をすべて解除
				training_list_holder_.resetMaterialCharacter( true );
			}

			playSe( "cancel" );
			main_fsm_.SendEvent( "Reset" );
		}

		// Decide
		void _decide()
		{
			playSe( "select" );
			main_fsm_.SendEvent( "Decide" );
		}

		// 強化する
		void _training()
		{
			playSe( "dicide" );
			main_fsm_.SendEvent( "Training" );
		}
	}
}
