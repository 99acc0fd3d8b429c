/*
 * Leaves the screen: next_scene is used with next_param when set; otherwise the previous scene is
 * restored.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoEndState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			if(Singleton<CharacterInfoMain>.instance.next_scene != null)
			{
				GameSystem.scene_manager.setScene(Singleton<CharacterInfoMain>.instance.next_scene, Singleton<CharacterInfoMain>.instance.next_param);
			}
			else
			{
				GameSystem.scene_manager.setPreviousScene();
			}
		}
	}
}
