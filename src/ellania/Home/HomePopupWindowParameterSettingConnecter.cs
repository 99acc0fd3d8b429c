/*
 * Holds the two login-bonus window parameters: one for the window that also shows tomorrow's
 * bonus, and one for the today-only window. The login-bonus state fetches, fills and writes them
 * back.
 */
using UnityEngine;

namespace ellania.Home
{
	public class HomePopupWindowParameterSettingConnecter : MonoBehaviour
	{
		[SerializeField]
		private LoginBonusWindowParameter  login_bonus_window_parameter_;
		public LoginBonusWindowParameter  login_bonus_window_parameter
		{
			set { login_bonus_window_parameter_ = value; }
			get { return login_bonus_window_parameter_; }
		}

		[SerializeField]
		private LoginBonusWindowParameter  login_bonus_only_window_parameter_;
		public LoginBonusWindowParameter  login_bonus_only_window_parameter
		{
			set { login_bonus_only_window_parameter_ = value; }
			get { return login_bonus_only_window_parameter_; }
		}
	}
}
