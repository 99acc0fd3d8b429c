/*
 * Slides the PvP top panel in. On entry it activates the panel, fills the battle rank from the
 * stored menu data, builds the party list and plays three translation animations. The state
 * finishes only when IsEnd sees all three animations ended, and TopSlideOutState reuses that check
 * when sliding out.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.PvP
{
    /// <summary>
    /// アクションのカテゴリ名 アクションのメニュー上の名前
    /// </summary>
    [ActionCategory("PvP")]
    public class TopSlideInState : FsmStateAction
    {
        // メンバ変数の宣言

        private PvPMain pvp_main_;
        
        public GameObject  active_object_;
        public TranslationAnimation party_;
        public TranslationAnimation command_;
        public TranslationAnimation button_;


        // 状態に入ったとき
        public override void OnEnter()
        {
            pvp_main_ = Singleton<PvPMain>.instance;

            active_object_.SetActive( true );

            // Reads menu_data_, which InitConnectionState fills on a successful response.
            pvp_main_.InitBattleRank( pvp_main_.menu_data_.pvp_data );

            pvp_main_.InitPartyList();

            party_.play();
            command_.play();
            button_.play();
        }

        // 状態の更新時処理
        public override void OnUpdate()
        {
            if (IsEnd())
            {
                Finish();
            }
        }

        // アニメーション終了判定
        protected bool IsEnd()
        {
            if (!party_.isEnd())
            {
                return false;
            }
            
            if (!command_.isEnd())
            {
                return false;
            }
            
            if (!button_.isEnd())
            {
                return false;
            }
            
            return true;
        }
    }
}
