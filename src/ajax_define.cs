/// <summary>
/// ローカルメッセージテーブル
/// </summary>
public class MessageBase
{
	/// <summary>
	/// This table is keyed by string, unlike the int keys elsewhere.
	/// </summary>
	public string id;				// ローカルメッセージのID
	public string message;				// メッセージ
}



/// <summary>
/// キャラクター情報
/// </summary>
public class CharacterBase						//キャラクター基礎テーブル
{
	public int base_id;							//ベースID

	public string full_name;
	public string name;							//名前
	public string profile;						//汎用テキスト情報

	public int sd_chara_id;						//デフォルトメッシュID
	public int combine_group_id;				//merge用ID

	public int deck_group_id;					//deckリスト表示用ID
	public int rarity;							//レアリティ

	public int cost;							//COST

	public int gender;							//性別
	public int job_type;						//ジョブタイプ
	public int legion;							//レギオン

	public int max_level;						//最大レベル

	public int max_skill_lv;					//スキル最大レベル
	public int max_friendship_lv;				//絆最大レベル

	public int max_slot;						//最大スロット数

	public int max_hp;							//HP最大値
	public int max_atk;							//攻撃最大値
	public int max_def;							//防御最大値
	public int max_rec;							//回復最大値
	public int max_guts;						//根性最大値

	/// <summary>
	/// Each not_* flag blocks one use of the character: as a base, in battle, as material, or for
	/// sale.
	/// </summary>
	public int not_base;						//ベースにできない
	public int not_battle;						//バトルで使用できない
	public int not_material;					//合成素材にできない
	public int not_sell;						//売却できない

	/// <summary>
	/// An array, so one base character may have several evolutions.
	/// </summary>
	public int[] evolution_id;					//ベースキャラからの進化ID
	public int skill_id;						//スキルID

	public int ability_id_1;					//アビリティ #1
	public int ability_id_2;					//アビリティ #2
	public int friendship_ability_id;			//絆ボーナス

	public int quest_id_1;						//クエストを見る #1
	public int quest_id_2;						//クエストを見る #2

	/// <summary>
	/// A long, the same type as DramaData.drama_id.
	/// </summary>
	public long drama_id;						//近況ドラマのID

	public string character_voice;				//ボイス
	public string voice_id;						//ボイスID

	public int is_album;						//アルバム未所持
}



/// <summary>
/// アビリティ情報
/// </summary>
public class AbilityBase
{
	public int ability_id;
	public int type;
	public string name;
	public string text;
	public int trigger_type;
	public int trigger_condition;
	/// <summary>
	/// The effect, level_data and param arrays are documented as never null, so readers index them
	/// without null checks; server data must keep that.
	/// </summary>
	public AbilityEffectBase[] effect;		//effect==notNULL
}

/// <summary>
/// アビリティエフェクト情報
/// </summary>
public class AbilityEffectBase
{
	public int effect_type;
	public AbilityEffectLevelData[] level_data;	//level_data==notNULL
}

/// <summary>
/// アビリティ情報表示用
/// </summary>
public class AbilityEffectLevelData
{
	public int level;
	public int probability;
	public int[] param;							//param==notNULL
}



/// <summary>
/// バトルピース基礎情報
/// </summary>
public class BattlepieceBase
{
	public int base_id;
	public int icon_type;
	public string name;
	public int max_level;

	public int effect_timing;
	public int consume_timing;
	public int rate;
	public int rarity;
	public string text;
}



/// <summary>
/// スキル情報
/// </summary>
public class SkillBase
{
	public int skill_id;
	public string name;
	public string text;

	public int skill_cost;						//スキルCOST
	public int skill_power;						//スキルパワー
}



/// <summary>
/// アイテム情報
/// </summary>
public class ItemBase
{
	public int item_id;
	public string name;
	public string text;

	public int is_use;							//購入可能フラグ
}


/// <summary>
/// 進化情報
/// </summary>
public class EvolveBase
{
	public int evolve_id;						//進化ID
	public int after_id;					//進化後キャラクター
	/// <summary>
	/// Up to four entries, so layouts must not assume exactly four.
	/// </summary>
	public int[] material_id;				//材料キャラクター(最大４）
	public int need_gold;					//必要Ｇｏｌｄ
}


/// <summary>
/// ソーシャルアチーブメント
/// </summary>
public class SocialAchievementBase {
	public int uniq_id;						//サーバ発行ユニークID
	public string name;							//ソーシャルアチーブメント名
	/// <summary>
	/// One entry carries the ID for each platform, and the caller picks the one it needs.
	/// </summary>
	public string game_center_id;				//GameCenter用ID
	public string googleplay_games_id;			//GooglePlayGames用ID
}


public class TipsBase
{
	public int base_id;							// ベースID
	/// <summary>
	/// Selects the screen on which the tip is shown.
	/// </summary>
	public int type;							// データのタイプ(画面番号)
	public int episode_id;						// エピソードID
	public string text;							// tipsの表示文
}
