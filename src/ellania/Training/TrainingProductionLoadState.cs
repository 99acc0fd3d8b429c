/*
 * Loads the asset bundle for the trained character, looked up by the after data's base_id, and
 * finishes when the asset bundle manager reports done. On a load error it aborts loading, removes
 * that character's bundle and sends the Error event.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class TrainingProductionLoadState : FsmStateAction
    {
        public override void OnEnter()
        {
            TrainingResultData result_data = GameSystem.scene_manager.getParameter() as TrainingResultData;
            // With no result data, nothing is loaded and OnUpdate finishes as soon as the manager
            // reports done.
            if (result_data != null)
            {
                TrainingProductionMain main = Singleton<TrainingProductionMain>.instance;
                List<int> charaid_list = new List<int>();
                CharacterBase c_base = GameSystem.master_storage.getCharacter(result_data.after_data.base_id);
                charaid_list.Add(c_base.sd_chara_id);
                main.chara_bundle.loadAssetBundles(charaid_list, null, loadError);
            }
        }

        public override void OnUpdate()
        {
            if (AssetBundleManager.IsDone)
            {
                Finish();
            }
        }

        /// <summary>
        /// Reads the scene parameter again because OnEnter keeps no fields; this relies on it still
        /// being the same TrainingResultData.
        /// </summary>
        private void loadError()
        {
            AssetBundleManager.Abort();
            TrainingResultData result_data = GameSystem.scene_manager.getParameter() as TrainingResultData;
            TrainingProductionMain main = Singleton<TrainingProductionMain>.instance;
            CharacterBase c_base = GameSystem.master_storage.getCharacter(result_data.after_data.base_id);
            main.chara_bundle.removeAssetBundle(c_base.sd_chara_id);

            Fsm.Event("Error");
        }
    }
}
