/*
 * PlayMaker action that, on entering the state, uploads the user's current tutorial_status string
 * in a TutorialStatusRequest and leaves success and failure handling to the base class.
 */
using UnityEngine;
using ellania;
using HutongGames.PlayMaker;
using ellania.State;


namespace ellania.Tutorial
{
    [ActionCategory("Tutorial")]
    public class TutorialStatusConnection : ConnectionLauncherDesableState
    {
        public override void OnEnter()
        {

            // The same string whose characters TutorialController.setTutorialPopup sets to '1'.
            string status = GameSystem.instance.game_data.user_data.tutorial_status;

            _request(TutorialStatusRequest.Create(status));
        }
        protected override void _requestSuccess(ServerWebResponse in_response)
        {
            base._requestSuccess(in_response);
        }
        protected override void _requestFailure(ServerWebResponse in_response)
        {
            base._requestFailure(in_response);
        }
    }
}
