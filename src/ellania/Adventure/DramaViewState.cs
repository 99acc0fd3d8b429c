/*
 * Requests a drama using the id passed as the scene parameter and adds the response to the
 * controller's drama queue, the same queue InitializationState and DownloadState use.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.Adventure {
    [ActionCategory("Adventure")]
    public class DramaViewState : ConnectionBaseState {

        public AdventureController adventure_ctl_;

        public override void OnEnter() {
            SceneManager scene_manager = GameSystem.scene_manager;
            object parameter = scene_manager.getParameter();
            // A null parameter logs an error and returns without finishing, so the FSM stays in
            // this state.
            if (parameter == null) {
                UnityEngine.Debug.LogError("DramaData or DramaID is Empty");
                return;
            }
            // A parameter that is not a long finishes this state without a request.
            if (parameter.GetType() == typeof(long)) {
                _request(DramaViewRequest.Create((long)parameter));
            } else {
                Finish();
            }
        }

        protected override void _requestSuccess(ServerWebResponse in_response) {
            DramaViewResponse view_request = in_response as DramaViewResponse;

            // A response of any other type logs an error and skips the base success handling.
            if (view_request == null) {
                UnityEngine.Debug.LogError("***** view_request is null *****");
                return;
            }

            adventure_ctl_.drama_data_queue.Enqueue(view_request.drama);

            base._requestSuccess(in_response);
        }

        protected override void _requestFailure(ServerWebResponse in_response) {
            base._requestFailure(in_response);
        }
    }
}
