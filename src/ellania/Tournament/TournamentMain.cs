/*
 * Holds the tournament scene's serialized UI parts and the tournament state received from the
 * server, and exposes both through read-only properties for the scene's PlayMaker state machine
 * and other components. setDetail must run before the round queries (getCurrentRoundInfo,
 * isFinalRound, isBattleLimit, isQualify), because they read the stored detail and record. Awake
 * attaches handlers to the portal launcher and header buttons, and OnDestroy removes them. A press
 * on either button, or on the Android back key once it is registered, leads to a scene change; the
 * launcher and header paths first block input with cover_collider_.
 */
using System;
using ellania.Battle;
using ellania.Portal;
using ellania.Tournament;
using ServerDataDefine;

namespace ellania.Tournament
{
	//=================================================================
	// トーナメント
	//=================================================================
	public class TournamentMain : SceneMain<TournamentMain>
	{
		//=============================================================
		[UnityEngine.SerializeField] InfoSlide	slide_object_		= null;
		[UnityEngine.SerializeField] AndroidBackKey			android_back_key_		= null;
		[UnityEngine.SerializeField] UnityEngine.GameObject	cover_collider_			= null;
		[UnityEngine.SerializeField] TranslationAnimation[]	move_object_list_		= null;
		[UnityEngine.SerializeField] InfoWindow				info_window_			= null;
		[UnityEngine.SerializeField] DetailWindow			detail_window_			= null;
		[UnityEngine.SerializeField] RegulationTextHolder	regulation_text_holder_ = null;
		[UnityEngine.SerializeField] MenuButtonGroup		menu_button_group_		= null;
		[UnityEngine.SerializeField] TournamentInfoWindow	tournament_info_window_	= null;
		[UnityEngine.SerializeField] TournamentPopup		popup_					= null;
		[UnityEngine.SerializeField] TitleTime				title_time_				= null;

		private TournamentDetail		tournament_detail_		= null;	// トーナメントがもつ情報
		private int						party_cost_max_			= 0;
		private TournamentPartyData		tournament_party_data_	= null;
		private TournamentUserData		tournament_user_data_	= null;
		private TournamentUserRecord	tournament_user_record_	= null;
		private int						round_battle_num_ = 0;
		
		/// <summary>
		/// Taken from this GameObject in Awake; _checkRegulation reports its outcome to it as an
		/// event.
		/// </summary>
		private PlayMakerFSM		main_fsm_		= null;
		
		public PlayMakerFSM main_fsm						{ get { return main_fsm_; } }
		public AndroidBackKey android_back_key { get { return android_back_key_; } }
		public UnityEngine.GameObject cover_collider		 { get { return cover_collider_; } }
		public InfoSlide slide_object { get { return slide_object_; } }
		public TranslationAnimation[] move_object_list { get { return move_object_list_; } }
		public TournamentDetail tournament_detail			 { get { return tournament_detail_; } }
		public int party_cost_max							 { get { return party_cost_max_; } }
		public TournamentPartyData tournament_party_data { get { return tournament_party_data_; } }
		public TournamentUserData tournament_user_data { get { return tournament_user_data_; } }
		public TournamentUserRecord tournament_user_record { get { return tournament_user_record_; } }
		public RegulationTextHolder regulation_text_holder { get { return regulation_text_holder_; } }
		public TournamentInfoWindow tournament_info_window { get { return tournament_info_window_; } }
		public MenuButtonGroup menu_button_group			 { get { return menu_button_group_; } }
		public int round_battle_num { get { return round_battle_num_; } }
		public TournamentPopup popup { get { return popup_; } }
	
		/// <summary>
		/// Turns on the cover collider before requesting the scene change, so the UI under it takes
		/// no more input while the transition runs.
		/// </summary>
		public void setNextScene( string in_next_scene, object in_next_param ){
			cover_collider_.SetActive( true );
			GameSystem.scene_manager.setScene( in_next_scene, in_next_param );
		}

		/// <summary>
		/// Stores the server response's tournament detail, cost cap, party, user data and per-round
		/// battle count, and replaces the global quest party list with the one sent with it.
		/// </summary>
		public void setDetail( TournamentDetailResponse in_response )
		{
			tournament_detail_ = in_response.tournament_detail;
			party_cost_max_ = in_response.cost_max;
			tournament_party_data_ = in_response.tournament_party;
			tournament_user_data_ = in_response.tournament_user_data;
			round_battle_num_ = in_response.round_battle_num;
			
			GameSystem.instance.game_data.party_ = in_response.quest_party_list;

			// The player's record (battle counts, rank) comes with the detail.
			tournament_user_record_ = tournament_detail_.tournament_record;

			// Each AI entry that does not parse as an integer is replaced with "0", so afterward
			// every entry is an integer string; for example {"3", "", "x"} becomes {"3", "0",
			// "0"}. A null array is left as it is.
			if ( tournament_party_data_.ai != null )
			{
				for ( int i=0; i<tournament_party_data_.ai.Length; i++ )
				{
					int ai = 0;
					if ( !Int32.TryParse( tournament_party_data_.ai[i], out ai ) )
					{
						tournament_party_data_.ai[i] = "0";
					}
				}
			}

			menu_button_group_.setup();
			info_window_.setup();
			detail_window_.setup();
			
			title_time_.setTime(tournament_detail_.tournament_info.tournament_id);
		}

