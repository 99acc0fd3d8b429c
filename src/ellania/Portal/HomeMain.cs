/*
 * Drives the home screen: it holds the scene's widgets, lists and web views, exposes them to a
 * PlayMaker FSM, and turns button, launcher and header pushes into scene changes. Unity runs Awake
 * first to give each list its row prototype. init then sets up the portal, the web view URLs and
 * callbacks, and resets the flags, before sceneStart starts the animations. Scene changes made
 * here go through _setScene, whose _closeScene step sets is_scene_moving_ and locks all buttons.
 * Locked features, network loss and the back-to-title request are handed to the FSM as named
 * events. Update polls the information web view that _pushInformation prepares, and OnDestroy
 * undoes init's subscriptions.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania.Home;
using ellania.Tutorial;

namespace ellania.Portal
{
	/// <summary>
	/// HomeMainクラス
	/// </summary>
	public class HomeMain : SceneMain<HomeMain>
	{
		[SerializeField]
		private string debug_server_path_ = "203.0.113.10";
		[SerializeField]
		private PlayMakerFSM fsm_;
		[SerializeField]
		private Present present_;
		[SerializeField]
		private AreaPlaceManager area_place_manager_;
		[SerializeField]
		private PvpIconItem pvp_icon_item_;
		[SerializeField]
		private BossBattleIconItem boss_battle_icon_item_;
		[SerializeField]
		private EventIconItem event_icon_item_;
		[SerializeField]
		private CaltavanStoryIconItem caltavan_story_icon_item_;
		[SerializeField]
		private ApuriControl apuri_control_;
		[SerializeField]
		private PointMove cloud_move_;
		[SerializeField]
		private FadeQuad fade_quad_;
		[SerializeField]
		private HomePopupWindowCustom home_popup_window_custom_;
		[SerializeField]
		private HomePopupWindowParameterSettingConnecter home_popup_window_param_setting_connecter_;
		[SerializeField]
		private tk2dSpriteAlphaAnimation caltavan_story_background_;
		[SerializeField] private LoginBonusItem login_bonus_item_;
		[SerializeField] private LoginBonusList login_bonus_list_;
		[SerializeField] private NextLoginBonusItem next_login_bonus_item_;
		[SerializeField] private NextLoginBonusList next_login_bonus_list_;
		[SerializeField] private LoginBonusList login_bonus_only_list_;
		[SerializeField] private LoginBonusOnlyItem login_bonus_only_item_;
		[SerializeField] private CaltavanStoryList caltavan_story_list_;
		[SerializeField] private CaltavanStoryItem caltavan_story_item_;
		[SerializeField]
		private HomePointMoveAnimationManager home_point_move_animation_manager_;
		[SerializeField]
		private HomeParty home_party_;
		[SerializeField]
		private AndroidBackKey android_back_key_;
		[SerializeField]
		private bool debug_login_;
		[SerializeField]
		private WebViewControl info_webview_control_;
		[SerializeField]
		private WebViewConnecter info_webview_connecter_;
		[SerializeField]
		private BannerWebViewControl banner_webview_control_;
		[SerializeField]
		private WebViewConnecter banner_webview_connecter_;

		/// <summary>
		/// Condition message set by _pushPvp and _pushBoss just before they send NotOpen, so the
		/// FSM can read it through target_open_condition_text.
		/// </summary>
		private string target_open_condition_text_ = string.Empty;
		private List<LoginStamp> login_bonus_stamp_list_;
		/// <summary>
		/// Set from outside through caltavan_data_list; _pushXss will not open the story list while
		/// it is null or empty.
		/// </summary>
		private CaltavanStoryData[] caltavan_data_list_;
		private string helper_bonus_message_ = string.Empty;
		/// <summary>
		/// Stored by setNextSceneParameter and passed only to the Map scene by _pushPlace; every
		/// other _setScene call here passes null.
		/// </summary>
		private object scene_parameter_;

		/// <summary>
		/// Gates backTitleEvent; init and _closeScene clear it, and only outside code sets it,
		/// through is_use_popup.
		/// </summary>
		private bool is_use_popup_;
		/// <summary>
		/// Set by _closeScene and cleared only in _init, so once a scene change begins,
		/// backTitleEvent and _pushInformation stay ignored.
		/// </summary>
		private bool is_scene_moving_;
		/// <summary>
		/// is_push_info_ and is_open_webview_ hold the state of the information web view that
		/// Update advances: pushed, then opened, then both cleared on close.
		/// </summary>
		private bool is_push_info_;
		private bool is_open_webview_;

		public bool debug_login {
			get { return debug_login_; }
			set { debug_login_ = value; }
		}
		public string debug_server_path { get { return debug_server_path_; } }
		
		public PlayMakerFSM fsm { get { return fsm_; } }
		public Present present { get { return present_; } }
		public FadeQuad fade_quad { get { return fade_quad_; } }
		public AndroidBackKey android_back_key { get { return android_back_key_; } }
		public ApuriControl apuri_control { get { return apuri_control_; } }

		public HomePointMoveAnimationManager home_point_move_animation_manager { get { return home_point_move_animation_manager_; } }
		public tk2dSpriteAlphaAnimation caltavan_story_background { get { return caltavan_story_background_; } }

		public AreaPlaceManager area_place_manager { get { return area_place_manager_; } }
		public PvpIconItem pvp_icon_item { get { return pvp_icon_item_; } }
		public BossBattleIconItem boss_battle_icon_item { get { return boss_battle_icon_item_; } }
		public EventIconItem event_icon_item { get { return event_icon_item_; } }
		public CaltavanStoryIconItem caltavan_story_icon_item { get { return caltavan_story_icon_item_; } }
		public HomeParty home_party { get { return home_party_; } }

		public HomePopupWindowCustom home_popup_window_custom { get { return home_popup_window_custom_; } }
		public HomePopupWindowParameterSettingConnecter home_popup_window_param_setting_connecter { get { return home_popup_window_param_setting_connecter_; } }

		
		public List<LoginStamp> login_bonus_stamp_list { get { return login_bonus_stamp_list_; } set { login_bonus_stamp_list_ = value; } }
		public LoginBonusList login_bonus_list { get { return login_bonus_list_; } }
		public NextLoginBonusList next_login_bonus_list { get { return next_login_bonus_list_; } }
		public LoginBonusList login_bonus_only_list { get { return login_bonus_only_list_; } }
		
		public CaltavanStoryData[] caltavan_data_list { get { return caltavan_data_list_; } set { caltavan_data_list_ = value; } }
		public CaltavanStoryList caltavan_story_list { get { return caltavan_story_list_; } }
		
		public BannerWebViewControl banner_webview_control { get { return banner_webview_control_; } }
		public WebViewConnecter banner_webview_connecter { get { return banner_webview_connecter_; } }
		public WebViewControl info_webview_control { get { return info_webview_control_; } }
		public WebViewConnecter info_webview_connecter { get { return info_webview_connecter_; } }
		
		public string target_open_condition_text { get { return target_open_condition_text_; } set { target_open_condition_text_ = value; } }
		public string helper_bonus_message { get { return helper_bonus_message_; } set { helper_bonus_message_ = value; } }
		public bool is_use_popup { get { return is_use_popup_; } set { is_use_popup_ = value; } }
		public bool is_scene_moving { get { return is_scene_moving_; } }
		
		//=========================================================================
		// アクセス関数.
		//=========================================================================
		public void init() { _init(); }

		/// <summary>
		/// Calls setPoint(1) on the home button animations, then starts the cloud movement and the
		/// apuri control; the xss button animation is included only when its feature is released.
		/// </summary>
		public void sceneStart() {
			home_point_move_animation_manager_.infomation_button_move_animation.setPoint(1);
			home_point_move_animation_manager_.present_button_move_animation.setPoint(1);
			home_point_move_animation_manager_.menu_button_move_animation.setPoint(1);
			home_point_move_animation_manager_.party_member_move_animation.setPoint(1);
			home_point_move_animation_manager_.extra_menu_move_animation.setPoint(1);

			if (caltavan_story_icon_item_.is_feature_release) {
				home_point_move_animation_manager_.xss_button_move_animation.setPoint(1);
			}

			cloud_move_.start();
			apuri_control_.play();
		}

		public void setNextSceneParameter(object in_scene_parameter) { scene_parameter_ = in_scene_parameter; }

		/// <summary>
		/// _pushPlace starts the change to Map with scene_parameter_, and then the launcher panel
		/// is turned off.
		/// </summary>
		public void goToMap() {
			_pushPlace();
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
		}

		public void setScene(string in_scene_name, object in_parameter = null) {
			_setScene(in_scene_name, in_parameter);
		}

		public void setButtonEnable(bool in_enabled) { _setButtonEnable(in_enabled); }

		public void playBgm() { playBgm("bgm_home_menu"); }
		
		public void setupInformation() { _pushInformation(); }
		
		/// <summary>
		/// Pair this with unregisterLauncherEvent; OnDestroy calls both unregister methods, so the
		/// handlers are removed when this object is destroyed.
		/// </summary>
		public void registerLauncherEvent() {
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
		}
		
		public void unregisterLauncherEvent() {
			GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
		}
		
		public void registerHeaderEvent() {
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
		}
		
		public void unregisterHeaderEvent() {
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
		}
		
		/// <summary>
		/// Does nothing until popups are allowed or once a scene change has begun; otherwise it
		/// plays the cancel sound and lets the FSM handle BackTitle.
		/// </summary>
		public void backTitleEvent() {
			if (is_use_popup == false || is_scene_moving == true) return;
			playSe("cancel");
			fsm_.SendEvent("BackTitle");
		}
		
		//=========================================================================
		// モノビヘイビア関数.
		//=========================================================================
		private void Awake() {
			// Each list gets its row prototype here in Awake, before any list is filled; the
			// bonus-only list is a LoginBonusList but uses LoginBonusOnlyItem rows.
			login_bonus_list_.initialize<LoginBonusItem>(login_bonus_item_);
			next_login_bonus_list_.initialize<NextLoginBonusItem>(next_login_bonus_item_);
			login_bonus_only_list_.initialize<LoginBonusOnlyItem>(login_bonus_only_item_);
			caltavan_story_list_.initialize<CaltavanStoryItem>(caltavan_story_item_);
		}
		
		/// <summary>
		/// Polls the information web view while is_push_info_ is set. First it waits for
		/// is_load_end and opens the view once. While the view is open, loss of network forces it
		/// closed and raises NetworkError. When the view reports is_close, the buttons are enabled
		/// again and both flags reset, so a later push starts over.
		/// </summary>
		private void Update() {
			if (is_push_info_ == true) {
				if (is_open_webview_ == false) {
					if (info_webview_control_.is_load_end == true) {
						info_webview_control_.open();
						is_open_webview_ = true;
					}
				} else {
					if (Application.internetReachability == NetworkReachability.NotReachable) {
						_pushInformationClose();
						fsm_.SendEvent("NetworkError");
					}
					
					if (info_webview_control_.is_close == true) {
						_setButtonEnable(true);
						is_push_info_ = false;
						is_open_webview_ = false;
					}
				}
			}
		}

		//=========================================================================
		// home 関数.
		//=========================================================================
		private void OnDestroy () {
			unregisterHeaderEvent();
			unregisterLauncherEvent();

			GameSystem.portal_manager._header_ctrl._strongest_finals.setPlayerStatusFrameEnable(false);
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);

			info_webview_control_.push_callback_ -= _closeScene;
			banner_webview_control_.push_callback_ -= _closeScene;

			if (TutorialController.sequential_id != TutorialSequence.End) {
				GameSystem.portal_manager.Exit();
			}
		}
		
		/// <summary>
		/// Setup run through init: initializes the portal, stops any BGM that is playing, and sets
		/// both web view connecters to URLs from system data. It subscribes _closeScene to the push
		/// callbacks of both web views, so a push inside either one locks the home buttons just as
		/// a scene change does.
		/// </summary>
		private void _init() {
			GameSystem.portal_manager.Init();
			
			if (GameSystem.instance.audio_system.IsPlayingBgm() == true) stopBgm();

			info_webview_connecter_.url_path = GameSystem.instance.system_data.notice_url;
			banner_webview_connecter_.url_path = GameSystem.instance.system_data.home_banner_url;

			info_webview_control_.push_callback_ += _closeScene;
			banner_webview_control_.push_callback_ += _closeScene;
			is_use_popup_ = false;
			is_scene_moving_ = false;
		}

		private void _back () {
			info_webview_control_.forcedClose();
		}

		private void _pushLauncherButton(string in_scene_name) {
			_pushHeaderAndLauncherEvent(in_scene_name);
		}

		private void _pushHeaderButton() {
			_pushHeaderAndLauncherEvent(GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name);
		}

		/// <summary>
		/// Shared by launcher and header pushes. BGM stops and _closeScene locks input before the
		/// fade check, so a push during a fade still locks the buttons but changes no scene.
		/// Otherwise the popup closes, and the scene changes only once the tutorial has reached
		/// TutorialWindowSelectMap or a later step.
		/// </summary>
		private void _pushHeaderAndLauncherEvent(string in_scene_name) {
			stopBgm();
			_closeScene();
			
			if (GameSystem.instance.fade.is_fading == true) return;
			
			home_popup_window_custom_.Close();
			
			if (TutorialController.sequential_id >= TutorialSequence.TutorialWindowSelectMap)
				_setScene(in_scene_name, null);
		}

		/// <summary>
		/// Marks a scene change as in progress, forbids popups, locks every button and force-closes
		/// the banner web view; the information web view is left as it is.
		/// </summary>
		private void _closeScene() {
			is_scene_moving_ = true;
			is_use_popup_ = false;
			_setButtonEnable(false);
			banner_webview_control_.forcedClose();
		}

		private void _pushPlace () {
			stopBgm();

			_setScene("Map", scene_parameter_);
		}
		
		private void _pushMenu () {
			stopBgm();
			
			_setScene("Menu", null);
		}

		/// <summary>
		/// BGM keeps playing because _setScene skips stopBgm for Present.
		/// </summary>
		private void _pushPresent () {
			_setScene("Present", null);
		}

		/// <summary>
		/// PvP opens only when pvp_open is exactly 1; otherwise the FSM gets NotOpen, with the
		/// unlock condition in target_open_condition_text_. _pushBoss follows the same pattern
		/// using bossbattle_open.
		/// </summary>
		private void _pushPvp () {
			if( GameSystem.instance.game_data.user_data.pvp_open != 1) {
				playSe("select");
				target_open_condition_text_ = "1章8話クリアで開放！";
				fsm_.SendEvent("NotOpen");
				return;
			}
			
			_setScene("PvP", null);
		}
		
		private void _pushBoss () {
			if(GameSystem.instance.game_data.user_data.bossbattle_open != 1) {
				playSe("select");
				target_open_condition_text_ = "1章5話クリアで開放！";
				fsm_.SendEvent("NotOpen");
				return;
			}

			
			_setScene("BossSystem", null);
		}

		/// <summary>
		/// Changes no scene itself: when story data is present it plays the select sound and sends
		/// CaltavanStory to the FSM; a null or empty list only logs an error.
		/// </summary>
		private void _pushXss () {
			if (caltavan_data_list_ == null) {
				Debug.LogError("none list.");
				return;
			}

			if (caltavan_data_list_.Length == 0) {
				Debug.LogError("none data.");
				return;
			}

			playSe("select");
			fsm_.SendEvent("CaltavanStory");
		}
		
		/// <summary>
		/// Ignored during a scene change; when offline it raises NetworkError without locking
		/// anything. Otherwise it locks the buttons, prepares the information web view and sets
		/// is_push_info_, leaving Update to open the view once loading ends.
		/// </summary>
		private void _pushInformation() {
			if (is_scene_moving == true) return;

			if (Application.internetReachability == NetworkReachability.NotReachable) {
				fsm_.SendEvent("NetworkError");
				return;
			}

			_setButtonEnable(false);
			info_webview_connecter_.setWebViewSettingPreparation();
			Singleton<HomeMain>.instance.playSe("select");
			is_push_info_ = true;
		}
		
		private void _pushInformationClose() {
			info_webview_control_.forcedClose();
		}

		private void _pushCloseWindow() { 
			Singleton<HomeMain>.instance.playSe("select");
			home_popup_window_custom_.Close();
		}

		
		/// <summary>
		/// The order matters. _closeScene runs first, so input is locked even when the change is
		/// skipped; BGM stops except for Present; during a fade the method returns without changing
		/// scene; and the select sound is skipped during tutorial steps.
		/// </summary>
		private void _setScene(string in_scene_name, object in_obj) {
			_closeScene();

			//プレゼント一覧画面に遷移するときはBGMを消さない
			if (in_scene_name != "Present")
				stopBgm();

			if (GameSystem.instance.fade.is_fading == true) return;
			
			if (!TutorialController.isTutorial(TutorialController.sequential_id))
				playSe("select");
			GameSystem.scene_manager.setScene(in_scene_name, in_obj);
		}

		/// <summary>
		/// Turns all home input on or off together: the launcher panel, open places, present, the
		/// four icon items, the story list, and the colliders of the menu and back button objects,
		/// each of which must have a BoxCollider2D.
		/// </summary>
		private void _setButtonEnable(bool in_enabled) {
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(in_enabled);
			area_place_manager_.setOpenPlaceEnable(in_enabled);
			present_.setButtonEnable(in_enabled);
			pvp_icon_item_.setButtonEnable(in_enabled);
			boss_battle_icon_item_.setButtonEnable(in_enabled);
			event_icon_item_.setButtonEnable(in_enabled);
			caltavan_story_icon_item_.setButtonEnable(in_enabled);

			home_point_move_animation_manager_.menu_button_move_animation.GetComponent<BoxCollider2D>().enabled = in_enabled;
			caltavan_story_list_.setButtonEnable(in_enabled);
			home_point_move_animation_manager_.back_button_move_animation.GetComponent<BoxCollider2D>().enabled = in_enabled;
		}
	}
}
