/*
 * Runs the tournament matching screen. Awake caches the PlayMakerFSM on the same GameObject,
 * initialises the portal manager and hides the launcher panel; OnDestroy shows the panel again and
 * stops the BGM. setup reads the current battle information from game data and the
 * TournamentDetail passed as the scene parameter, then fills three NumBars and both party windows
 * before starting icon downloads. The matching FSM states reach the serialized references here
 * through the singleton, and _push_screen requests the Battle scene.
 */
using UnityEngine;
using ellania.Menu;
using ellania.Tournament;

namespace ellania.Tournament.Matching
{
	public class MatchingMain : SceneMain<MatchingMain>
	{
		[SerializeField]
		private InfoSlide slide_object_;		
		public InfoSlide slide_object
		{
			get{ return slide_object_; }
		}

		[SerializeField]
		private AndroidBackKey android_back_key_;		
		public AndroidBackKey android_back_key
		{
			get{ return android_back_key_; }
		}
		
		[SerializeField]
		private GameObject cover_collider_;		
		public GameObject cover_collider
		{
			get{ return cover_collider_; }
		}

		[SerializeField]
		private MoveAnimeController move_anime_controller_;		
		public MoveAnimeController move_anime_controller
		{
			get{ return move_anime_controller_; }
		}

		[SerializeField]
		private PartyWindow[] party_window_;

		[SerializeField]
		private NumBar rank_bar_;

		[SerializeField]
		private NumBar win_point_bar_;
		
		[SerializeField]
		private NumBar battle_num_bar_;

		/// <summary>
		/// Filled in Awake from the same GameObject, so it is null before Awake runs.
		/// </summary>
		private PlayMakerFSM main_fsm_;
		public PlayMakerFSM main_fsm
		{
			get{ return main_fsm_; }
		}

		public void enableLauncher(bool enable)
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(enable);
		}
		
		public void setup()
		{
			TournamentBattleInformation tournament_battle_information = GameSystem.instance.game_data.tournament_battle_infomation_;
			TournamentDetail tournament_detail = GameSystem.scene_manager.getParameter() as TournamentDetail;
			
			// ランキング設定
			this.rank_bar_.setup( 
				new int[]{tournament_battle_information.my_record.rank_order ,
					tournament_battle_information.enemy_record.rank_order});
			
			// 勝ち点設定
			this.win_point_bar_.setup(
				new int[]{tournament_battle_information.my_record.win_num,
					tournament_battle_information.enemy_record.win_num});
			
			// 対戦数設定
			var my_battle_num = 
					tournament_battle_information.my_record.win_num +
					tournament_battle_information.my_record.lose_num +
					tournament_battle_information.my_record.draw_num;
			
			// The first value is wins plus losses plus draws, so 3, 1 and 1 give 5. The second is
			// the current round's battle limit; round_no is 1-based, so round 1 reads
			// tournament_round_info[0].
			this.battle_num_bar_.setup(
				new int[]{
					my_battle_num,
					tournament_detail.tournament_round_info[tournament_detail.tournament_info.round_no -1].battle_limit
				});
			
			// パーティ設定
			party_window_[0].setup(tournament_battle_information.my_party);
			// Index 0 shows the player's party and index 1 the opponent's, so party_window_ needs
			// at least two entries.
			party_window_[1].setup(tournament_battle_information.enemy_party);
			
			// Runs after both party windows have registered their icon load callbacks with the
			// same icon manager.
			GameSystem.instance.icon_manager.download();
		}
		
		private void Awake()
		{
			main_fsm_ = gameObject.GetComponent<PlayMakerFSM>();

			GameSystem.portal_manager.Init ();
			this.enableLauncher (false);
		}

		private void Start()
		{
			this.playBgm(0);
		}

		private void OnDestroy()
		{
			this.enableLauncher (true);
			this.stopBgm();
		}

		private void _push_screen()
		{
			// Taps are ignored while a fade runs, so no sound or scene change starts mid-fade.
			if (GameSystem.instance.fade.is_fadeing)
				return;
			
			this.playSe("select");
			GameSystem.scene_manager.setScene("Battle",null);
			// Turns the cover collider on after the Battle scene is requested. The init state
			// turns on the same object and the main state turns it off.
			cover_collider_.SetActive(true);
		}

	}
}
