/*
 * Popup parameter whose close handler plays the second recover sound effect if at least two are
 * configured, then closes the recover window with the event name "Back".
 */
using UnityEngine;

namespace ellania
{
	public class APRecoverItemSelect : PopupWindowParameter
	{
		private void _pushClose()
		{
			RecoverPopupWindowCustom window_custom = ellania.RecoverPopup.RecoverPopupMain.instance.recover_popup_window_custom;
			ellania.RecoverPopup.RecoverPopupMain main_script = ellania.RecoverPopup.RecoverPopupMain.instance;
			if( main_script.recover_se_list.Count >= 2 )
			{
				GameSystem.instance.audio_system.PlaySe( main_script.recover_se_list[ 1 ] );
			}
			
			window_custom.fsm_event_name = "Back";
			window_custom.Close();
		}
	}
}
