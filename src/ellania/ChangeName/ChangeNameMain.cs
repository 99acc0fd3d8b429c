/*
 * Scene controller for the rename screen: it holds the scene's serialized objects, exposes them
 * read-only to the PlayMaker state actions, and records which field, name or profile, was touched.
 * Its private handlers drive the scene's PlayMakerFSM with Back, Touch or Done events. Awake
 * initializes the portal manager, subscribes to its launcher and header buttons and starts
 * background music; those subscriptions are removed after a successful scene change and again in
 * OnDestroy.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.ChangeName {
public class ChangeNameMain : SceneMain<ChangeNameMain> {
	[SerializeField]
	private ChangeNameTop						change_name_top_ = null;
	[SerializeField]
	private	NameConfirmPopupWindow				confirm_popup_ = null;
	[SerializeField]
	private	NameConfirmPopupWindow				decide_popup_ = null;
	[SerializeField]
	private GameObject							guard_collider_ = null;
	[SerializeField]
	private	tk2dSprite							button_sprite_ = null;
	[SerializeField]
	private AndroidBackKey						android_back_key_ = null;
	[SerializeField]
	private AppTouchScreenKeyboard				key_board_ = null;
	[SerializeField]
	private BoxCollider2D						back_button_collider_ = null;

	/// <summary>
	/// None holds until a name or profile area is touched; ChangeNameInputState acts only on Name
	/// and Profile.
	/// </summary>
	public enum inputType{
		None,
		Name,
		Profile,
	}

	private PlayMakerFSM main_fsm_	= null;
	private inputType	current_input_type_ = inputType.None;
	/// <summary>
	/// Filled in Awake from the button sprite's own BoxCollider2D rather than serialized.
	/// </summary>
	private BoxCollider2D button_collider_ = null;
	private string			next_scene_name_ = string.Empty;

	[SerializeField]
	private string			debug_name_ = "ツカム";
	[SerializeField]
	private string			debug_profile_ = "１２３４５６7890１２３４５６７８９０";

	public string next_scene_name {
		get {
			return next_scene_name_;
		}
	}
	public ChangeNameTop change_name_top {
		get {
			return change_name_top_;
		}
	}
	public inputType current_input_type {
		get {
			return current_input_type_;
		}
	}
	public NameConfirmPopupWindow confirm_popup {
		get {
			return confirm_popup_;
		}
	}
	public NameConfirmPopupWindow decide_popup {
		get {
			return decide_popup_;
		}
	}
	public GameObject guard_collider {
		get {
			return guard_collider_;
		}
	}
	public BoxCollider2D button_collider {
		get {
			return button_collider_;
		}
	}
	public tk2dSprite button_sprite {
		get {
			return button_sprite_;
		}
	}
	public string debug_name {
		get {
			return debug_name_;
		}
	}
	public string debug_profile {
		get {
			return debug_profile_;
		}
	}
	public AndroidBackKey android_back_key {
		get {
			return android_back_key_;
		}
	}
	public AppTouchScreenKeyboard key_board {
		get {
			return key_board_;
		}
	}
	public BoxCollider2D back_button_collider {
		get {
			return back_button_collider_;
		}
	}
	
	public string clipString( string in_str, int in_max )
	{
		return _clipString(in_str, in_max);
	}
	//-------------------Private---------------------//
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake () {
		//! FsmCache
		main_fsm_ = GetComponent<PlayMakerFSM>();

		//! ポータルコンポーネント初期化
		GameSystem.portal_manager.Init();
		GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
		GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;

		playBgm(0);

		// The button sprite's GameObject must carry a BoxCollider2D; ChangeNameMainState enables
		// or disables it.
		button_collider_ = button_sprite_.gameObject.GetComponent<BoxCollider2D>();

		key_board_.enabled = false;
	}

	private void _pushLauncherButton(string in_scene_name)
	{
		_pushHeaderAndLauncherEvent(in_scene_name);
	}
	private void _pushHeaderButton()
	{
		_pushHeaderAndLauncherEvent(GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name);
	}

	private void _pushHeaderAndLauncherEvent( string in_scene_name )
	{
		// Presses are ignored while the screen is faded or a fade is running, so they do nothing
		// during a transition.
		if (GameSystem.instance.fade.color.a > 0) { return; }
		if (GameSystem.instance.fade.is_fadeing) { return; }

		playSe("select");

		back_button_collider_.enabled = false;
		GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);

		// Handlers are removed only when setScene reports success; on failure they stay attached
		// and a later press can try again.
		if (GameSystem.scene_manager.setScene(in_scene_name, null)) {
			GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
		}
	}
	
	private void OnDestroy () {
		GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
		GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
	}
	
	private string _clipString( string in_str, int in_max )
	{
		// Keeps the first in_max characters, so 30 characters clipped to 24 keep indices 0 to 23;
		// strings of in_max or fewer come back unchanged, and a null string throws on Length.
		if (in_max < in_str.Length) {
			return in_str.Substring(0, in_max);
		}
		
		return in_str;
	}
	
	private void _back()
	{
		//! FSM
		playSe("cancel");
		main_fsm_.SendEvent("Back");

		// The back button collider stays off until ChangeNameMainState enables it on its next
		// entry, so repeated taps do not resend Back.
		back_button_collider_.enabled = false;
	}
	
	private void _pushNameArea()
	{
		// The input type must be set before Touch, because ChangeNameInputState reads it on entry.
		current_input_type_ = inputType.Name;

		//! FSM
		main_fsm_.SendEvent("Touch");
	}

	private void _pushProfileArea()
	{
		current_input_type_ = inputType.Profile;

		//! FSM
		main_fsm_.SendEvent("Touch");
	}
	
	private void _send()
	{
		//! FSM
		playSe("select");
		main_fsm_.SendEvent("Done");
	}
	
	private void _pushPopup()
	{
		//! FSM
		main_fsm_.SendEvent("Touch");
	}
}
}
