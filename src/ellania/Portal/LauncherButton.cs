/*
 * Launcher button that keeps the scene name and owning Launcher given to it by Launcher.Start, and
 * when pushed forwards that name to the owner's pushLauncherButton.
 */
using UnityEngine;

namespace ellania.Portal
{
	/// <summary>
	/// ランチャ用ボタン.
	/// </summary>
	public class LauncherButton : EnableButton
	{
		private Launcher owner_;
		
		private string next_scene_name_ = string.Empty;
		
		//=========================================================================
		// アクセス関数.
		//=========================================================================
		public string next_scene_name { set { next_scene_name_ = value; } }
		public Launcher owner { set { owner_ = value; } }

		//=========================================================================
		// ボタン処理.
		//=========================================================================
		new private void _push () {
			// owner_ stays null until Launcher.Start has run.
			owner_.pushLauncherButton(next_scene_name_);
		}
	}
}
