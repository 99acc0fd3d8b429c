/*
 * Toggles the current item in the ability card list once on entry and finishes on the next update.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoAbilityCardToggleItemState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<CharacterInfoMain>.instance.ability_list_holder.toggleItem();
		}

		public override void OnUpdate()
		{
			Finish();
		}
	}
}
