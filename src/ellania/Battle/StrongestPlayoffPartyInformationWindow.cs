/*
 * Builds a party panel. It assigns the party's valid characters to the character windows in order,
 * hooks the guts gauge to the party and shows only the battle pieces the party can use. Afterwards
 * it follows the party's guts and ready-piece events. Each guts change is pushed to every
 * character window so each can mark an affordable skill, and only the piece whose index equals the
 * ready index is marked ready.
 */
using UnityEngine;
using ellania;

namespace ellania.Battle
{
	public class StrongestPlayoffPartyInformationWindow : MonoBehaviour
	{
		[SerializeField]
		private StrongestPlayoffCharacterInformationWindow[] characters_ = new StrongestPlayoffCharacterInformationWindow[0];
		public StrongestPlayoffCharacterInformationWindow[] characters { get { return characters_; } }
		
		[SerializeField]
		private StrongestPlayoffGutsGauge guts_gauge_;
		public StrongestPlayoffGutsGauge guts_gauge { get { return guts_gauge_; } }
		
		[SerializeField]
		private BattlePieceObject[] battle_piece_objects_ = new BattlePieceObject[0];
		public BattlePieceObject[] battle_piece_objects { get { return battle_piece_objects_; } }
		
		private Party party_;
		public Party party { get { return party_; } }
		
		private bool battle_piece_button_active_;
		
		public void Initialize( Party party, tk2dSpriteCollectionData icon_sprite_collection_data )
		{
			party_ = party;
			
			int party_character_index = 0;
			// Invalid members are skipped without leaving gaps: for A, invalid B and C, windows 0
			// and 1 show A and C, and any remaining window is hidden.
			for ( int i = 0; i < characters_.Length; ++i )
			{
				Character character = null;
				while ( party_character_index < party_.characters.Length )
				{
					Character character_ = party_.characters[ party_character_index ];
					++party_character_index;
					
					if ( character_.is_valid )
					{
						character = character_;
						break;
					}
				}
				
				if ( character != null )
				{
					characters_[ i ].gameObject.SetActive( true );
					characters_[ i ].SetCharacter( character, icon_sprite_collection_data );
				}
				else
				{
					characters_[ i ].gameObject.SetActive( false );
				}
			}
			
			party_.on_change_guts += OnChangeGuts;
			party_.on_change_ready_battle_piece_index += OnChangeReadyBattlePieceIndex;
			
			guts_gauge_.Initialize();
			guts_gauge_.Set( party_ );
			
			for ( int i = 0; i < battle_piece_objects_.Length; ++i )
			{
				BattlePieceObject battle_piece_object = battle_piece_objects_[ i ];
				battle_piece_object.Initialize( i );
				// Each piece learns its slot index and starts hidden; the next loop shows again
				// only the valid ones.
				battle_piece_object.SetButtonActive( true );	// 再度使用対策
				battle_piece_object.gameObject.SetActive( false );
			}
			
			for ( int i = 0; i < party.valid_battle_piece_data_indices.Length; ++i )
			{
				int battle_piece_data_index = party.valid_battle_piece_data_indices[ i ];
				
				// Valid indices address battle_piece_objects_ and battle_piece_data_ directly, so
				// each must be below the length of both arrays.
				BattlePieceObject battle_piece_object = battle_piece_objects_[ battle_piece_data_index ];
				battle_piece_object.gameObject.SetActive( true );
				battle_piece_object.SetData( party.data.battle_piece_data_[ battle_piece_data_index ] );
			}
			
			SetBattlePieceButtonActive( true );
		}

		public void SetBattlePieceButtonActive( bool active )
		{
			battle_piece_button_active_ = active;
			for ( int i = 0; i < battle_piece_objects_.Length; ++i )
			{
				battle_piece_objects_[ i ].SetButtonActive( battle_piece_button_active_ );
			}
		}

		private void UpdateGutsPoint()
		{
			int guts = party_.guts;
			
			for ( int i = 0; i < characters_.Length; ++i )
			{
				characters_[ i ].UpdateGutsPoint( guts );
			}
		}
		
		private void UpdateBattlePieceReady()
		{
			for ( int i = 0; i < battle_piece_objects_.Length; ++i )
			{
				// A ready index that matches no slot, such as a negative one, leaves every piece
				// not ready.
				battle_piece_objects_[ i ].SetReady( i == party_.ready_battle_piece_index );
			}
		}

		private void OnChangeGuts()
		{
			UpdateGutsPoint();
		}
		
		private void OnChangeReadyBattlePieceIndex()
		{
			UpdateBattlePieceReady();
		}
	}
}
