/*
 * Stops the BGM and picks the next scene from the battle's rules. PvP stores the result data and
 * goes to "PvP", and the strongest playoff goes to "TournamentResult"; only these two branches
 * call Finish. Raids and boss-cache battles advance with nextScene. All other battles go to Map,
 * passing first through an "Adventure" scene when the battle result carries a drama with a nonzero
 * id.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// [PlayMaker] 終了状態
    /// バトル終了の際にシーン切り替えを行う
    /// </summary>
    [ActionCategory( "BattleMain" )]
    public class EndState : FsmStateAction
    {
        /// <summary>
        /// [PlayMaker] ステート開始時に実行
        /// </summary>
        public override void OnEnter()
        {
            var scene = BattleScene.instance;

            scene.StopBgm();

            var scene_manager = GameSystem.scene_manager;
            if ( scene.rule_data.pvp_ )
            {
                // The PvP result data is stored before the scene switch.
                scene.SetPvPResultData();

                scene_manager.setScene( "PvP", null );

                Finish();
            }
            else if ( scene.rule_data.strongest_playoff_ )
            {
                scene_manager.setScene( "TournamentResult", null );

                Finish();
            }
            else
            {
                var is_tutorial = false;

                if ( scene.rule_data.raid_ )
                {
                    scene_manager.nextScene();
                }
                else if ( GameSystem.instance.game_data.boss_cache_data_ != null
                    && GameSystem.instance.game_data.boss_cache_data_.battle )
                {
                    scene_manager.nextScene();
                }
                else
                {
                    var response_data = scene.battle_result.response_data;
                    // A drama id of 0 counts as no drama, so the battle goes straight to Map.
                    if ( response_data.drama != null && response_data.drama.drama_id != 0 )
                    {
                        is_tutorial = true;
                    }

                    // チュートリアルの場合、先にイベントシーンに向かう
                    if ( is_tutorial )
                    {
                        // Map is queued as the next scene, so the player returns to Map after the
                        // Adventure scene for the drama.
                        scene_manager.setNextScene( "Map", null );
                        ellania.Tutorial.TutorialController.setScene( "Adventure",
                                                                    response_data.drama );
                    }
                    else
                    {
                        ellania.Tutorial.TutorialController.setScene( "Map", null );
                    }
                }
            }
        }
    }
}
