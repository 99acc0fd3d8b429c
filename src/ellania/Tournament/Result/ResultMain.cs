/*
 * Runs the tournament result screen and exposes its components to the PlayMaker state actions that
 * drive it. Awake caches the PlayMakerFSM on the same GameObject, initialises the portal manager
 * and hides the launcher panel. Start plays BGM 0. setup, called by TournamentResultInitState,
 * fills the stat bars and both party windows from the stored battle information. OnDestroy shows
 * the launcher again, and _push_screen leaves for the Tournament scene.
 */
using UnityEngine;

namespace ellania.Tournament.Result
{
	public class ResultMain : SceneMain<ResultMain> {
		
		[SerializeField] private InfoSlide slide_object_;
		[SerializeField] private AndroidBackKey android_back_key_;
		[SerializeField] private ellania.Tournament.MoveAnimeController move_anime_controller_;
		[SerializeField] private GameObject cover_collider_;

		[SerializeField] private PartyWindow[] party_window_;

		[SerializeField] private NumBar turn_num_bar_;
		[SerializeField] private NumBar win_point_bar_;
		[SerializeField] private NumBar hp_bar_;
		[SerializeField] private NumBar damage_bar_;
		[SerializeField] private NumBar survivor_bar_;	

		private PlayMakerFSM main_fsm_;

		public PlayMakerFSM main_fsm { get { return main_fsm_; } }
		public AndroidBackKey android_back_key { get { return android_back_key_; } }
		public InfoSlide slide_object { get { return slide_object_; } }
		public MoveAnimeController move_anime_controller { get { return move_anime_controller_; } }		
		public GameObject cover_collider { get { return cover_collider_; } }
		
		public void enableLauncher( bool enable )
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( enable );
		}
		
		/// <summary>
		/// 初期化。
		/// </summary>
		public void setup()
		{
			// Supplies both parties for the windows below, so party_window_ needs at least two
			// entries.
			TournamentBattleInformation battle_infomation = GameSystem.instance.game_data.tournament_battle_infomation_;
			
			TournamentDetail score = GameSystem.scene_manager.getParameter() as TournamentDetail;

			turn_num_bar_.setup( new int[]{ 32 } );
			win_point_bar_.setup( new int[]{ 655360, 200 } );

			hp_bar_.setup( new int[]{ 512, 4096 } );
			damage_bar_.setup( new int[]{ 256, 128 } );
			survivor_bar_.setup( new int[]{ 768, 16 } );

			// Index 0 shows the player's own party and index 1 shows the enemy party.
			party_window_[ 0 ].setup( battle_infomation.my_party );
			party_window_[ 1 ].setup( battle_infomation.enemy_party );
			
			GameSystem.instance.icon_manager.download();
		}
		
		private void Awake()
		{
			main_fsm_ = gameObject.GetComponent< PlayMakerFSM >();
			
			// Init runs before enableLauncher, which reaches the launcher controller through the
			// portal manager.
			GameSystem.portal_manager.Init();
			
			enableLauncher( false );
		}
		
		private void Start() 
		{
			playBgm( 0 );
		}
		
		private void OnDestroy()
		{
			// Undoes the hide done in Awake so the next scene has a visible launcher.
			enableLauncher( true );
		}
		
		private void _push_screen()
		{
			// Presses are ignored while a fade is running, which stops the scene change from being
			// requested twice.
			if( GameSystem.instance.fade.is_fadeing == true )
			{
				return;
			}
			
			playSe( "select" );
			
			GameSystem.scene_manager.setScene( "Tournament" );
			
			// The cover collider goes on after the scene change is requested, so the screen takes
			// no more taps while it unloads.
			cover_collider_.SetActive( true );
		}
	}
}
