/*
 * Tab bar for the ring screen with Chara, Item and Gasha buttons. open always shows Chara, shows
 * Item only when ring items are held and shows Gasha only when a ring pack exists. The tab for the
 * current sub-state is set not enabled. It then adjusts spacing and runs the base slide-in.
 */
using UnityEngine;
using ellania.Tutorial;

namespace ellania.Gasha
{
	public class GashaRingTabHolder:GashaTabHolder
	{
		enum ButtonID
		{
			Chara,
			Item,
			Gasha,
			Max,
		}
	
		public GashaRingTabHolder ():base()
		{
		}
		
		public override void open()
		{
			SubStateController.SubState state = Singleton<GashaMain>.instance.substate_controller.now_state;
			bool item_enable = (Singleton<GashaMain>.instance.getRingItemNum() > 0);
			bool gasha_enable = (Singleton<GashaMain>.instance.searchPackByType(GashaDef.GashaType.Ring) != null);
			
			//ボタンの表示、活性状態をセット
			tab_button[(int)ButtonID.Chara].setButtonEnable(state != SubStateController.SubState.RingChara);
			// A hidden button's enable state is left as it was.
			if(item_enable)
			{
				tab_button[(int)ButtonID.Item].setButtonEnable(state != SubStateController.SubState.RingItem);
			}
			if(gasha_enable)
			{
				tab_button[(int)ButtonID.Gasha].setButtonEnable(state != SubStateController.SubState.RingGasha);
			}
			
			//表示/非表示
			tab_button[(int)ButtonID.Chara].gameObject.SetActive(true);
			tab_button[(int)ButtonID.Item].gameObject.SetActive(item_enable);
			tab_button[(int)ButtonID.Gasha].gameObject.SetActive(gasha_enable);
			
			//ボタンの間隔を調整
			adjustPosition();

			//開くぞーー！
			base.open();
		}
	}
}
