/*
 * FSM action for browsing the ranking. On entry it attaches its handlers to the Android back key
 * and to five TournamentRankEventListener events. OnExit detaches the same handlers, so a later
 * entry does not stack duplicates. The paging handlers set current_view_rank and current_my_rank
 * on TournamentRank, play the select sound and send CONNECT. Back plays the cancel sound and sends
 * Back.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Tournament
{
    [ActionCategory( "Tournament" )]
    public class TournamentRankingView : FsmStateAction
    {
        private TournamentRank rank_main_;
        private TournamentRankEventListener rank_event_;

        public override void OnEnter()
        {
            Debug.Log( "RankView OnEnter" );
            rank_main_ = Singleton<TournamentRank>.instance;
            rank_event_ = rank_main_.event_listener;

            rank_main_.registAndroidBackKeyEvent( Back );
            rank_event_.to_back += Back;
            rank_event_.to_rank_top += ToRankTop;
            rank_event_.to_rank_mine += ToRankMine;
            rank_event_.to_rank_up += ToRankUp;
            rank_event_.to_rank_down += ToRankDown;

            SetRankingData();
        }

        public override void OnExit()
        {
            rank_main_.unregistAndroidBackKeyEvent( Back );
            rank_event_.to_back -= Back;
            rank_event_.to_rank_top -= ToRankTop;
            rank_event_.to_rank_mine -= ToRankMine;
            rank_event_.to_rank_up -= ToRankUp;
            rank_event_.to_rank_down -= ToRankDown;
        }

        private void SetRankingData()
        {
        }

        void Back()
        {
            rank_main_.PlaySeCancel();
            Fsm.Event( "Back" );
        }

        void ToRankTop()
        {
            Debug.Log( "ToRankTop" );
            rank_main_.current_view_rank = 1;
            rank_main_.current_my_rank = false;
            rank_main_.PlaySeSelect();
            Fsm.Event( "CONNECT" );
        }

        void ToRankMine()
        {
            Debug.Log( "ToRankMine" );
            // rank_order is read before the entry check, so tournament_record must exist even for
            // a player who has not entered.
            int myRank = rank_main_.tournament_detail.tournament_record.rank_order;
            rank_main_.PlaySeSelect();
            // A player who has not entered gets a popup, and no event is sent, so the state stays
            // as it is.
            if ( rank_main_.tournament_detail.is_entry == 0 )
            {
                PopupOpen( "参加していません" );
                return;
            }

            // The page is centred on the player using half a page, 50. Rank 8 gives a page from 1.
            // Rank 180 gives 130, showing ranks 130 to 229 with the player 51st.
            if ( myRank <= TournamentRank.MAX_RANKING_VIEW / 2 )
            {
                rank_main_.current_view_rank = 1;
            }
            else
            {
                rank_main_.current_view_rank = myRank - ( TournamentRank.MAX_RANKING_VIEW / 2 );
            }
            rank_main_.current_my_rank = true;
            Fsm.Event( "CONNECT" );
        }

        void ToRankUp()
        {
            Debug.Log( "ToRankUp" );
            // Moves up one page with a floor of 1. For example, 250 becomes 150, while 60 or 100
            // becomes 1.
            if ( rank_main_.current_view_rank <= TournamentRank.MAX_RANKING_VIEW )
            {
                rank_main_.current_view_rank = 1;
            }
            else
            {
                rank_main_.current_view_rank -= TournamentRank.MAX_RANKING_VIEW;
            }
            rank_main_.current_my_rank = false;
            rank_main_.PlaySeSelect(); 
            Fsm.Event( "CONNECT" );
        }

        void ToRankDown()
        {
            Debug.Log( "ToRankDown" );
            // Moves down one page with a cap at 99899. For example, 201 becomes 301, and 99950
            // becomes 99899.
            if ( rank_main_.current_view_rank >= 99899 )
            {
                rank_main_.current_view_rank = 99899;
            }
            else
            {
                rank_main_.current_view_rank += TournamentRank.MAX_RANKING_VIEW;
            }
            rank_main_.current_my_rank = false;
            rank_main_.PlaySeSelect();
            Fsm.Event( "CONNECT" );
        }

        /// <summary>
        /// Opens a popup with a single OK button, whose press plays the select sound through
        /// _pushCallback.
        /// </summary>
        private void PopupOpen( string in_message )
        {
            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            button_list.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _pushCallback ) );
            GameSystem.instance.popup_window.Open( in_message, button_list );
        }

        private void _pushCallback( tk2dButton in_source )
        {
            rank_main_.PlaySeSelect();
        }
    }
}
