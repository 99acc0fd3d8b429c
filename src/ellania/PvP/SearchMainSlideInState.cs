/*
 * Plays the versus slide-in and sets the two leader icons. The player's leader is found by
 * matching the card id stored at party_data.member[leader_index] against card_data. If no card
 * matches, player_base_id stays 0. The enemy icon uses search_data_, so SearchConnectionState must
 * have succeeded first. The state finishes once all three animations end.
 */
using UnityEngine;

namespace ellania.PvP
{
	[HutongGames.PlayMaker.ActionCategory( "PvP" )]
	public class SearchMainSlideInState : HutongGames.PlayMaker.FsmStateAction
	{
		private PvPMain pvp_main_						= null;
		public GameObject active_object_;
		public GameObject vs_object_;
		public TranslationAnimation player_;
		public TranslationAnimation enemy_;
		public TranslationAnimation button_;
		public ItemIcon player_icon_;
		public ItemIcon enemy_icon_;

		public override void OnEnter()
		{
			this.pvp_main_ = Singleton<PvPMain>.instance;
			this.active_object_.SetActive( true );
			this.vs_object_.SetActive( true );
			this.player_.play();
			this.enemy_.play();
			this.button_.play();

			int player_base_id = 0;
			PvpMenuResponse menu = this.pvp_main_.menu_data_;
			int leader_index = menu.party_data.leader_index;
			// Here member values are compared with card_id, so each entry holds a card id, not a
			// base id.
			long leader_id = menu.party_data.member[ leader_index ];
			for( int i = 0; i < menu.card_data.Length; ++i )
			{
				if( leader_id == menu.card_data[ i ].card_id )
				{
					player_base_id = menu.card_data[ i ].base_id;
					break;
				}
			}
			this.player_icon_.setItem( GameDef.PRIZE_TYPE_CHARACTER, player_base_id );

			int enemy_base_id = this.pvp_main_.search_data_.card_data.base_id;
			this.enemy_icon_.setItem( GameDef.PRIZE_TYPE_CHARACTER, enemy_base_id );
		}

		public override void OnUpdate()
		{
			if( this.IsEnd() )
			{
				this.Finish();
			}
		}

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

			if( !this.button_.isEnd() )
			{
				return false;
			}

			return true;
		}
	}
}
