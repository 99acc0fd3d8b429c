/*
 * Turns the CharacterInfoMain ability-decide registration on when the state is entered and off
 * when it is left.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoAbilityCardMainState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<CharacterInfoMain>.instance.registDecideAbility();
		}

		public override void OnExit()
		{
			// The singleton can already be null when the scene ends.
			if(Singleton<CharacterInfoMain>.instance != null)
			{
				Singleton<CharacterInfoMain>.instance.unregistDecideAbility();
			}
		}
	}
}
