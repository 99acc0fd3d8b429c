/*
 * Waits for the ability card list animation to end and then finishes.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoAbilityCardOpenState : HutongGames.PlayMaker.FsmStateAction
	{
		public bool										reopen_				= false;

		public override void OnEnter()
		{
			// When reopen_ is set, it opens the list again at the main screen's current
			// slot_index; otherwise it only waits.
			if(reopen_)
			{
				Singleton<CharacterInfoMain>.instance.ability_list_holder.open(Singleton<CharacterInfoMain>.instance.slot_index, true);
			}
		}

		public override void OnUpdate()
		{
			if(Singleton<CharacterInfoMain>.instance.ability_list_holder.isEndAnim())
			{
				Finish();
			}
		}

		public override void OnExit()
		{
		}
	}
}
