/*
 * Tab bar for the top screen with Top, Ability, FriendTicket and Ring buttons. open always shows
 * Top, FriendTicket and Ring, and shows Ability only when an ability pack exists. The tab for the
 * current sub-state is set not enabled, while Ring is always enabled. It then adjusts spacing once
 * and runs the base slide-in.
 */
using UnityEngine;
using ellania.Tutorial;

namespace ellania.Gasha
{
	public class GashaTopTabHolder:GashaTabHolder
	{
		enum ButtonID
		{
			Top,
			Ability,
			FriendTicket,
			Ring,
			Max,
		}
	
		public GashaTopTabHolder():base()
		{
		}
		
		public override void open()
		{
			SubStateController.SubState state = Singleton<GashaMain>.instance.substate_controller.now_state;
			bool ability_enable = (Singleton<GashaMain>.instance.searchPackByType(GashaDef.GashaType.Ability) != null);
			
			//ボタンの表示、活性状態をセット
			tab_button[(int)ButtonID.Top].setButtonEnable(state != SubStateController.SubState.Top);
			if(ability_enable)
			{
				tab_button[(int)ButtonID.Ability].setButtonEnable(state != SubStateController.SubState.Ability);
			}
			tab_button[(int)ButtonID.FriendTicket].setButtonEnable(state != SubStateController.SubState.FriendTicket);
			tab_button[(int)ButtonID.Ring].setButtonEnable(true);
			
			//表示/非表示
			tab_button[(int)ButtonID.Top].gameObject.SetActive(true);
			tab_button[(int)ButtonID.Ability].gameObject.SetActive(ability_enable);
			tab_button[(int)ButtonID.FriendTicket].gameObject.SetActive(true);
			tab_button[(int)ButtonID.Ring].gameObject.SetActive(true);
			
			//ボタンの間隔を調整
			adjustPosition();

			//開くぞーー！
			base.open();
		}
	}
}
