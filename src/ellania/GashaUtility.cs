/*
 * Holds gacha constants, a result record and helpers. GashaResultData is the object passed as the
 * scene parameter on gacha result scenes. The static helpers read it back through
 * GameSystem.scene_manager.getParameter, so they require that parameter to be a GashaResultData.
 * Prizes from the server's execution response become level-1 CardData built from master character
 * data. Pack fields are mapped to a GashaType and to item and unit names for display.
 */
using UnityEngine;

namespace ellania
{
namespace Gasha
{
	public class GashaDef
	{
		/// <summary>
		/// チケットID
		/// </summary>
		public const int ITEMID_GACHA_PREMIUM = 7;
		public const int ITEMID_GACHA_PREMIUM4 = 8;
		public const int ITEMID_GACHA_PREMIUM5 = 9;
		public const int ITEMID_COIN_NORMAL = 11;
		public const int ITEMID_COIN_EVENT = 12;
		public const int ITEMID_RING = 13;
		public const int ITEMID_SILVER_TICKET = 50;
		/// <summary>
		/// ガシャ種類
		/// </summary>
		public enum GashaType
		{
			None		= 0,
			Normal		= 1,
			Rare		= 2,
			Animation	= 3,
			Raid		= 4,
			Ring		= 5,
			Ability		= 6,
			Ticket		= 7
		}
		/// <summary>
		/// ガシャ上部メッセージID
		/// ※サーバとの合意ID
		/// </summary>
		public enum MessageTopId
		{
			None		= 0,
			/// 残り時間
			Remaining	= 1,
			/// お得
			GoodValue	= 2,
			/// 増量
			Bonus		= 3,
			/// イベント
			Event		= 4,
			/// 相関UP
			RelativeUp	= 5
		}
		/// <summary>
		/// ガシャ下部メッセージID
		/// ※サーバとの合意ID
		/// </summary>
		public enum MessageBottomId
		{
			None			= 0,
			/// ★４出現
			Rarity4_One		= 1,
			/// ★5出現
			Rarity5_One		= 2,
			/// ★4以上２体確定
			Rarity4_Two		= 3
		}
	}
	
	/// <summary>
	/// ガシャ結果データ
	/// </summary>
	public class GashaResultData
	{
		/// ガシャ引いたときのレスポンス
		public GachaExecResponse		 gasha_exec_response_;
		/// DBに存在するパックデータ（サーバから受け取ったデータが格納されている）
		public GachaPack				 gasha_pack_;
		/// ガシャタイプ
		public GashaDef.GashaType		 gasha_type_;
		/// 何個目を今ドキュメントしているか
		public int						 direc_count_;
		/// スクロールポジション
		public float					 scroll_position_;
		/// サブステート
		public SubStateController.SubState sub_state_;
		/// イントロを再生したかどうか
		public bool						is_played_;
		/// ドキュメントしたキャラのベストレアリティ
		public int						best_rarity_;
		/// ソートタイプ(gacha_pack.jsonに定義してある数値)
		public int						sort_type_;
		
		/// <summary>
		/// Converts the prize at list_index only to resolve its base_id, then returns the master
		/// character for it; list_index must be within card_list.
		/// </summary>
		public CharacterBase getListCharacter(int list_index)
		{
			GachaPrize l_gacha_prize = gasha_exec_response_.card_list[list_index];
			CardData l_card_data = new CardData();
			
			GashaUtility.convertUserCharacterDataToCardData(l_card_data, l_gacha_prize);
			
			CharacterBase l_chara = GameSystem.master_storage.getCharacter(l_card_data.base_id);
			
			return l_chara;
		}
		
		/// 現在ドキュメント中のキャラデータを返す
		public CharacterBase getCurrentCharacter()
		{
			return getListCharacter(direc_count_);
		}
	}
	
