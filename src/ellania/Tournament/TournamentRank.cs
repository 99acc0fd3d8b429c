/*
 * Runs the tournament ranking screen. Awake gathers components from its own GameObject, takes the
 * TournamentDetail passed as the scene parameter, and hooks the portal launcher and header
 * buttons, both of which end in _pushHeaderAndLauncherEvent for a scene change.
 * TournamentRankingView moves current_view_rank in pages of MAX_RANKING_VIEW and reads
 * tournament_detail. This class turns ranking rows into the scroll list and keeps the arrows,
 * range text and mask in step. setArrowEnabled reads the list's item count, so it belongs after
 * the list is rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Tournament
{
    public class TournamentRank : SceneMain<TournamentRank>
    {
        // 作品利用想定なのでconst
        public const int MAX_RANKING_VIEW = 100; 
        public const float LIST_BORDER_Y = 40;
        // ローカルデバッグ
        public bool local_debug_flag = false;
        [SerializeField]
        private AndroidBackKey android_back_key_;
        [SerializeField]
        private GameObject cover_collider_;
        [SerializeField]
        public InfoSlide slide_object_;
        /// <summary>
        /// Written by setRoundTitleText.
        /// </summary>
        public TextMesh round_title_;
        /// <summary>
        /// Shows the visible rank range built by setViewRankText.
        /// </summary>
        public TextMesh view_rank_;
        private PlayMakerFSM main_fsm_;
        /// <summary>
        /// Filled in Awake from this GameObject, so TournamentRankEventListener must sit on the
        /// same object.
        /// </summary>
        private TournamentRankEventListener event_listener_;

        [SerializeField]
        private GameObject ranking_calc_;
        [SerializeField]
        private GameObject button_left_arrow_;
        [SerializeField]
        private GameObject button_right_arrow_;

        // モデルといいますかデータ
        public TournamentDetail tournament_detail;
        public TournamentRankResponse ranking_response;
        /// <summary>
        /// Item template handed to the scroll list by InitRankingList.
        /// </summary>
        public PlayerRankingItem player_ranking_item_;
        public PlayerRankingList player_ranking_list_;
        // 自身の順位を表示するかどうか
        public bool current_my_rank = false;
        /// <summary>
        /// 1-based rank of the first row on the visible page. Awake resets it to 1, and
        /// TournamentRankingView moves it in steps of MAX_RANKING_VIEW.
        /// </summary>
        public int current_view_rank = 1;

        public PlayMakerFSM main_fsm
        {
            get { return main_fsm_; }
        }

        public AndroidBackKey android_back_key
        {
            get { return android_back_key_; }
        }

        public GameObject cover_collider
        {
            get { return cover_collider_; }
        }

        public TournamentRankEventListener event_listener
        {
            get { return event_listener_; }
        }

        /// <summary>
        /// Registration is undone both in OnDestroy and when a launcher or header press starts a
        /// scene change.
        /// </summary>
        public void registLauncherEvent()
        {
            GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
        }

        public void unregistLauncherEvent()
        {
            GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
        }

        public void enableLauncher( bool enable )
        {
            GameSystem.portal_manager._launcher_ctrl.EnablePanel( enable );
        }

        public void registHeaderEvent()
        {
            GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
        }

        public void unregistHeaderEvent()
        {
            GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
        }

        /// <summary>
        /// Lets FSM states attach back-key handlers. The same delegate must be passed to
        /// unregistAndroidBackKeyEvent to remove it.
        /// </summary>
        public void registAndroidBackKeyEvent( System.Action act )
        {
            android_back_key_.back += act;
        }

        public void unregistAndroidBackKeyEvent( System.Action act )
        {
            android_back_key_.back -= act;
        }


        private void Awake()
        {
            // The serialized reference is replaced by the AndroidBackKey component on this
            // GameObject.
            android_back_key_ = GetComponent<AndroidBackKey>();
            event_listener_ = GetComponent<TournamentRankEventListener>();
            main_fsm_ = gameObject.GetComponent<PlayMakerFSM>();

            // The as cast yields null when the scene parameter is not a TournamentDetail.
            tournament_detail = GameSystem.scene_manager.getParameter() as TournamentDetail;
            if ( GameSystem.portal_manager != null )
            {
                GameSystem.portal_manager.Init();
            }

            registLauncherEvent();
            registHeaderEvent();
            current_view_rank = 1;
        }

        private void OnDestroy()
        {
            // Each controller is checked for null before its handler is removed.
            if ( GameSystem.portal_manager._launcher_ctrl != null )
            {
                unregistLauncherEvent();
            }
            if ( GameSystem.portal_manager._header_ctrl != null )
            {
                unregistHeaderEvent();
            }
        }

        public void InitRankingList()
        {
            player_ranking_list_.initialize( player_ranking_item_ );
        }

        // ランキングをリストにまとめ、スクロールリストに適用する関数。
        public void CreatePlayerRankingList( List<PlayerRankingData> in_data_list )
        {
            // An empty input returns before anything is deleted, so the previous page stays on
            // screen.
            if ( in_data_list.Count == 0 )
            {
                return;
            }

            // Old items are deleted first, so the list holds only the new page.
            player_ranking_list_.deleteItemList();
            player_ranking_list_.createItemList( in_data_list );
        }

        public void setRoundTitleText( string title )
        {
            round_title_.text = title;
        }

        public void setViewRankText( int begin_rank, int last_rank )
        {
            // For example, begin 101 and last 200 give "101位～200位".
            view_rank_.text = "" + begin_rank + "位～" + last_rank + "位";
        }

        /// <summary>
        /// A disabled arrow is tinted 50% grey at full alpha and loses its collider so it cannot be
        /// tapped. Enabling restores white and the collider.
        /// </summary>
        public void setLeftButtonEnabled( bool enabled )
        {
            // sprite.colorで明るさ調整可能
            if ( enabled )
            {
                button_left_arrow_.GetComponent<tk2dSprite>().color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
            }
            else
            {
                button_left_arrow_.GetComponent<tk2dSprite>().color = new Color( 0.5f, 0.5f, 0.5f, 1.0f );
            }
            button_left_arrow_.GetComponent<BoxCollider2D>().enabled = enabled;
        }

        public void setRightButtonEnabled( bool enabled )
        {
            // sprite.colorで明るさ調整可能
            if ( enabled )
            {
                button_right_arrow_.GetComponent<tk2dSprite>().color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
            }
            else
            {
                button_right_arrow_.GetComponent<tk2dSprite>().color = new Color( 0.5f, 0.5f, 0.5f, 1.0f );
            }
            button_right_arrow_.GetComponent<BoxCollider2D>().enabled = enabled;
        }

        /// <summary>
        /// When enabled, the overlay is shown at half alpha over the list. When disabled, its alpha
        /// is reset to 0 and it is hidden.
        /// </summary>
        public void setRankingMaskEnabled( bool enabled )
        {
            if ( enabled )
            {
                ranking_calc_.GetComponent<FadeQuad>().SetAlpha( 0.5f );
                ranking_calc_.SetActive( true );
            }
            else
            {
                ranking_calc_.GetComponent<FadeQuad>().SetAlpha( 0.0f );
                ranking_calc_.SetActive( false );
            }
        }

        public void setArrowEnabled()
        {
            // The left arrow is off on the first page, that is, when current_view_rank is 1 or
            // lower.
            if ( current_view_rank <= 1 )
            {
                setLeftButtonEnabled( false );
            }
            else
            {
                setLeftButtonEnabled( true );
            }

            if ( player_ranking_list_.item_list != null )
            {
                // The right arrow needs a full page: 100 items enable it, while 99 items or a null
                // item list disable it.
                if ( player_ranking_list_.item_list.Count < MAX_RANKING_VIEW )
                {
                    setRightButtonEnabled( false );
                }
                else
                {
                    setRightButtonEnabled( true );
                }
            }
            else
            {
                setRightButtonEnabled( false );
            }
        }

        /// <summary>
        /// The launcher supplies the target scene name. The header button uses the strongest finals
        /// scene name held by the header controller.
        /// </summary>
        private void _pushLauncherButton( string in_scene_name )
        {
            _pushHeaderAndLauncherEvent( in_scene_name );
        }

        private void _pushHeaderButton()
        {
            _pushHeaderAndLauncherEvent( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
        }

        private void _pushHeaderAndLauncherEvent( string in_scene_name )
        {
            // Presses during a fade are ignored. After that, the cover collider blocks taps, and
            // both handlers are removed so further presses before the scene changes are not
            // handled.
            if ( GameSystem.instance.fade.is_fadeing )
            {
                return;
            }
            cover_collider_.SetActive( true );

            playSe( "select" );

            GameSystem.scene_manager.setScene( in_scene_name );

            unregistLauncherEvent();
            unregistHeaderEvent();
        }

        public void PlaySeSelect()
        {
            playSe( "select" );
        }

        public void PlaySeDicide()
        {
            playSe( "dicide" );
        }

        public void PlaySeCancel()
        {
            playSe( "cancel" );
        }

        /// <summary>
        /// Fills tournament_detail with fixed values: id 14, round 1, rank_order 8, entered, and
        /// two of its four round slots. It then builds MAX_RANKING_VIEW rows numbered from
        /// current_view_rank and refreshes the list, arrows and range text. With current_view_rank
        /// 101, the rows run from 101 to 200 and the right arrow is enabled.
        /// </summary>
        public void SetDummyData()
        {
            // ダミーデータをセットする。テスト用。
            tournament_detail = new TournamentDetail();
            tournament_detail.tournament_info = new TournamentInfo();
            tournament_detail.tournament_info.tournament_id = 14;
            tournament_detail.tournament_info.round_no = 1;
            tournament_detail.tournament_info.tournament_name = "ダミー大会";
            tournament_detail.tournament_info.tournament_status = GameDef.TOURNAMENT_STATUS_INFO;
            tournament_detail.tournament_round_info = new TournamentRoundInfo[ 4];
            tournament_detail.tournament_round_info[ 0] = new TournamentRoundInfo();
            tournament_detail.tournament_round_info[ 0].round_name = "ダミー大会一回戦";
            tournament_detail.tournament_round_info[ 0].win_rank = 10;
            tournament_detail.tournament_round_info[ 1] = new TournamentRoundInfo();
            tournament_detail.tournament_round_info[ 1].round_name = "ダミー大会二回戦";
            tournament_detail.tournament_round_info[ 1].win_rank = 5;
            tournament_detail.tournament_record = new TournamentUserRecord();
            tournament_detail.tournament_record.rank_order = 8;
            tournament_detail.is_entry = 1;

            List<PlayerRankingData> rank_infoList = new List<PlayerRankingData>();
            for (int i = 0; i < TournamentRank.MAX_RANKING_VIEW; ++i )
            {
                PlayerRankingData rank_info = new PlayerRankingData();
                rank_info.rank = i + this.current_view_rank;
                rank_info.card_id = 3000100;
                rank_info.name = "名無しの生徒";
                rank_info.win_point = 999;
                rank_info.win_per = 100;
                rank_info.lives = 999;
                rank_info.turn = 999;
                rank_infoList.Add( rank_info );
            }
            CreatePlayerRankingList( rank_infoList );
            setArrowEnabled();
            // The last rank is begin + 100 - 1, so begin 1 shows "1位～100位".
            setViewRankText( current_view_rank, current_view_rank + MAX_RANKING_VIEW - 1 ); // X～Yを表示中
        }

        public delegate void Callback();
    }
}
