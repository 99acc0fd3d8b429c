/*
 * Deletes the item list rows on entry and then finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Items
{
	[ActionCategory("Menu")]
	
	public class ItemsEndState : FsmStateAction
    {
		public ItemsEndState()
		{

		}
		
		public override void OnEnter()
		{
			//	アイテムの一覧を破棄
			Singleton< CreateItemMain >.instance.item_list.deleteItemList();
			base.Finish();
		}

	}
}
