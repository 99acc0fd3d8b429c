/*
 * Prepares the adventure from the scene parameter. A single DramaData, or each element of a
 * DramaData array, is added to the controller's drama queue, and the DramaData event is sent when
 * the queue holds anything.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Adventure {
    [ActionCategory("Adventure")]
    public class InitializationState : AdventureStateBase {
        /**
        * @brief OnEnter.
        */
        public override void OnEnter() {
            base.OnEnter();
            //イベント用のポータルを除外する
            GameSystem.portal_manager.Exit();
            adventure_ctl_.adventure_system_main.movie_object.gameObject.SetActive(false);
            object parameter = GameSystem.scene_manager.getParameter();
            if (parameter != null) {
                // A single drama sends the event and returns without calling Finish.
                if (parameter.GetType() == typeof(DramaData)) {
                    adventure_ctl_.drama_data_queue.Enqueue(parameter);
                    Fsm.Event("DramaData");
                    return;
                }
                if (parameter.GetType() == typeof(DramaData[])) {
                    foreach (DramaData it in (DramaData[])parameter) {
                        adventure_ctl_.drama_data_queue.Enqueue(it);
                    }
                }
            }
            // Dramas queued earlier, for example by DramaViewState, also trigger the event; a
            // parameter of any other type adds nothing.
            if (adventure_ctl_.drama_data_queue.Count > 0) {
                Fsm.Event("DramaData");
            }
            Finish();
        }

        public override void OnExit() {
            adventure_ctl_ = null;
        }
    }
}
