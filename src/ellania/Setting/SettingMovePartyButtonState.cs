/*
 * Marks the main party as current on the party button group, turns off its colliders and finishes
 * in the same call.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class SettingMovePartyButtonState : FsmStateAction
	{
		public override void OnEnter()
		{
			// 使用するインスタンスを変数に入れる.
			PartyButtonGroup party_button_group = Singleton<SettingMain>.instance.party_button_group;
			
			// アニメーションを有効に.
			party_button_group.setCurrentParty( Singleton<SettingMain>.instance.main_party_index );
			party_button_group.setColliderEnable(false);
			
			Finish();
		}
	}
}
