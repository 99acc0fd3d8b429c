/*
 * Holds the menu's buttons and runs setup on each one in array order, so each button can refresh
 * its own state from the tournament data.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// メニューボタングループクラス.
	/// </summary>
	public class MenuButtonGroup : MonoBehaviour
	{
		/// <summary>
		/// ボタンID.
		/// </summary>
		public enum ButtonID{
			Party,
			Event,
			Prize,
			Help,
			Ranking,
			Record,
			Entry,
		}

		[SerializeField] private MenuButtonBase[] menu_button_;
		public MenuButtonBase[] menu_button{
			get {
				return menu_button_;
			}
		}

		//全てのボタンのセットアップを一斉に行う
		public void setup(){
			foreach( var button in menu_button_ ){
				// Each button's own override decides its state; the base setup does nothing.
				button.setup();
			}
		}
	}
}
