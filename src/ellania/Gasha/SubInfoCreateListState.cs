/*
 * Builds the GashaMain list of list_type_ when is_create_ is set, otherwise refreshes the existing
 * list, and then finishes right away.
 */
using UnityEngine;

namespace ellania.Gasha
{
	[HutongGames.PlayMaker.ActionCategory("Gasha")]
	public class SubInfoCreateListState : HutongGames.PlayMaker.FsmStateAction
	{
		public GashaAreaList.ListType list_type_ = GashaAreaList.ListType.Info;
		public bool is_create_ = true;
		
		public override void OnEnter()
		{
			if(is_create_)
				Singleton<GashaMain>.instance.createList(list_type_);
			else
				Singleton<GashaMain>.instance.updateList();
			Finish();
		}
	}
}
