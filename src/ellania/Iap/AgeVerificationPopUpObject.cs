/*
 * Drives a popup that asks for a birth year and month through a numeric on-screen keyboard.
 * startAgeVerification stores the result delegate and clears both fields. Each keyboard result
 * goes through the year or mouth setter, which parses it. Once both fields hold text, the OK
 * button is enabled again. OK passes the two numbers to the stored delegate.
 */
using UnityEngine;

namespace ellania.Iap {
public class AgeVerificationPopUpObject : MonoBehaviour {
	public delegate void delegateAgeResult(int in_year, int in_mouth);
	private delegateAgeResult delegate_age_result_ = null;

	/// <summary>
	/// Unparsable input and "0" both parse to 0 and leave the field unchanged. Other values are
	/// written back normalized, so "0123" becomes "123".
	/// </summary>
	public string year {
		get { return user_year_.text; }
		set {
			int l_num = _intTryParse(value);
			if(l_num == 0){
				return;
			}
			user_year_.text = l_num.ToString();
			_setButtonEnable(_check());
		}
	}
	public string mouth {
		get { return user_mouth_.text; }
		set {
			int l_num = _intTryParse(value);
			if(l_num == 0){
				return;
			}
			user_mouth_.text = l_num.ToString();
			_setButtonEnable(_check());
		}
	}

	[SerializeField]
	private tk2dSprite			button_sprite_	= null;

	[SerializeField]
	private BoxCollider2D		age_button_		= null;

	[SerializeField]
	private TextMesh 			user_year_		= null;

	[SerializeField]
	private TextMesh			user_mouth_		= null;

	[SerializeField]
	private AppTouchScreenKeyboard keyboard_	= null;

	/// <summary>
	/// Must run before OK is pressed so the delegate is set; it also clears leftover input from an
	/// earlier use.
	/// </summary>
	public void startAgeVerification(delegateAgeResult in_result){
		delegate_age_result_ = in_result;
		user_year_.text = string.Empty;
		user_mouth_.text = string.Empty;

		_setButtonEnable(false);
	}

	private void Awake() {
		_setButtonEnable(false);
	}

	/// <summary>
	/// Checks only that both fields are non-empty, not the number ranges.
	/// </summary>
	private bool _check() {
		if(user_year_.text == string.Empty) {
			return false;
		}
		if(user_mouth_.text == string.Empty) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Logs a warning and returns 0 on failure, so callers cannot tell it from a real 0.
	/// </summary>
	private int _intTryParse(string in_str) {
		int l_num = 0;
		bool l_ret = int.TryParse(in_str, out l_num);
		if(l_ret == false){
			Debug.LogWarning("NumberFormatException:" + in_str);
		}
		return l_num;
	}

	/// <summary>
	/// Disabling greys the sprite and turns off the collider, so the button takes no taps.
	/// </summary>
	private void _setButtonEnable(bool in_enable){
		if(in_enable){
			button_sprite_.color = Color.white;
			age_button_.enabled = true;
		}else{
			button_sprite_.color = Color.gray;
			age_button_.enabled = false;
		}
	}

	// UIイベント --------------

	private void _pushOK() {
		if(delegate_age_result_ != null){
			IapFacade l_iap_facade = Singleton<IapFacade>.instance;
			l_iap_facade.playSe("select");
			// Both texts were written by the setters as numbers, since the button is enabled only
			// after both are set.
			delegate_age_result_(int.Parse(user_year_.text), int.Parse(user_mouth_.text));
		}else{
			Debug.LogWarning("AgeVerificationPopUpObject > delegate_age_result not found...");
		}
	}

	private void _pushYear() {
		IapFacade l_iap_facade = Singleton<IapFacade>.instance;
		// The hit mask stays on while the keyboard is open and is turned off in the result
		// callback.
		l_iap_facade.setHitMask(true);
		AppTouchScreenKeyboardInfo l_info = new AppTouchScreenKeyboardInfo();
		l_info.type = TouchScreenKeyboardType.NumberPad;
		l_info.delegate_result = this.delegateYearKeyboardResult;
		// Year input is capped at 4 digits and month input at 2.
		l_info.message_max_ = 4;
		l_info.init_message_ = string.Empty;
		l_info.debug_message_ = "1990";
		keyboard_.stertKeyboard(l_info);
	}

	private void delegateYearKeyboardResult(string in_result) {
		IapFacade l_iap_facade = Singleton<IapFacade>.instance;
		l_iap_facade.setHitMask(false);
		year = in_result;
	}

	private void _pushMouth() {
		IapFacade l_iap_facade = Singleton<IapFacade>.instance;
		l_iap_facade.setHitMask(true);
		AppTouchScreenKeyboardInfo l_info = new AppTouchScreenKeyboardInfo();
		l_info.type = TouchScreenKeyboardType.NumberPad;
		l_info.delegate_result = this.delegateMouthKeyboardResult;
		l_info.message_max_ = 2;
		l_info.init_message_ = string.Empty;
		l_info.debug_message_ = "6";
		keyboard_.stertKeyboard(l_info);
	}

	private void delegateMouthKeyboardResult(string in_result) {
		IapFacade l_iap_facade = Singleton<IapFacade>.instance;
		l_iap_facade.setHitMask(false);
		mouth = in_result;
	}
}

} //namespace ellania.Iap