	/// <summary>
	/// ガシャユーティリティ
	/// </summary>
	public class GashaUtility
	{
		/// <summary>
		/// Builds a display card for a prize. Level, skill level and friendship start at 1, the
		/// stats take the character's maximum values from master data, and card_id, lock flag,
		/// experience and sell price are zero.
		/// </summary>
		public static void convertUserCharacterDataToCardData(CardData card_data, GachaPrize chara_data)
		{
			card_data.card_id = 0;
			card_data.card_type = chara_data.type;
			card_data.base_id = chara_data.base_id;
			card_data.level = 1;
			card_data.skill_lv = 1;
			card_data.friendship_level = 1;
			card_data.exp = 0;
			
			CharacterBase l_chara = GameSystem.master_storage.getCharacter(card_data.base_id);
			card_data.hp = l_chara.max_hp;
			card_data.atk = l_chara.max_atk;
			card_data.def = l_chara.max_def;
			card_data.rec = l_chara.max_rec;
			card_data.guts = l_chara.max_guts;
			
			card_data.is_lock = 0;
			card_data.is_new = chara_data.is_new;
			
			card_data.sell_price = 0;
		}
		
		/// ガシャパックの種類を取る
		public static GashaDef.GashaType getGashaType(GachaPack in_pack)
		{
			GashaDef.GashaType l_type = GashaDef.GashaType.None;
			// gacha_type 1 gives Ring and 2 gives Animation. For 0, g1_type 3 gives Rare, and
			// g1_type 2 gives Ticket when a ticket id is set. Every other combination stays None.
			switch (in_pack.gacha_type)
			{
			case 1:
				l_type = GashaDef.GashaType.Ring;
				break;
			case 2:
				l_type = GashaDef.GashaType.Animation;
				break;
			case 0:
				if (in_pack.g1_type == 3)
				{
					l_type = GashaDef.GashaType.Rare;
				}
				else if (in_pack.g1_type == 2)
				{
					// チケットがある場合はチケットタイプになる
					if (in_pack.g1_ticket_id > 0)
					{
						l_type = GashaDef.GashaType.Ticket;
					}
					
					// Ticket ids 11 and 12 equal ITEMID_COIN_NORMAL and ITEMID_COIN_EVENT and
					// override Ticket; for example, g1_ticket_id 12 yields Raid rather than
					// Ticket.
					switch (in_pack.g1_ticket_id)
					{
					case 11:
						l_type = GashaDef.GashaType.Normal;
						break;
					case 12:
						l_type = GashaDef.GashaType.Raid;
						break;
					}
				}
				break;
			}
			return l_type;
		}
		
		/// アイテム名を取る(G1しか無い)
		public static string getItemNameG1(GachaPack in_pack)
		{
			return in_pack.g1_ticket_name;
		}
		
		/// アイテム名を取る(G2しか無い)
		public static string getItemNameG2(GachaPack in_pack)
		{
			return in_pack.g2_ticket_name;
		}
		
		/// 単位名を取る(G1しか無い)
		public static string getUnitNameG1(GachaPack in_pack)
		{
			return GashaUtility.getUnitName(in_pack.g1_type, in_pack.g1_ticket_id);
		}
		
		/// 単位ni(G2しか無い)
		public static string getUnitNameG2(GachaPack in_pack)
		{
			return GashaUtility.getUnitName(in_pack.g2_type, in_pack.g2_ticket_id);
		}

		// 数値をガチャで使うpoint_typeに変換する
		// ※Prize_typeと同じval
		// 	point_type : 1 = CHARACTER: 2 = ITEM
		// 	point_type : 6 = UNKNOWN: 3 = MARIA_PIECE
		public static int convertPointToPrizeType(int point_type)
		{
			// Traced: 2 maps to 3, 6 and 3 map to themselves, and any other value returns 0.
			switch(point_type)
			{
			case 2:
				return 3;
			case 6:
				return 6;
			case 3:
				return 3;
			}
			
			return 0;			
		}

		/// アイテム名を取る
		public static string getItemName(int point_type, int ticket_id)
		{
			switch(point_type)
			{
			// アイテムの場合、データベースからアイテム名を取得する
			case 2:
			{
				ItemBase l_item = GameSystem.master_storage.getItem(ticket_id);
				return l_item.name;
			}
			case 6:
				return "グレン";
			case 3:
				return "マリアピース";
			}
			return string.Empty;
		}
		
