/*
 * Searches for a rival. It dims the screen, shows the search panel with the player's name, rank
 * and battle rank, and sends the find-rival request. On success the response goes into
 * search_data_, and the rival's user_id goes into search_user_id_ for SearchBattleConnectionState
 * to use. The rival's details are then shown and the back button slides. OnExit fades the mask
 * away and hides the panel.
 */
using UnityEngine;


namespace ellania.PvP
{
	[HutongGames.PlayMaker.ActionCategory( "PvP" )]
	public class SearchConnectionState : State.ConnectionLauncherDesableState
	{
		private PvPMain		pvp_main_;
		public GameObject	active_object_;
		public TextMesh		player_user_name_;
		public TextMesh		player_rank_num_;
		public TextMesh		player_battle_rank_num_;
		public TextMesh		enemy_user_name_;
		public TextMesh		enemy_rank_num_;
		public TextMesh		enemy_battle_rank_num_;
		public FadeQuad		popupmask_;
		public override void OnEnter()
		{
			// The mask is moved to the local origin first, then faded to half alpha over 0.1
			// seconds.
			this.popupmask_.transform.localPosition = new Vector3(0,0,0);
			this.popupmask_.FadeAlphaTo( 0.5f, 0.1f );

			this.pvp_main_ = Singleton<PvPMain>.instance;
			this.active_object_.SetActive( true );
			this.InitPlayerParam();

			this._request( PvpFindBattleRivalRequest.Create() );
		}

		public override void OnExit()
		{
			this.popupmask_.Fadein( 0.1f );
			this.active_object_.SetActive( false );
		}

		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			this.pvp_main_.search_data_ = in_response as PvpFindBattleRivalResponse;
			this.InitEnemyParam( this.pvp_main_.search_data_ );
			this.pvp_main_.back_button_trans_anime_.play();
			base._requestSuccess(in_response);
		}

		protected override void _requestFailure(ServerWebResponse in_response)
		{
			base._requestFailure(in_response);
		}

		private void InitPlayerParam()
		{
			UserData user_data = GameSystem.instance.game_data.user_data;
			this.player_user_name_.text				= user_data.name;
			this.player_rank_num_.text				= user_data.rank.ToString();
			// Reads menu_data_, which must already hold the lobby response.
			this.player_battle_rank_num_.text		= this.pvp_main_.menu_data_.pvp_data.rank.ToString();
		}

		private void InitEnemyParam( PvpFindBattleRivalResponse in_response )
		{
			this.pvp_main_.search_user_id_					= in_response.user_id;
			this.enemy_user_name_.text						= in_response.user_name;
			this.enemy_rank_num_.text						= in_response.user_rank.ToString();
			this.enemy_battle_rank_num_.text				= in_response.pvp_rank.ToString();
		}
	}
}
