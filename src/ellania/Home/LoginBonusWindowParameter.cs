/*
 * Window parameter exposing the serialized day-count text, banner sprite, cause text and banner
 * loader that the login-bonus state fills for each stamp. All four are read-only properties set in
 * the inspector.
 */
using UnityEngine;

namespace ellania.Home {
public class LoginBonusWindowParameter : PopupWindowParameter
{
	[SerializeField]
	private TextMesh	login_bonus_count_;
	public TextMesh	login_bonus_count
	{
		get { return login_bonus_count_; }
	}
	
	[SerializeField]
	private tk2dSprite login_bonus_banner_;
	public tk2dSprite login_bonus_banner
	{
		get { return login_bonus_banner_; }
	}

	[SerializeField]
	private TextMesh	login_bonus_cause_text_;
	public TextMesh	login_bonus_cause_text
	{
		get { return login_bonus_cause_text_; }
	}

	[SerializeField]
	private BannerObject	banner_object_;
	public BannerObject		banner_object
	{
		get{ return banner_object_; }
	}

}
}
