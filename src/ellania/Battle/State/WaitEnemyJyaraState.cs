/*
 * Releases the jyara objects on entry, waits until none is active, then chooses the outcome. It
 * raises LOSE when the player party is no longer alive, WIN when force_wave_end is set or the
 * enemy party is no longer alive, and TIME_LIMIT when the turn limit is reached. Otherwise it
 * calls Finish. OnExit plays a low-HP voice and runs end-of-turn hooks, unless the battle was
 * retired.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：敵の行動待ち
    /// </summary>
    [ActionCategory("BattleMain")]
    public class WaitEnemyJyaraState : FsmStateAction
    {
        /// <summary>
        /// 開始した際の処理.
        /// </summary>
        public override void OnEnter()
        {
            // mainの処理が一段落して、ター開終了直前なのでジュモをここで解放する
            BattleScene.instance.ReleaseJyaraJyaraObjectFromWaitHealOnly();
        }

        /// <summary>
        /// 状態が続く限り毎フレーム呼ばれる処理.
        /// </summary>
        public override void OnUpdate()
        {
            BattleScene scene = BattleScene.instance;
			
            // 全部のおじゃまチャンが居なくなったか
            if (scene.active_jyara_count <= 0)
            {
                // 敵全滅か
                if (scene.force_wave_end)
                {
                    Fsm.Event("WIN");
                }
                    
                // ターン終了
                int turn_limit = scene.rule_data.turn_limit_;
                if (turn_limit > 0)
                {
                    // Updates the remaining-turn display before the outcome checks; for example,
                    // turn_limit_ 10 with turn_ 7 shows 3 of 10.
                    scene.player_information_window.SetLimitTurnNumber(turn_limit - scene.player_data.turn_, turn_limit);
                }

                // Among these branches, player defeat is checked first, then enemy defeat, then
                // the turn limit.
                if (!scene.player_party.IsAlive())
                {
                    Fsm.Event("LOSE");
                }
                else if (!scene.enemy_party.IsAlive())
                {
                    Fsm.Event("WIN");
                }
                else if (turn_limit > 0 && scene.player_data.turn_ >= turn_limit)
                {
                    scene.time_up = true;
                    Fsm.Event("TIME_LIMIT");
                }
                else
                {
                    Finish();
                }
            }
        }

        /// <summary>
        /// ステート終了時の処理
        /// </summary>
        public override void OnExit()
        {
            BattleScene scene = BattleScene.instance;

            // A retired battle skips both the low-HP voice and the end-of-turn hooks.
            if (scene.retired)
            {
                return;
            }

            // 一定ターンごとの処理
            {
                Character[] characters = scene.player_party.GetCharacterArray((Character character) => { return character.play_low_hp_voice; });
                if (characters.Length > 0)
                {
                    string clip_name = scene.settings.low_hp_voice_;

                    AudioClip clip = null;
                    {
                        Character character = characters[scene.random.Range(0, characters.Length)];
                        clip = character.LoadAsset(clip_name, typeof(AudioClip)) as AudioClip;
                    }

                    if (clip != null)
                    {
                        GameSystem.instance.audio_system.PlayVoice(clip);
                    }
                }
            }

            // 終了
            scene.player_party.OnEndOfTurn(false);
            // Here the enemy party is passed true and the player party false.
            scene.enemy_party.OnEndOfTurn(true);
        }
    }
}
