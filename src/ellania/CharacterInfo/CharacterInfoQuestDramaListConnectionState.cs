/*
 * Requests the drama list for the main screen's quest_id. On success it stops the BGM and moves to
 * the Adventure scene, with this screen set as the return scene.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
    public class CharacterInfoQuestDramaListConnectionState : ellania.State.ConnectionLauncherDesableState
	{
		public override void OnEnter()
		{
			_request(QuestDramaListRequest.Create(Singleton<CharacterInfoMain>.instance.quest_id));
		}

        protected override void		_requestSuccess(ServerWebResponse in_response)
		{
			// A null or mistyped response is logged and the state does not finish, so the FSM
			// stays here.
			if(in_response == null)
			{
				UnityEngine.Debug.LogError("***** in_response is null *****");
                return;
			}
			QuestDramaListResponse	drama_list_response = in_response as QuestDramaListResponse;
			if(drama_list_response == null)
			{
				UnityEngine.Debug.LogError("***** drama_list_response is null *****");
				return;
			}

			Singleton<CharacterInfoMain>.instance.stopBgm();
			GameSystem.scene_manager.setNextScene("CharacterInfomation", Singleton<CharacterInfoMain>.instance.parameter);
			GameSystem.scene_manager.setScene("Adventure", drama_list_response.drama_list);
			Finish();
		}

        /// <summary>
        /// Failure handling is left entirely to the base class.
        /// </summary>
        protected override void		_requestFailure( ServerWebResponse in_response)
		{
			base._requestFailure(in_response);
		}
	}
}
