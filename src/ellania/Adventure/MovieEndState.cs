/*
 * Waits for the playing movie to stop, then releases it and hides both the movie and its backdrop
 * before finishing.
 */
using UnityEngine;
using HutongGames.PlayMaker;


namespace ellania.Adventure {
    [ActionCategory("Adventure")]
    public class MovieEndState : AdventureStateBase {
        AdventureSystemMain adv_system_;

        public override void OnEnter() {
            base.OnEnter();
            adv_system_ = adventure_ctl_.adventure_system_main;
        }

        public override void OnUpdate() {
            if (adv_system_.movie_object.movie != null && adv_system_.movie_object.movie.mana_player != null) {
                if (adv_system_.movie_object.movie.is_stop) {
                    adv_system_.movie_object.Dispose();
                    adv_system_.movie_object.gameObject.SetActive(false);
                    adv_system_.movie_background.SetActive(false);
                    Finish();
                }
            }
            else {
                Finish();
            }
        }
    }
}
