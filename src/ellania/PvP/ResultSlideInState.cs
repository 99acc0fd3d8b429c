/*
 * Shows the versus result panel. The player icons come from the menu response and the enemy icons
 * from the six-slot id list stored before the battle. The stats are taken from pvp_result_data_:
 * index 0 for the player, index 1 for the enemy. For a retirement every stat shows a dash.
 * Otherwise each side's value is colored yellow when it is at least the other side's. The state
 * finishes when all three slide animations end, and ResultSlideOutState reuses these fields and
 * IsEnd.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.PvP
{
	[HutongGames.PlayMaker.ActionCategory( "PvP" )]
	public class ResultSlideInState : HutongGames.PlayMaker.FsmStateAction
	{
		public GameObject active_object_;
		public TranslationAnimation player_;
		public TranslationAnimation enemy_;
		public TranslationAnimation result_;
		public PartyCharaList player_list_;
		public PartyCharaList enemy_list_;
		public TextMesh player_hp_;
		public TextMesh player_damage_;
		public TextMesh player_live_;
		public TextMesh enemy_hp_;
		public TextMesh enemy_damage_;
		public TextMesh enemy_live_;

		public override void OnEnter()
		{
			this.active_object_.SetActive( true );
			this.player_list_.CreateCharaIcon( Singleton<PvPMain>.instance.menu_data_ );
			this.enemy_list_.CreateCharaIcon( GameSystem.instance.game_data.pvp_battle_enemy_party_ );

			PvPResultData data0 = GameSystem.instance.game_data.pvp_result_data_[ 0 ];
			this.player_hp_.text = data0.all_hp_.ToString();
			this.player_damage_.text = data0.add_damage_.ToString();
			this.player_live_.text = data0.survivor_.ToString();

			PvPResultData data1 = GameSystem.instance.game_data.pvp_result_data_[ 1 ];
			this.enemy_hp_.text = data1.all_hp_.ToString();
			this.enemy_damage_.text = data1.add_damage_.ToString();
			this.enemy_live_.text = data1.survivor_.ToString();
			//リタイアか判定して変更
			if( GameSystem.instance.game_data.pvp_battle_retire == true )	// リタイアセット.
			{
				this.player_hp_.text = "－";
				this.enemy_hp_.text = "－";
				this.player_damage_.text = "－";
				this.enemy_damage_.text = "－";
				this.player_live_.text = "－";
				this.enemy_live_.text = "－";
			}
			else
			{
				// Ties highlight both sides. Example: total HP of 500 against 500 turns both
				// labels yellow, while 500 against 300 turns only the player's yellow.
				if( data0.all_hp_ >= data1.all_hp_ ) { this.player_hp_.color = Color.yellow; }
				if( data0.all_hp_ <= data1.all_hp_ ) { this.enemy_hp_.color = Color.yellow; }
				if( data0.add_damage_ >= data1.add_damage_ ) { this.player_damage_.color = Color.yellow; }
				if( data0.add_damage_ <= data1.add_damage_ ) { this.enemy_damage_.color = Color.yellow; }
				if( data0.survivor_ >= data1.survivor_ ) { this.player_live_.color = Color.yellow; }
				if( data0.survivor_ <= data1.survivor_ ) { this.enemy_live_.color = Color.yellow; }
			}
			this.player_.play();
			this.enemy_.play();
			this.result_.play();
		}

		public override void OnUpdate()
		{
			if( this.IsEnd() )
			{
				this.Finish();
			}
		}

		/// <summary>
		/// True only once all three slide animations report their end.
		/// </summary>
		protected bool IsEnd()
		{
			if( !this.player_.isEnd() )
			{
				return false;
			}

			if( !this.enemy_.isEnd() )
			{
				return false;
			}

			if( !this.result_.isEnd() )
			{
				return false;
			}

			return true;
		}
	}
}
