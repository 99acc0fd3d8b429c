/*
 * Fetches a drama from the server, using the id passed as the scene parameter, and stores the
 * result back as the scene parameter. The stored value is an array of every drama this action has
 * fetched so far. A parameter of any other non-null type finishes at once, and a null one logs an
 * error and leaves the state unfinished.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.Adventure {
    [ActionCategory("Adventure")]
    public class DramaDownLoadState : ConnectionBaseState {

        public PlayMakerFSM adventure_fsm_;
        private List<DramaData> drama_list_ = new List<DramaData>();

        public override void OnEnter() {

            SceneManager scene_manager = GameSystem.scene_manager;
            object parameter = scene_manager.getParameter();
            if (parameter == null) {
                UnityEngine.Debug.LogError("DramaData or DramaID is Empty");
                return;
            }
            if (parameter.GetType() == typeof(long)) {
                _request(DramaViewRequest.Create((long)parameter));
            }
            else {
                Finish();
            }
        }

        protected override void _requestSuccess(ServerWebResponse in_response) {
            DramaViewResponse view_request = in_response as DramaViewResponse;

            if (view_request == null) {
                UnityEngine.Debug.LogError("***** view_request is null *****");
                return;
            }

            // drama_list_ keeps earlier results, so each success grows the array;
            // InitializationState enqueues such an array one entry at a time.
            drama_list_.Add(view_request.drama);
            GameSystem.scene_manager.setParamater(drama_list_.ToArray());

            base._requestSuccess(in_response);
        }

        protected override void _requestFailure(ServerWebResponse in_response) {
            base._requestFailure(in_response);
        }
    }
}
