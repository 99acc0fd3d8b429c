/*
 * Shows the status panel with before and after data, springs it to full scale, and plays the
 * character's voice clip when both the bundle and the clip exist. It does not call Finish. After
 * 2.0 s it sets skip_type to AfterSkip, and OnExit puts skip_type back to None and forces the
 * panel to full scale.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class StatusDisplayState : FsmStateAction
    {
        private TrainingProductionMain main_;
        GameObject status_;
        float timer_counter_ = 0;
        private float move_speed_ = 0.7f;
        private float timer_ = 1.7f;

        public override void OnEnter()
        {
            main_ = Singleton<TrainingProductionMain>.instance;
            status_ = main_.status.gameObject;
            status_.SetActive(true);
            main_.status.setSynthesisResultData(main_.training_data.before_data,
                                                main_.training_data.after_data);
            
            // Scales the panel up to 1 with a spring ease. If the state exits early, OnExit stops
            // the tween and sets scale 1, so the panel is not left part-scaled.
            iTween.ScaleTo(status_,
                iTween.Hash(
                "x", 1, 
                "y", 1,
                "z", 1,
                "time", move_speed_,
                "easetype", iTween.EaseType.spring
                ));
                
            string path = "Voice/Synthesis";

            int base_id = main_.training_data.after_data.base_id;
            CharacterBase c_base = GameSystem.master_storage.getCharacter(base_id);
            // The bundle is keyed by the character's sd_chara_id, the same id
            // TrainingProductionLoadState loads. A missing bundle or clip only means no voice
            // plays.
            AssetBundleInterface bundle = main_.chara_bundle.getAssetBundle(c_base.sd_chara_id);
            if (bundle != null)
            {
                AudioClip clip = bundle.Load(path, typeof(AudioClip)) as AudioClip;
                if (clip != null)
                {
                    GameSystem.instance.audio_system.PlayVoice(clip);
                }
            }
            // None for the first 2.0 s; OnUpdate then switches skip_type to AfterSkip.
            main_.skip_type = TrainingProductionMain.SkipType.None;
        }

        public override void OnUpdate()
        {
            timer_counter_ += Time.deltaTime;
            // Resets the counter, so AfterSkip is set again every 2.0 s while the state stays
            // active.
            if (timer_counter_ >= (timer_ + 0.3f))
            {
                timer_counter_ = 0;
                main_.skip_type = TrainingProductionMain.SkipType.AfterSkip;
            }
        }

        public override void OnExit()
        {
            iTween.Stop(status_);
            status_.transform.localScale = new Vector3(1, 1, 1);
            main_.skip_type = TrainingProductionMain.SkipType.None;
        }
    }
}
