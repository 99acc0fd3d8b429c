/*
 * Once no player character is dieing, picks the next transition. In PvP it raises WIN if
 * IsWinPvpTurnOver returns true and NO_CONTINUE otherwise. With a turn limit it raises
 * NO_CONTINUE, for a non-normal quest pattern EVENT, and otherwise it calls Finish.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle {
/// <summary>
/// 戦闘ステート：主人公死亡待ち
/// </summary>
[ActionCategory("BattleMain")]
public class WaitDieingPlayerState : FsmStateAction
{
    /// <summary>
    /// 開始通知
    /// </summary>
    public override void OnEnter()
    {
    }

    /// <summary>
    /// 毎フレーム行う処理
    /// </summary>
    public override void OnUpdate()
    {
        BattleScene scene = BattleScene.instance;        
		
        // 被撃墜中かどうか
        bool is_dieing = false;
        foreach (Character character in scene.player_party.characters)
        {
            if (character.is_dieing)
            {
                is_dieing = true;
                break;
            }
        }
        if (is_dieing)
        {
            return;
        }
		
        GameData game_data	= GameSystem.instance.game_data;

        // PvP is checked first, so a PvP battle with a turn limit still goes through the point
        // comparison.
        if( scene.rule_data.pvp_ )
        {
            bool c_is_win	= false;
            // 自分と敵の各数値を取得
            c_is_win = IsWinPvpTurnOver( scene );
            // 自分がターンオーバーで勝利した場合
            if( c_is_win )
            {
                // フレンドバトルですぐに勝利
                Fsm.Event("WIN");
            }
            else
            {
                // ダメージなしで終了
                Fsm.Event("NO_CONTINUE");
            }
        }
        else
        if (scene.rule_data.turn_limit_> 0)
        {
            // 継続なし
            Fsm.Event("NO_CONTINUE");
        }
        else if(game_data.battle_infomation_ != null && game_data.battle_infomation_.quest_pattern != QuestData.QuestPattern.NORMAL)
        {
            //イベントへ遷移
            Fsm.Event("EVENT");
        }
        else
        {
            // 終了
            Finish();
        }
    }
    /// <summary>
    /// 自分がターンオーバーで勝利した場合はtrue そうでないならfalse
    /// </summary>
    private bool IsWinPvpTurnOver( BattleScene scene )
    {
        GameData l_game_data	= GameSystem.instance.game_data;
        
        // 自分と対戦相手の勝ち負けのポイント用
        int l_my_win	= 0;
        int l_op_win	= 0;

        // リザルト用パーティーの生存ボーナスを取得
        scene.SetPvPResultData();

        // Entry 0 is scored as this side and entry 1 as the opponent, both filled by the scene
        // call just above.
        PvPResultData l_my_party_result	= l_game_data.pvp_result_data_[0];
        PvPResultData l_op_party_result	= l_game_data.pvp_result_data_[1];

        // ダメージポイント加算
        if(l_my_party_result.all_hp_ >= l_op_party_result.all_hp_)
        {
            // Because both comparisons include equality, a tie on a measure gives each side a
            // point.
            l_my_win++;
        }
        if(l_my_party_result.all_hp_ <= l_op_party_result.all_hp_)
        {
            l_op_win++;
        }

        // 与ダメージポイント加算
        if( l_my_party_result.add_damage_ >= l_op_party_result.add_damage_ )
        {
            l_my_win++;
        }
        if( l_my_party_result.add_damage_ <= l_op_party_result.add_damage_ )
        {
            l_op_win++;
        }

        // 生存ポイント加算
        if(l_my_party_result.survivor_ >= l_op_party_result.survivor_)
        {
            l_my_win++;
        }
        if(l_my_party_result.survivor_ <= l_op_party_result.survivor_)
        {
            l_op_win++;
        }

        // 自分の勝ち負けポイントを比較
        bool l_is_win;
        // Each of all_hp_, add_damage_ and survivor_ awards a point to the higher side, or to both
        // on a tie, so a win needs strictly more points. Example: higher HP, equal damage and
        // fewer survivors give 2 against 2, which is not a win.
        if( l_my_win > l_op_win )
        {
            // 対戦相手のポイントを上回った場合
            l_is_win	= true;
        }
        else
        {
            // 対戦相手のポイント以下の場合
            l_is_win	= false;
        }

        return (l_is_win);
    }
}
}
