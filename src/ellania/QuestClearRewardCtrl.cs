/*
 * Builds the quest clear reward display from the rewards stored in the game data after a battle.
 * init takes those rewards, clears the shared slot and shows the quest name. It then fills the
 * display from the first reward only: a name and optional count for most prize types, or a feature
 * unlock title and message with the item hidden. The popup title and message it settles on are
 * exposed through properties.
 */
using UnityEngine;
using ellania;
using ellania.Battle;

namespace ellania
{
	namespace Map
	{
		public class QuestClearRewardCtrl : MonoBehaviour
		{
			public TranslationAnimation quest_clear_trans_animation{ get{ return quest_clear_trans_animation_; } }
			
			public PrizeData[]		 	quest_clear_reward{ get{ return quest_clear_reward_; } }
			
			public string			 	popup_title{ get{ return popup_title_; } }
			
			public string				popup_message{ get{ return popup_message_; } }
			
			[SerializeField]
			private ellania.Battle.QuestResultPrizeItem prize_item_ = null;
			
			[SerializeField]
			private TextMesh item_name_ = null;
			
			[SerializeField]
			private TextMesh item_count_ = null;
			
			[SerializeField]
			private TextMesh quest_title_ = null;
			
			[SerializeField]
			private TranslationAnimation		quest_clear_trans_animation_ = null;
			
			private PrizeData[] 		quest_clear_reward_ 		= null;
			
			private string				popup_title_ 				= string.Empty;
			
			private string				popup_message_ 				= string.Empty;
			
			public void init()
			{
				quest_clear_reward_ 		= GameSystem.instance.game_data.quest_clear_reward_;
				// Taken and cleared so the same rewards are handed over only once through this
				// slot.
				GameSystem.instance.game_data.quest_clear_reward_  = null;
				
				_setQuestTitle();
				
				_setItem( quest_clear_reward_ );
			}
			
			private void _setQuestTitle()
			{
				// The quest name comes from the battle information kept in the game data.
				quest_title_.text = GameSystem.instance.game_data.battle_infomation_.quest_name;
			}
			
			private void _setItem( PrizeData[] in_prize_data_list )
			{
				// Only the first reward is shown; a null or empty array throws here.
				PrizeData prize_data = in_prize_data_list[ 0 ];
				
				// Runs before the type switch so the default title is set and feature unlocks,
				// which have no item, skip the item setup.
				_setItemInit( prize_data );
				
				switch( prize_data.type )
				{
					case GameDef.PRIZE_TYPE_CHARACTER :
					case GameDef.PRIZE_TYPE_CHARACTER_GROWTH :
						_setPrizeDataOfCharacter( prize_data.id );
						break;
						
					case GameDef.PRIZE_TYPE_ITEM :
						_setPrizeDataOfItem( prize_data.id, prize_data.num );
						break;
						
					case GameDef.PRIZE_TYPE_CP :
						_setPrizeDataOfCP( prize_data.num );
						break;
						
					case GameDef.PRIZE_TYPE_EVENT_POINT :
						_setPrizeDataOfEventPoint( prize_data.num );
						break;
						
					case GameDef.PRIZE_TYPE_GOLD :
						_setPrizeDataOfGold( prize_data.num );
						break;
						
					case GameDef.PRIZE_TYPE_ABILITY :
						_setPrizeDataOfAbility( prize_data.id );
						break;
						
					case GameDef.PRIZE_TYPE_BATTLEPIECE :
						_setPrizeDataOfBattlePiece( prize_data.id );
						break;
						
					case GameDef.PRIZE_TYPE_OPEN :
						_setPrizeDataOfOpenSystem( prize_data.id );
						break;
						
					// Unknown types log an error and leave the name and count as they were.
					default :
						Debug.LogError( " Prize Type out of range " );
						break;
				}
			}
			
			private void _setItemCountEnable( bool in_enabled )
			{
				item_count_.gameObject.SetActive( in_enabled );
			}
			
			private void _setItemEnable( bool in_enabled )
			{
				prize_item_.gameObject.SetActive( in_enabled );
				item_name_.gameObject.SetActive( in_enabled );
			}
			
