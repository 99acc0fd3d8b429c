/*
 * Scene controller for the title screen, which the FSM state actions reach through
 * TitleMain.instance. It holds the inspector-assigned objects those states share, such as the
 * custom popup, the handover check connector, the touch-start sprites and animations, the fade
 * quad, the keyboard and the Android back key. Private handlers such as _gameStart, _handover,
 * _handoverInputID and _handoverInputPassword send events to the title PlayMaker FSM, which moves
 * control into those states. It also opens a banner through SysNoahFacade on start, closes it on
 * destroy and forwards pause notifications to it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ellania.Tournament;

namespace ellania.Title
{
	public class TitleMain : SceneMain<TitleMain>
	{
		[SerializeField]
		private PlayMakerFSM fsm_ = null;

		[SerializeField]
		private TextMesh user_id_ = null;
	
		[SerializeField]
		private TitlePopupWindowCustom title_popup_window_custom_ = null;

		[SerializeField]
		private TitlePopupWindowParameterSettingConnecter title_popup_window_parameter_setting_connecter_ = null;
 
		[SerializeField]
		private tk2dSprite title_touch_start_in_sprite_ = null;

		[SerializeField]
		private tk2dSprite title_touch_start_white_in_sprite_ = null;
		
		[SerializeField]
		private tk2dSpriteAlphaAnimation title_touch_start_in_alpha_animation_ = null;
		
		[SerializeField]
		private tk2dSpriteAlphaAnimation title_touch_start_white_in_alpha_animation_ = null;


		[SerializeField]
		private tk2dSprite title_touch_start_roop_sprite_ = null;

		[SerializeField]
		private tk2dSprite title_touch_start_white_roop_sprite_ = null;
		
		[SerializeField]
		private tk2dSpriteAlphaAnimation title_touch_start_roop_alpha_animation_ = null;
		
		[SerializeField]
		private tk2dSpriteAlphaAnimation title_touch_start_white_roop_alpha_animation_ = null;

		[SerializeField]
		private FadeQuad fade_quad_ = null;

		[SerializeField]
		private TitlePointMoveController title_point_move_controller_ = null;

		[SerializeField]
		private AppTouchScreenKeyboard keyboard_ = null;

		[SerializeField]
		private AndroidBackKey android_back_key_ = null;
		
		[SerializeField]
		private SysNoahFacade noah_hundler_ = null;

		/// <summary>
		/// Colliders that setButtonEnables switches on and off together; null entries are skipped.
		/// </summary>
		[SerializeField]
		private List<BoxCollider2D> button_list_ = new List<BoxCollider2D>();

		/// <summary>
		/// getDefaultName picks from this list at random, so it must hold at least one entry.
		/// </summary>
		[SerializeField]
		private List<string> default_name_list_ = null;

		[SerializeField]
		private string clear_message_ = string.Empty;

		[SerializeField]
		private WebViewControl webview_control_ = null;
		
		[SerializeField]
		private WebViewConnecter webview_accept_user_policy_ = null;
		/// <summary>
		/// Set from outside through the property; TutorialQuestEntry casts it to a
		/// TutorialSequence.
		/// </summary>
		private int tutorial_sequential_id_ = 0;
		/// <summary>
		/// Within this class it is only set to true, by _tutorialSkipGameStart, and never reset.
		/// </summary>
		private bool is_tutorial_skip_ = false;
		private bool is_push_open_webview_ = false;	//他のボタンを押せなくするために利用規約だけ判定する
		
		//
		// Propaties
		//
		public TitlePopupWindowCustom popup_window_custom
		{
			get{return title_popup_window_custom_;}
		}

		public TitlePopupWindowParameterSettingConnecter title_popup_window_parameter_setting_connecter
		{
			get{return title_popup_window_parameter_setting_connecter_;}
		}

		public tk2dSpriteAlphaAnimation title_touch_start_in_alpha_animation
		{
			get{return title_touch_start_in_alpha_animation_;}
		}

		public tk2dSpriteAlphaAnimation title_touch_start_white_in_alpha_animation
		{
			get{return title_touch_start_white_in_alpha_animation_;}
		}

		public tk2dSpriteAlphaAnimation title_touch_start_roop_alpha_animation
		{
			get{return title_touch_start_roop_alpha_animation_;}
		}

		public tk2dSpriteAlphaAnimation title_touch_start_white_roop_alpha_animation
		{
			get{return title_touch_start_white_roop_alpha_animation_;}
		}

		public FadeQuad fade_quad
		{
			get{return fade_quad_;}
		}

		public int tutorial_sequential_id
		{
			get{return tutorial_sequential_id_;}
			set{tutorial_sequential_id_ = value;}
		}

		public bool is_tutorial_skip
		{
			get{return is_tutorial_skip_;}
		}

		public bool is_push_open_webview
		{
			get{return is_push_open_webview_;}
			set{is_push_open_webview_ = value;}
		}

		public WebViewControl webview_control
		{
			get { return webview_control_; }
		}

		public AppTouchScreenKeyboard keyboard
		{
			get { return keyboard_; }
		}

		public AndroidBackKey android_back_key
		{
			get{ return android_back_key_;}
		}

		//
		// Methods
		//
	
		public void resetGameStartAlpha()
		{
			_resetGameStartAlpha();
		}
	
		public void setButtonEnables(bool in_enables)
		{
			foreach (var button in button_list_)
			{	
				if (button != null)
				{
					button.enabled = in_enables;
				}
			}
		}

		/// <summary>
		/// Copies the terms URL from the system data into the terms web view connector;
		/// TitleConnectStartState calls this on entry.
		/// </summary>
		public void setTermsOfServiceUrl()
		{
			webview_accept_user_policy_.url_path = GameSystem.instance.system_data.terms_web_url;
		}

		public void playPointMove()
		{
			title_point_move_controller_.play();
		}

		public string getDefaultName()
		{
			// Random.Range with int arguments excludes the upper bound, so with 3 names the index
			// is 0, 1 or 2. An empty list would give index 0 and the lookup would throw.
			int number = UnityEngine.Random.Range(0,this.default_name_list_.Count);
			return this.default_name_list_[number];
		}


		//
		// MonoBehaviour methods
		//
		
		private void Start()
		{
			user_id_.text = ServerComm.GetAccountID();

			// The facade may not exist yet on the first launch, so the banner opens only when the
			// facade is found. OnDestroy and OnApplicationPause repeat the same null check.
			noah_hundler_ = SingletonBase<SysNoahFacade>.Instance;	//アプリケーション初回起動時「早いか保証できない」
			if (noah_hundler_ != null)
			{
				noah_hundler_.OpenBanner();
			}
		}

		private void Update()
		{	
		}

		private void OnDestroy()
		{
			if (noah_hundler_ != null)
			{
				noah_hundler_.CloseBanner();
			}
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			if (noah_hundler_ == null)
			{
				return ;
			}
			
			noah_hundler_.OnApplicationPause(pauseStatus);
		}

		//
		// Privates 
		//

		private void _gameStart()
		{
			playSe("dicide");
			fsm_.SendEvent("Start");
		}

		/// <summary>
		/// The flag is set before "Start" is sent so it is already in place when the FSM acts on
		/// that event.
		/// </summary>
		private void _tutorialSkipGameStart()
		{
			this.is_tutorial_skip_ = true;
			this._gameStart();
		}

		private void _clearAccount()
		{
			List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>> delegate_list = new List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>>();
			delegate_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO,_pushClearNG));
			delegate_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES,_pushClearOK));
			GameSystem.instance.popup_window.Open(clear_message_,delegate_list);	
		}

		private void _pushClearOK(tk2dButton in_source)
		{ 
		}

		private void _pushClearNG(tk2dButton in_source)
		{
		}

		private void _resetGameStartAlpha()
		{
			// Color is a struct, so each sprite's color is copied, its alpha changed and the copy
			// assigned back. The intro sprites end up invisible and the loop sprites fully opaque.
			Color alpha = title_touch_start_in_sprite_.color;
			alpha.a = 0.0f;
			title_touch_start_in_sprite_.color = alpha;
			alpha = title_touch_start_white_in_sprite_.color;
			alpha.a = 0.0f;
			title_touch_start_white_in_sprite_.color = alpha;

			alpha = title_touch_start_roop_sprite_.color;
			alpha.a = 1.0f;
			title_touch_start_roop_sprite_.color = alpha;
			alpha = title_touch_start_white_roop_sprite_.color;
			alpha.a = 1.0f;
			title_touch_start_white_roop_sprite_.color = alpha;
		}

		private void _handover()
		{ 
			Singleton<TitleMain>.instance.playSe("dicide");
			fsm_.SendEvent("Handover");
		}

		private void _handoverInputID()
		{
			fsm_.SendEvent("ID");
		}

		private void _handoverInputPassword()
		{
			fsm_.SendEvent("Password");
		}
	}
}
