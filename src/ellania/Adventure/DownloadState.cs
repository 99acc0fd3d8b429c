/*
 * Loads the asset bundles needed by the drama at the front of the controller's queue. It hands
 * that drama's script to AdventureSystemMain, builds a keyed list of every character, background,
 * BGM, movie, effect and sound effect, and starts an asynchronous load under the name adv. The
 * state waits for the load to finish before it removes the drama from the queue.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;


namespace ellania.Adventure {
    [ActionCategory("Adventure")]
    public class DownloadState : AdventureStateBase {

        /**
        * @brief OnEnter.
        */
        public override void OnEnter() {
            base.OnEnter();

            DramaData drama_data = null;
            if (adventure_ctl_.drama_data_queue.Count > 0) {
                // Peeks rather than dequeues, so the drama stays queued until the download is
                // done.
                drama_data = (DramaData)adventure_ctl_.drama_data_queue.Peek();
                // <BR> markers become newlines and _,_ becomes a plain comma, which _loadScript
                // then treats as a field separator.
                drama_data.script = drama_data.script.Replace("<BR>", "\n");
                drama_data.script = drama_data.script.Replace("_,_", ",");
                adventure_ctl_.adventure_system_main.setScript(drama_data.script);
            }
            Dictionary<string, object> assetbundle_param = new Dictionary<string, object>();
            foreach (int it in drama_data.characters) {
                // Keys join a category prefix to the name. Character ids become eight-digit
                // zero-padded strings, so id 42 gives the key character42 with the value 00000042.
                // The same name twice in one category makes Dictionary.Add throw.
                assetbundle_param.Add("character" + it, it.ToString("D8"));
            }
            foreach (string it in drama_data.backgrounds) {
                // Empty names are left out of the load list.
                if (it == string.Empty) {
                    continue;
                }
                assetbundle_param.Add("background" + it, it);
            }
            foreach (string it in drama_data.bgms) {
                if (it == string.Empty) {
                    continue;
                }
                assetbundle_param.Add("bgm" + it, it);
            }
            foreach (string it in drama_data.movies) {
                if (it == string.Empty) {
                    continue;
                }
                assetbundle_param.Add("movie" + it, it);
            }
            foreach (string it in drama_data.effects) {
                if (it == string.Empty) {
                    continue;
                }
                assetbundle_param.Add("effect" + it, it);
            }
            foreach (string it in drama_data.ses) {
                if (it == string.Empty) {
                    continue;
                }
                assetbundle_param.Add("se" + it, it);
            }
            //ダウンロードの開始
            AssetBundleManager.Load("adv", assetbundle_param,
                                                    _callbackSuccess, _callbackFailure);
        }

        public override void OnUpdate() {

            if (AssetBundleManager.IsDone == true) {
                //ドラマデータの削除
                adventure_ctl_.drama_data_queue.Dequeue();

                Finish();
            }
        }

        public override void OnExit() {
            adventure_ctl_ = null;
        }

        private void _callbackSuccess() {
            Debug.Log("***** _callbackSuccess *****");
        }

        private void _callbackFailure() {
            // A failed load sends the Error event instead of finishing.
            Fsm.Event("Error");
        }
    }
}
