/// <summary>
/// カードデータ
/// </summary>
public class CardData {
	/// <summary>Values of card_type.</summary>
	public static class CardType {
		/// <summary>
		/// Character and ability cards share CardData and are told apart only by card_type.
		/// </summary>
		public const int Character = 0;
		public const int Ability = 1;
	}

	/// <summary>
	/// Card IDs are long; SlotData.card_id uses the same type.
	/// </summary>
	public long card_id;						//カードＩＤ

	public int card_type;						//カード種別
	public int base_id;							//ベースＩＤ

	public int level;							//Ｌｖ

	public int friendship_level;				//絆Ｌｖ
	public int friendship_exp;					//ゴキズナ経験値

	public int hp;								//HP
	public int atk;								//ATK
	public int def;								//DEF
	public int rec;								//REC
	public int guts;							//GUTS

	public int skill_lv;						//スキルＬｖ

	/// <summary>
	/// The number of opened ability slots, kept apart from the slot array.
	/// </summary>
	public int open_ability_num;

	public SlotData[] slot;							// slot
	public int is_lock;							// ロック
	public int is_new;							// ＮＥＷ

	public int sell_price;						// 売却価格
	public int sell_ring;						// 売却合成リンク値

	public int exp;								// 経験値
	public int next_exp;						// 経験値ゲージ

	public int friendship_next_exp;				//絆経験値ゲージ

	public CharacterQuestShowData[] chara_quest_list;
	/*
	 * キャラクターのクエスト一覧
	*/

	public CaltavanStoryData caltavan_story;		// caltavan_storyの出現クエスト
	/*
	 * サクセスストーリー情報
	*/
}


public class SlotData
{
	public int   type;				//スロットの種類
	/// <summary>
	/// Holds the CardData.card_id of the card placed in this slot.
	/// </summary>
	public long  card_id;			//キャラクターのカードＩＤ
	public int   is_slot_open;		//スロット空き可能
	public AbilityData ability;		//アビリティデータ
	/*
	 * アビリティデータ
	*/
}


public class AbilityData
{
	public int ability_id;		//アビリティld
	public int ability_level;	//Lv
}





/// <summary>
/// キャラクターアルバムデータ
/// </summary>
public class CharacterAlbumData
{
	public int base_id;						//ベースＩＤ
	public int ability_count;
	public int friendship_level;

	/// <summary>
	/// Same element type as CardData.chara_quest_list, so one view can show either.
	/// </summary>
	public CharacterQuestShowData[] chara_quest_list;
	/*
	 * キャラクターのクエスト一覧
	*/
}

public class CharacterQuestShowData
{
	public string quest_name;			// クエスト名
	public int quest_id;				// クエストID
	public int area_id;					// エリアID
	public int place_id;				// プレイスID
	public string place_name;			// プレイス名
	public int is_open;					// オープンフラグ
}
