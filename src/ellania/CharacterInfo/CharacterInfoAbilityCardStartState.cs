/*
 * Finishes as soon as the ability list holder reports that its animation is not at its end, so it
 * waits for an animation to begin.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoAbilityCardStartState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
		}

		public override void OnUpdate()
		{
            if(Singleton<CharacterInfoMain>.instance.ability_list_holder.isEndAnim() == false)
            {
				Finish();
            }
		}

		public override void OnExit()
		{
		}
	}
}
