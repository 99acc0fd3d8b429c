/*
 * Both callbacks are empty and the action never calls Finish.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoAbilityWindowState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
		}

		public override void OnExit()
		{
		}
	}
}
