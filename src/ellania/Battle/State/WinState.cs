/*
 * Handles a won battle: it sets the scene's win flag and, outside PvP, dims the background and
 * slides the party panel down. Result music and a victory voice play only when force_wave_end is
 * not set. Finish is called straight away, so the state machine moves on while the fade and the
 * slide still play.
 */
using UnityEngine;
using System;

namespace ellania.Battle.State
{
    // 戦闘勝利の状態.
    [HutongGames.PlayMaker.ActionCategory("BattleMain")]
    public class WinState : HutongGames.PlayMaker.FsmStateAction
    {
        // 初期化.
        public override void OnEnter()
        {
            BattleScene battle_scene = BattleScene.instance;

            // 勝利フラグon.
            battle_scene.win = true;

            // PVP対戦中なら終了.
            if (GameSystem.instance.game_data.pvp_battle_flag_){
                Finish();
                return;
            }

            // リザルトBGM.
            if (!battle_scene.force_wave_end)
            {
                battle_scene.PlayBgm("bgm_result");
            }

            // 勝利ボイス.
            if (!battle_scene.force_wave_end)
            {
                string win_voice = battle_scene.settings.win_voice_;
                AudioClip audio_clip = null;
                Character[] alive_character_array = battle_scene.player_party.GetCharacterArray(Party.CharacterIsAlive);
                if (alive_character_array.Length > 0)
                {
                    // The voice comes from one living player character chosen with the scene's
                    // random source. If none is alive, or the asset does not load as an AudioClip,
                    // no voice plays.
                    Character character = alive_character_array[battle_scene.random.Range(0, alive_character_array.Length)];
                    audio_clip = character.LoadAsset(win_voice, typeof(AudioClip)) as AudioClip;
                }
                if (audio_clip != null)
                {
                    GameSystem.instance.audio_system.PlayVoice(audio_clip);
                }
            }

            // 背景フェードをつける.
            battle_scene.fade.transform.position = new Vector3(0, 0, -10f);
            battle_scene.fade.FadeAlphaTo(0.5f, 0.3f);
            // パーティ情報を下げる.
            {
                Transform party_information = battle_scene.party_information_root;
                Vector3 party_information_position_from = party_information.localPosition;
                Vector3 party_information_position_to = party_information_position_from + new Vector3(0f, -800f, 0f);
                party_information.localPosition = party_information_position_from;
                // The added TimeUpdater moves the panel 800 units down over 0.5 seconds on an
                // ease-out curve. It removes itself when done, because AddComponent sets
                // destroy_on_end.
                TimeUpdater.AddComponent(party_information.gameObject, 0.5f)
                    .TimeFunc(ellania.Battle.TimeFunc.OutQuad)
                    .OnUpdate((time) =>
                              {
                                  party_information.localPosition = Vector3.Lerp(party_information_position_from, party_information_position_to, time);
                              });
            }

            Finish();
        }
    }
}
