/*
 * Passes the scene parameter, as CharacterInfoData, to the main screen's setCharacter; it is null
 * if the parameter has another type.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoStartState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			CharacterInfoData	data		= GameSystem.scene_manager.getParameter() as CharacterInfoData;
			Singleton<CharacterInfoMain>.instance.setCharacter(data);
		}
	}
}