			private void _setItemCount( int in_num )
			{
				// A count of 100 shows as ×100.
				item_count_.text = "×" + in_num.ToString();
			}
			
			private void _setItemInit( PrizeData in_prize_data )
			{
				// Default title, replaced only in the feature unlock case.
				popup_title_ = "<i>クリア報酬を入手しました！</i>";
			
				if( in_prize_data.type != GameDef.PRIZE_TYPE_OPEN )
				{
					prize_item_.setItem( in_prize_data );
				}
			}
			
			private void _setPrizeDataOfCharacter( int in_character_id )
			{
				CharacterBase character = GameSystem.master_storage.getCharacter( in_character_id );
				item_name_.text = character.name;
				// Characters, abilities and battle pieces show a name with no count.
				_setItemCountEnable( false );
			}
			
			private void _setPrizeDataOfItem( int in_item_id, int in_item_num )
			{
				ItemBase item = GameSystem.master_storage.getItem( in_item_id );
				item_name_.text = item.name;
				
				_setItemCount( in_item_num );
			}
			
			private void _setPrizeDataOfCP( int in_item_num )
			{
				// CP, event point and gold rewards use a fixed label instead of a master lookup,
				// followed by the count.
				item_name_.text = "マリアピース";
				
				_setItemCount( in_item_num );
			}
			
			private void _setPrizeDataOfEventPoint( int in_item_num )
			{
				item_name_.text = "イベントポイント";
				
				_setItemCount( in_item_num );
			}
			
			private void _setPrizeDataOfGold( int in_item_num )
			{
				item_name_.text = "グレン";
				
				_setItemCount( in_item_num );
			}
			
			private void _setPrizeDataOfAbility( int in_ability_id )
			{
				AbilityBase ability = GameSystem.master_storage.getAbility( in_ability_id );
				item_name_.text = ability.name;
				
				_setItemCountEnable( false );
			}
			
			private void _setPrizeDataOfBattlePiece( int in_battlepiece_id )
			{
				BattlepieceBase battlePiece = GameSystem.master_storage.getBattlepiece( in_battlepiece_id );
				item_name_.text = battlePiece.name;
				
				_setItemCountEnable( false );
			}
			
			private void _setPrizeDataOfOpenSystem( int in_open_system_id )
			{
				// The only case that sets popup_message_; other types leave it at its earlier
				// value.
				popup_title_ = "新機能開放！";
				popup_message_ = _getOpenSystemMessage( in_open_system_id );
				
				// Feature unlocks hide the prize item, its name and its count.
				_setItemEnable( false );
				_setItemCountEnable( false );
			}
			
			private string _getOpenSystemMessage( int in_id )
			{
				string ret = string.Empty;
				// Ids 0, 1 and 2 each append a fixed two-line text with the feature name
				// highlighted by a color tag.
				if( in_id == 0 )	//バトルピース解放
				{
					ret += "「<color=#ffff66ff>バトルピース</color>」が使えるようになりました！\n" +
						   "仲間メニューの「バトルピース」から設定できます。";
				}
				else if( in_id == 1 )
				{
					//対戦
					ret += "「<color=#ffff66ff>対戦</color>」が出来るようになりました！\n" +
						   "ホームの対戦アイコンから対戦画面へ移動できます。";
				}
				else if( in_id == 2 )
				{
					//ボスバトル
					ret += "「<color=#ffff66ff>ボスバトル</color>」が出来るようになりました！\n" +
						   "ホームのボスバトルアイコンから対戦画面へ移動できます。";
				}
				else
				{
					// Any other id logs an error and the method returns an empty message.
					Debug.LogError( "--- out of range !! ---" );
				}
				
				return ret;
			}
			
			private PrizeData[] _debugPrizeData()
			{
				PrizeData[] prize_data = new PrizeData[ 1 ];
				prize_data[ 0 ] = new PrizeData();
				
				prize_data[ 0 ].id = 0;
				prize_data[ 0 ].type = GameDef.PRIZE_TYPE_CP;
				prize_data[ 0 ].num = 100;
				
				return prize_data;
			}
		}
	}
}
