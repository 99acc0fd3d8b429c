/*
 * Requests the drama for the main screen's drama_id with launcher and header events unregistered.
 * On success it re-registers them and moves to the Adventure scene with the returned drama.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoDramaViewConnection : ellania.State.ConnectionLauncherDesableState
	{
		public override void OnEnter()
		{
			Singleton<CharacterInfoMain>.instance.unregistLauncherEvent();
			Singleton<CharacterInfoMain>.instance.unregistHeaderEvent();
			_request(DramaViewRequest.Create(Singleton<CharacterInfoMain>.instance.drama_id));
		}

        protected override void		_requestSuccess(ServerWebResponse in_response)
		{
			Singleton<CharacterInfoMain>.instance.registLauncherEvent();
			Singleton<CharacterInfoMain>.instance.registHeaderEvent();
			DramaViewResponse			drama_view_response = in_response as DramaViewResponse;

			// The next scene is stored before the switch, so Adventure returns to this screen with
			// the same parameter.
			GameSystem.scene_manager.setNextScene("CharacterInfomation", Singleton<CharacterInfoMain>.instance.parameter);
			GameSystem.scene_manager.setScene("Adventure", drama_view_response.drama);
			Finish();
		}
	}
}
