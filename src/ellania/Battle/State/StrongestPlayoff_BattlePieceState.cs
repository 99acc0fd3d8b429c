/*
 * Fires the turn party's readied battle piece, if any, with automatic targeting. A negative
 * ready_battle_piece_index means no piece is readied. When the piece started and its usage_ is 0,
 * the use animation plays on the turn party's information window and the index is cleared to -1.
 * If nothing started the state finishes at once; otherwise OnUpdate finishes once the scene
 * reports no battle piece running.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：バトルピース発動
    /// </summary>
    [ActionCategory("BattleMain")]
    public class StrongestPlayoff_BattlePieceState : FsmStateAction
    {
        //========================================================================================
        // 関数
        //========================================================================================
        /// <summary>
        /// ステート開始時の処理
        /// </summary>
        public override void OnEnter()
        {
            BattleScene scene = BattleScene.instance;
            Party turn_party = scene.turn_party;
            BattlePieceData battle_piece_data = null;
            if (turn_party.ready_battle_piece_index >= 0)
            {
                battle_piece_data = turn_party.data.battle_piece_data_[turn_party.ready_battle_piece_index];
            }

            bool started_action = false;
            if (battle_piece_data != null)
            {
                started_action = scene.StartBattlePieceActionAutoTarget(scene.turn_party, battle_piece_data);
                if (started_action && battle_piece_data.usage_ == 0)
                {
                    StrongestPlayoffPartyInformationWindow party_information_window = scene.strongest_playoff_left_party_information_window;
                    // The left window is the default, and the right one is used when the left does
                    // not belong to the turn party. This way the piece object always comes from
                    // the turn party's side.
                    if (turn_party != party_information_window.party)
                    {
                        party_information_window = scene.strongest_playoff_right_party_information_window;
                    }

                    BattlePieceObject battle_piece_object = party_information_window.battle_piece_objects[turn_party.ready_battle_piece_index];
                    battle_piece_object.StartUseCoroutine();
                    // Only usage_ 0 pieces clear the index; pieces with any other usage_ keep it.
                    scene.turn_party.ready_battle_piece_index = -1;
                }
            }

            if (!started_action)
            {
                Finish();
            }
        }

        /// <summary>
        /// 毎フレーム行う処理
        /// </summary>
        public override void OnUpdate()
        {
            BattleScene scene = BattleScene.instance;

            if (!scene.is_battle_piece_running)
            {
                Finish();
            }
        }
    }
}