		/// <summary>
		/// round_no is 1-based. With three rounds, round_no 1 returns element 0 and round_no 3
		/// returns element 2, while 0, negative values or 4 return null.
		/// </summary>
		public TournamentRoundInfo getCurrentRoundInfo()
		{
			int round_no = tournament_detail_.tournament_info.round_no;
			if( round_no <= 0 || (tournament_detail_.tournament_info.round_no - 1) >= tournament_detail_.tournament_round_info.Length ){
				return null;
			}
			return tournament_detail_.tournament_round_info[round_no-1];
		}
		
		/// <summary>
		/// True when round_no equals the number of rounds, as in round 3 of 3. No range check is
		/// made on round_no.
		/// </summary>
		public bool isFinalRound()
		{
			int round_no = tournament_detail_.tournament_info.round_no;
			return round_no == tournament_detail_.tournament_round_info.Length;
		}
		
		/// <summary>
		/// A battle_limit of -1 means no limit. Otherwise the limit is reached when wins, losses
		/// and draws together meet it: with a limit of 5 and a 3/1/1 record the sum is 5, so this
		/// returns true. A current round must exist, because its info is read without a null check.
		/// </summary>
		public bool isBattleLimit()
		{
			TournamentRoundInfo info = getCurrentRoundInfo();
			return info.battle_limit != -1 && info.battle_limit <= ( tournament_user_record_.win_num + tournament_user_record_.lose_num + tournament_user_record_.draw_num );
		}
		
		/// <summary>
		/// The player qualifies when rank_order is at or above the round's win_rank cutoff: rank 8
		/// against win_rank 10 gives true, and rank 11 gives false. Like isBattleLimit, this needs
		/// a current round.
		/// </summary>
		public bool isQualify()
		{
			TournamentRoundInfo info = getCurrentRoundInfo();
			return tournament_user_record_.rank_order <= info.win_rank;
		}
		
		/// <summary>
		/// Subscribing twice would call _pushLauncherButton twice for each press, so pair each call
		/// with unregistLauncherEvent.
		/// </summary>
		public void registLauncherEvent(){
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
		}
		
		/// <summary>
		/// Removing a handler that is not subscribed has no effect, so this can run both after a
		/// button press and again in OnDestroy.
		/// </summary>
		public void unregistLauncherEvent(){
			GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
		}

		
		public void enableLauncher( bool enable ){
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( enable );
		}
		
		public void registHeaderEvent(){
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
		}
		
		public void unregistHeaderEvent(){
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
		}
		
		/// <summary>
		/// Awake does not call this and OnDestroy does not undo it; the back key leads to Home only
		/// while _pushBack is subscribed.
		/// </summary>
		public void registAndroidBackKeyEvent(){
			android_back_key_.back += _pushBack;
		}
		
		public void unregistAndroidBackKeyEvent(){
			android_back_key_.back -= _pushBack;
		}

		/// <summary>
		/// portal_manager.Init runs before the launcher and header handlers are attached to its
		/// controllers.
		/// </summary>
		void Awake()
		{
			main_fsm_ = gameObject.GetComponent<PlayMakerFSM>();

			GameSystem.portal_manager.Init();
			registLauncherEvent();
			registHeaderEvent();
		}

		void Start()
		{
			playBgm( 0 );
		}
		
		void OnDestroy()
		{
			unregistLauncherEvent();
			unregistHeaderEvent();
		}

		/// <summary>
		/// Sends "Error" to the state machine when the stored party breaks the tournament
		/// regulation and "FINISHED" otherwise, so the FSM branches on the result.
		/// </summary>
		private void _checkRegulation()
		{
			string event_name = "FINISHED";
			if ( RegulationUtility.checkViolation( tournament_party_data_.member, tournament_detail_ ) )
			{
				event_name = "Error";
			}

			main_fsm_.SendEvent( event_name );
		}
		
		private void _pushLauncherButton( string in_scene_name ){
			_pushHeaderAndLauncherEvent( in_scene_name );
		}
		
		/// <summary>
		/// The header event carries no scene name, so the destination is read from the header
		/// controller's strongest-finals entry.
		/// </summary>
		private void _pushHeaderButton(){
			_pushHeaderAndLauncherEvent( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
		}
		
		/// <summary>
		/// Presses during a fade are ignored. Otherwise input is blocked, the select sound plays,
		/// the scene change is requested, and both handlers are detached so that another press
		/// cannot start a second change.
		/// </summary>
		private void _pushHeaderAndLauncherEvent( string in_scene_name ){
			if( !GameSystem.instance.fade.is_fadeing ){
				cover_collider_.SetActive( true );
				playSe("select");
				GameSystem.scene_manager.setScene( in_scene_name, null );
				unregistLauncherEvent();
				unregistHeaderEvent();
			}
		}
		
		/// <summary>
		/// Returns to the Home scene with the cancel sound. Unlike the launcher path, it neither
		/// checks for a fade nor raises the cover collider.
		/// </summary>
		private void _pushBack()
		{
			playSe("cancel");
			GameSystem.scene_manager.setScene( "Home", null );
		}
	}
}