		/// 単位を取る
		public static string getUnitName(int point_type, int ticket_id)
		{
			switch(point_type)
			{
			// アイテムの場合、チケットIDで単位を決める
			case 2:
				// 12:エターナルチケット・13:エターナルチケット(レイド)
				if(ticket_id == 12 || ticket_id == 13)
				{
					return "個";
				}
				// 11:オレンジメダル
				else if(ticket_id == 11)
				{
					return "ポイント";
				}
				return "枚";
			case 6:
				return string.Empty;
			case 3:
				return "個";
			}
			return string.Empty;
		}
		
		/// キャラ情報を取る(GashaCharacterInfoScene use)
		public static ellania.CharacterInfo.CharacterInfoData getCharacterInfoData(CardData l_card_data)
		{
			var l_data = new ellania.CharacterInfo.CharacterInfoData();
			l_data.temp_card_data = l_card_data;
			l_data.mode = ellania.CharacterInfo.CharacterInfoData.Mode.View;
			return l_data;
		}
		
		/// ガシャ結果用のカードデータ配列を作成す
		public static CardData[] createResultCardDataArray()
		{
			GashaResultData l_result_data = GameSystem.scene_manager.getParameter() as GashaResultData;
			// The array matches card_list in length, and each card gets its 1-based position as
			// card_id, so three prizes yield ids 1, 2 and 3.
			CardData[] gacha_result_list = new CardData[l_result_data.gasha_exec_response_.card_list.Length];
			int count = 0;
			foreach (GachaPrize l_gacha_prize in l_result_data.gasha_exec_response_.card_list)
			{
				CardData l_card_data = new CardData();
				GashaUtility.convertUserCharacterDataToCardData(l_card_data, l_gacha_prize);
				l_card_data.card_id = count + 1; // カードＩＤに見立てて入れて置く(※カード一覧のフォーカスの時に利用)
				gacha_result_list[count++] = l_card_data;
			}
			return gacha_result_list;
		}
		
		/// ガシャ結果のベストレアリティを取る
		public static int getResultBestRarity()
		{
			// ベストレアリティー
			GashaResultData l_result_page = GameSystem.scene_manager.getParameter() as GashaResultData;
			GachaPrize[] list = l_result_page.gasha_exec_response_.card_list;
			// Starts at 1, so an empty list, or prizes with no master character, give 1; rarities
			// 3, 5 and 4 give 5.
			int best = 1;
			foreach (GachaPrize data in list)
			{
				var l_chara = GameSystem.master_storage.getCharacter(data.base_id);
				if (l_chara != null && l_chara.rarity > best)
				{
					best = l_chara.rarity;
				}
			}
			return best;
		}
		// ガシャ結果のドキュカウントを取る
		public static int getDirecCount()
		{
			GashaResultData l_result_page = GameSystem.scene_manager.getParameter() as GashaResultData;
			return l_result_page.direc_count_;		}
		
		// ガシャ結果のカレントキャラ取る
		public static GachaPrize getResultCurrentCharacter()
		{
			GashaResultData l_param = GameSystem.scene_manager.getParameter() as GashaResultData;
			// direc_count_ must be a valid index into card_list.
			return l_param.gasha_exec_response_.card_list[l_param.direc_count_];
		}
		
		public static GachaPrize getResultNextCharacter()
		{
			GashaResultData l_param = GameSystem.scene_manager.getParameter() as GashaResultData;

			int l_count = l_param.direc_count_ + 1;
			
			// With 10 prizes and direc_count_ 9, the next index is 10, so null marks the last
			// prize.
			if (l_count >= l_param.gasha_exec_response_.card_list.Length)
			{
				return null;
			}
			
			return l_param.gasha_exec_response_.card_list[l_count];
		}
		
		public static int getResultCurrentCharacterId()
		{
			GashaResultData l_param = GameSystem.scene_manager.getParameter() as GashaResultData;
			return l_param.gasha_exec_response_.card_list[l_param.direc_count_].base_id;
		}
	}
}
}
