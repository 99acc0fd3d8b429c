/*
 * Closes the ability card list window and finishes once its animation has ended. When end_ is set,
 * it also closes and then deactivates the ability change window.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoAbilityCardCloseState : HutongGames.PlayMaker.FsmStateAction
	{
		public bool										end_				= true;

		public override void OnEnter()
		{
			Singleton<CharacterInfoMain>.instance.ability_list_holder.close(end_);
			// With end_ false, only the list window closes and the ability change window stays
			// open.
			if(end_)
			{
				Singleton<CharacterInfoMain>.instance.ability_change.close();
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
			if(end_)
			{
				// This runs on exit, after the close animation has finished.
				Singleton<CharacterInfoMain>.instance.ability_list_holder.end();
				Singleton<CharacterInfoMain>.instance.ability_change.gameObject.SetActive(false);
			}
		}
	}
}
