/// <summary>
/// Holds the game's numeric codes as public int constants, grouped by comment into sets that act as
/// enumerations: languages, platforms, card and item kinds, quest, battle, party, gacha, event and
/// shop settings, time and count limits, and server response codes. The class has no methods and no
/// state, so callers compare stored or received ints against these names, and a value here is only
/// meaningful while it matches the number carried by the data or server reply it describes. Most
/// groups number from 0 upward, and where a trailing _MAX member follows such a run it equals the
/// entry count and can size an array or bound a loop. Because these are C# const fields, their
/// values are copied into calling code at compile time, so changing one means rebuilding everything
/// that uses it. Several groups reuse the same small numbers, so a bare int does not say which
/// group it belongs to.
/// </summary>
public class GameDef
{
	/// <summary>
	/// Two languages take 0 and 1, and LANGUAGE_MAX (2) is their count, so a per-language array has
	/// LANGUAGE_MAX slots; a new language would take 2 and raise LANGUAGE_MAX to 3 so that arrays
	/// and loops sized by it grow with it.
	/// </summary>
	public const int LANGUAGE_JA = 0;
    public const int LANGUAGE_EN = 1;
    public const int LANGUAGE_MAX = 2;

    /// <summary>
    /// PLATFORM_NONE is 0, which is also the default of an unassigned int field, so a platform
    /// value that was never set reads as none rather than as a real platform.
    /// </summary>
    public const int PLATFORM_NONE = 0;
    public const int PLATFORM_IOS = 1;
    public const int PLATFORM_ANDROID = 2;
    public const int PLATFORM_VITA = 3;

    /// <summary>
    /// The store codes 1 to 3 happen to equal the platform codes 1 to 3 in order, but the two
    /// groups are separate constants and nothing in this class links them, so a conversion from
    /// platform to store should name both constants rather than reuse the number.
    /// </summary>
    public const int STORE_NONE = 0;
    public const int STORE_APP_STORE = 1;			//APP STOREならば P_ITUNES
    public const int STORE_GOOGLE_PLAY = 2;			//GooglePlay ならば P_APPSTORE
    public const int STORE_PSSTORE = 3;			//PSStoreならば P_VITA

    /// <summary>
    /// Seven base data kinds, 0 to 6, with no MAX member; an array or loop over them has to use
    /// BASEDATA_TYPE_ABILITY + 1 (7) and must be updated when a kind is added after it.
    /// </summary>
    public const int BASEDATA_TYPE_MESSAGE = 0;
    public const int BASEDATA_TYPE_CARD = 1;
    public const int BASEDATA_TYPE_ITEM = 2;
    public const int BASEDATA_TYPE_BATTLEPIECE = 3;
    public const int BASEDATA_TYPE_TIPS = 4;
    public const int BASEDATA_TYPE_SOCIAL_ACHIEVEMENT = 5;
    public const int BASEDATA_TYPE_ABILITY = 6;

    /// <summary>
    /// RES_TYPE_NONE is -1 so that 0 stays free for RES_TYPE_USER_DATA; a check for no type must
    /// compare with -1, a zero-initialized field reads as USER_DATA rather than none, and NONE
    /// can't be used as an array index.
    /// </summary>
    public const int RES_TYPE_NONE = -1;
    public const int RES_TYPE_USER_DATA = 0;
    public const int RES_TYPE_CARD_LIST = 1;
    public const int RES_TYPE_ITEM_LIST = 2;
    public const int RES_TYPE_FRIEND_LIST = 3;
    public const int RES_TYPE_PLACE_LIST = 4;
    public const int RES_TYPE_MAIN_QUEST_LIST = 5;
    public const int RES_TYPE_CHARA_QUEST_LIST = 6;
    public const int RES_TYPE_OTHER_QUEST_LIST = 7;
    public const int RES_TYPE_HELP_LIST = 8;
    public const int RES_TYPE_FRIEND_OFFERED_LIST = 9;
    public const int RES_TYPE_RAID_BOSS_LIST = 10;
    public const int RES_TYPE_GET_CARD_ID = 11;
    public const int RES_TYPE_TMP_DATA = 12;
    public const int RES_TYPE_PRESENT_LIST = 13;
    public const int RES_TYPE_GAME_DATA = 14;
    public const int RES_TYPE_STONE_CNT = 15;
    public const int RES_TYPE_EVENT_PLACE_LIST = 16;
    public const int RES_TYPE_EVENT_USER_DATA = 17;
    public const int RES_TYPE_RAID_USER_DATA = 18;
    public const int RES_TYPE_USER_PARAM = 19;
    public const int RES_TYPE_USER_DECK = 20;

    /// <summary>
    /// Four processing modes 0 to 3 with no NONE member, so a value left at its default of 0
    /// selects RES_PROC_REPLACE.
    /// </summary>
    public const int RES_PROC_REPLACE = 0;
    public const int RES_PROC_OVERRIDE = 1;
    public const int RES_PROC_APPEND = 2;
    public const int RES_PROC_REMOVE = 3;

    /// <summary>
    /// Rarities rise from N at 1 to UR at 6 with NONE at 0, so ordering tests work on the raw
    /// number: among the rarity members, value &gt;= RARITY_SR (4) holds for SR, SSR and UR only.
    /// RARITY_MAX (7) counts NONE too, so an array indexed by rarity has seven slots with slot 0
    /// for no rarity.
    /// </summary>
    public const int RARITY_NONE = 0;
    public const int RARITY_N = 1;
    public const int RARITY_HN = 2;
    public const int RARITY_R = 3;
    public const int RARITY_SR = 4;
    public const int RARITY_SSR = 5;
    public const int RARITY_UR = 6;
    public const int RARITY_MAX = 7;

    ///JOBタイプ
    ///最大数が100になるようにEnum値の前と後でシフトをかける
    public const int JOB_TYPE_FENCER = 0;			//フェンサー
    public const int JOB_TYPE_DEFENDER = 1;			//ディフェンダー
    public const int JOB_TYPE_GRAPPLER = 2;			//グラップラー
    public const int JOB_TYPE_HEALER = 3;			//ヒーラー
    public const int JOB_TYPE_SNIPER = 4;			//スナイパー
    public const int JOB_TYPE_PSYCHICKER = 5;			//サイキッカー
    public const int JOB_TYPE_TRANSFORMER = 6;			//トランスフォーマー
    /// <summary>
    /// ALMIGHTY sits at 99, apart from the run 0 to 6, and JOB_TYPE_MAX (100) is one past it, so an
    /// array sized by JOB_TYPE_MAX has 100 slots of which only indexes 0 to 6 and 99 are named; a
    /// new job can take 7 without touching either constant.
    /// </summary>
    public const int JOB_TYPE_ALMIGHTY = 99;			//オールマイティ
    public const int JOB_TYPE_MAX = 100;

    ///スタイルタイプ
    public const int STYLE_NONE = 0;				//スタイル無し
    public const int STYLE_FIGHTER = 1;				//ファイター
    public const int STYLE_BLOCKER = 2;				//ブロッカー
    public const int STYLE_MAGE = 3;				//メイジ
    public const int STYLE_SPECIAL = 4;				//スペシャル
    /// <summary>
    /// STYLE_MAX (5) counts STYLE_NONE as well as the four styles 1 to 4, so a per-style array
    /// keeps slot 0 for no style.
    /// </summary>
    public const int STYLE_MAX = 5;

    ///成長タイプ
    public const int GROWTH_TYPE_FAST = 0;			//急速
    /// <summary>
    /// Growth types 0 to 2 have no NONE or MAX member, so a default 0 means GROWTH_TYPE_FAST.
    /// </summary>
    public const int GROWTH_TYPE_NORMAL = 1;		//順調
    public const int GROWTH_TYPE_SLOW = 2;			//平坦

    ///経験値タイプ
    public const int EXP_TYPE_100M = 0;				//100万
    /// <summary>
    /// The names carry an experience amount but the values are only indexes 0 to 5, so code needs a
    /// table keyed by this index to get the amount, and EXP_TYPE_MAX (6) sizes that table.
    /// </summary>
    public const int EXP_TYPE_150M = 1;				//150万
    public const int EXP_TYPE_200M = 2;				//200万
    public const int EXP_TYPE_300M = 3;				//300万
    public const int EXP_TYPE_400M = 4;				//400万
    public const int EXP_TYPE_500M = 5;				//500万
    public const int EXP_TYPE_MAX = 6;

    /// <summary>
    /// Laid out like EXP_TYPE: six indexes 0 to 5 in the same order of rising amount, ending in a
    /// MAX of 6, so both groups share loop bounds, yet each index still has to be mapped to its
    /// amount.
    /// </summary>
    public const int FRIENDSHIP_EXP_TYPE_10K = 0;				//1万
    public const int FRIENDSHIP_EXP_TYPE_15K = 1;				//1.5万
    public const int FRIENDSHIP_EXP_TYPE_20K = 2;				//2万
    public const int FRIENDSHIP_EXP_TYPE_30K = 3;				//3万
    public const int FRIENDSHIP_EXP_TYPE_40K = 4;				//4万
    public const int FRIENDSHIP_EXP_TYPE_50K = 5;				//5万
    public const int FRIENDSHIP_EXP_TYPE_MAX = 6;

    /// <summary>
    /// GENDER_NONE is 2, after both genders, so 0 is GENDER_MALE; a gender field that was never
    /// assigned reads as male, not as none, and must be set to 2 explicitly.
    /// </summary>
    public const int GENDER_MALE = 0;				//男性
    public const int GENDER_FEMALE = 1;				//女性
    public const int GENDER_NONE = 2;				//性別なし

    /// <summary>
    /// Three card kinds 0 to 2 with CARD_TYPE_MAX (3) as their count; BASEDATA_TYPE gives card,
    /// ability and battle piece different numbers (1, 6 and 3), so values from the two groups can't
    /// be mixed.
    /// </summary>
    public const int CARD_TYPE_CHARACTER = 0;		//キャラクターカード
    public const int CARD_TYPE_ABILITY = 1;		//アビリティカード
    public const int CARD_TYPE_BATTLEPIECE = 2;		//バトルピース
    public const int CARD_TYPE_MAX = 3;

    /// <summary>
    /// Four character kinds 0 to 3 counted by CHARACTER_TYPE_MAX (4); 0 is the basic kind, so an
    /// unset field reads as CHARACTER_TYPE_BASIC.
    /// </summary>
    public const int CHARACTER_TYPE_BASIC = 0;		//初期カード
    public const int CHARACTER_TYPE_GROWTH = 1;		//育成排出カード
    public const int CHARACTER_TYPE_EVOLVE = 2;		//進化先カード
    public const int CHARACTER_TYPE_MONEY = 3;			//マネーカード
    public const int CHARACTER_TYPE_MAX = 4;

    ///［アイテム］課金アイテム 単位
    public const int ITEM_UNIT_NONE = 0;                //なし
    /// <summary>
    /// Unit codes 0 to 4 with 0 meaning no unit; no MAX member bounds them, so a table keyed by
    /// unit needs five slots up to ITEM_UNIT_TAI.
    /// </summary>
    public const int ITEM_UNIT_GOLD = 1;                //カネ(1000)
    public const int ITEM_UNIT_KO = 2;                  //個(1個 1個 1個 )
    public const int ITEM_UNIT_MAI = 3;                 //枚(9枚 19枚 39枚 )
    public const int ITEM_UNIT_TAI = 4;                 //体(1体 1体 1体 )

    ///［アイテム］課金アイテム 効果
    public const int SHOPITEM_EFFECT_NONE = 0;              //なし
    /// <summary>
    /// Eight effect codes 0 to 7 with 0 for none; PRIZEPACK at 7 is the last, and no MAX member
    /// bounds the group.
    /// </summary>
    public const int SHOPITEM_EFFECT_ITEM = 1;              //アイテムイベント
    public const int SHOPITEM_EFFECT_CARD_CAPACITY_UP = 2;  //カード所持数拡張
    public const int SHOPITEM_EFFECT_RECOVER_STAMINA = 3;   //AP/SP回復
    public const int SHOPITEM_EFFECT_RECOVER_POWER = 4;     //EP回復/隙解除
    public const int SHOPITEM_EFFECT_CONTINUE = 5;          //コンティニュー
    public const int SHOPITEM_EFFECT_CHARACTER = 6;         //キャラ交換
    public const int SHOPITEM_EFFECT_PRIZEPACK = 7;         //お得パック (見栄え用)

    ///［CP購入］オマケ配布タイプ
    public const int CP_BUY_PRIZE_ADD_TYPE_NONE = 0;                //オマケなし
    /// <summary>
    /// Bonus grant rules 0 to 4; 0 means no bonus, so an unset field grants nothing.
    /// </summary>
    public const int CP_BUY_PRIZE_ADD_TYPE_ALWAYS = 1;              //必ずオマケがつく
    public const int CP_BUY_PRIZE_ADD_TYPE_DAILY = 2;               //１日１回のみオマケがつく
    public const int CP_BUY_PRIZE_ADD_TYPE_FIRST_IN_CAMPAIGN = 3;   //最初から1個目がおまけで付与される
    public const int CP_BUY_PRIZE_ADD_TYPE_FIRST_FROM_BEGIN = 4;    //初回のみおまけがつく

    ///［ガチャ］石ポイントのタイプ
    public const int GACHA_POINT_TYPE_NONE = 0;     //なし
    /// <summary>
    /// Point kinds 0 to 4, with 0 meaning none.
    /// </summary>
    public const int GACHA_POINT_TYPE_FREE = 1;     //無料石
    public const int GACHA_POINT_TYPE_ITEM = 2;     //課金アイテム
    public const int GACHA_POINT_TYPE_CP = 3;       //有償石
    public const int GACHA_POINT_TYPE_MATOME = 4;   //まとめ購入

    ///［ガチャ］表示／実施の状態
    public const int GACHA_DISP_GET_STATUS_DISP_NG_GET_NG = 0;              //表示されていない／実施できない
    /// <summary>
    /// Only 0 means hidden; 1 to 4 are all shown. The states that allow a draw are 1 and 4, so a
    /// can-run test that compares only with GACHA_DISP_GET_STATUS_DISP_OK_GET_OK misses the ticket
    /// case, while 2 and 3 each name why a shown gacha can't run.
    /// </summary>
    public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_OK = 1;              //表示されている／実施できる
    public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_NG_LEVEL = 2;        //表示されている／実施できない：規定レベル未到達
    public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_NG_DUNGEON = 3;      //表示されている／実施できない：必要ダンジョンクリアはまだ
    public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_OK_TICKET_ONLY = 4;  //表示されている／実施できる：必要枚数ではないがチケットがあるため実施する可能性がある

    ///［ガチャ］ディスカウントタイプ
    public const int GACHA_DISCOUNT_TYPE_NONE = 0;          //ディスカウントなし
    /// <summary>
    /// Discount kinds 0 to 2, 0 meaning no discount.
    /// </summary>
    public const int GACHA_DISCOUNT_TYPE_FIRSTTIME = 1;     //ディスカウント（初回）
    public const int GACHA_DISCOUNT_TYPE_DAILY = 2;     //ディスカウント（1日1回）

    ///［ガチャ］タイプ
    public const int GACHA_TYPE_NORMAL = 0;     //通常ガチャ
    /// <summary>
    /// Gacha kinds 0 to 2; 0 is the normal kind and so also the default.
    /// </summary>
    public const int GACHA_TYPE_RING = 1;       //リングガチャ
	public const int GACHA_TYPE_ANIMATION = 2;  //演出ガチャ

    ///カード状態
    public const int CARD_STATUS_NORMAL = 0;		//通常
    /// <summary>
    /// Card states 0 to 3; 0 is the normal state, so a card with no state set reads as normal
    /// rather than locked, equipped or sold.
    /// </summary>
    public const int CARD_STATUS_LOCK = 1;		    //ロック中
    public const int CARD_STATUS_USED = 2;		    //装備中
    public const int CARD_STATUS_SOLD = 3;		    //売却中

    //特典内容
    public const int PRIZE_TYPE_NONE = 0;				//特典なし
    /// <summary>
    /// Prize kinds 1 to 9 follow PRIZE_TYPE_NONE (0), and PRIZE_TYPE_MAX (10) counts all ten
    /// including NONE, so an array indexed directly by prize type needs ten slots.
    /// </summary>
    public const int PRIZE_TYPE_CHARACTER = 1;			//初期キャラ
    public const int PRIZE_TYPE_CHARACTER_GROWTH = 2;	//育成キャラ
    public const int PRIZE_TYPE_ITEM = 3;				//アイテム
    public const int PRIZE_TYPE_CP = 4;				    //CP
    public const int PRIZE_TYPE_EVENT_POINT = 5;		//ランキングポイント
    public const int PRIZE_TYPE_GOLD = 6;				//カネ
    public const int PRIZE_TYPE_ABILITY = 7;			//アビリティカード
    public const int PRIZE_TYPE_BATTLEPIECE = 8;		//バトルピース
    public const int PRIZE_TYPE_OPEN = 9;				//解放要素
    public const int PRIZE_TYPE_MAX = 10;

    //特典数値
    public const int PRIZE_VALUE_TYPE_NONE = 0;                 //特殊処理なし
    /// <summary>
    /// Value modifiers 0 to 2, where 0 applies no special handling.
    /// </summary>
    public const int PRIZE_VALUE_TYPE_INIT_LEVEL = 1;           //初期だけ特定のレベル
    public const int PRIZE_VALUE_TYPE_INIT_ABILITY_SLOT = 2;    //初期だけ特定のレアリティに準拠したスロット数

    ///クエストタイプ
    public const int QUEST_TYPE_CHARA = 0;			//クエスト種類（キャラ魂）
    public const int QUEST_TYPE_CALTAVAN = 1;		//クエスト種類（未使用）
    public const int QUEST_TYPE_MAIN = 2;			//クエスト種類（メイン）
    public const int QUEST_TYPE_OTHER = 3;			//クエスト種類（その他）
    public const int QUEST_TYPE_FREE = 4;			//クエスト種類（自由）
    public const int QUEST_TYPE_SUB = 5;			//クエスト種類（サブ：大陸踏破）
    public const int QUEST_TYPE_EVENT = 6;			//クエスト種類（イベント）
    public const int QUEST_TYPE_SIDE = 7;			//クエスト種類（2章終了後のサブクエ）
    public const int QUEST_TYPE_BOSS = 8;			//クエスト種類（強敵）
    /// <summary>
    /// Count including the unused CALTAVAN entry, which still takes index 1.
    /// </summary>
    public const int QUEST_TYPE_MAX = 9;

    /// <summary>
    /// Quest patterns 0 to 3; normal is 0, so an unset pattern reads as normal.
    /// </summary>
    public const int QUEST_PATTERN_NORMAL = 0;		//クエストパターン（通常）
    public const int QUEST_PATTERN_WIN = 1;			//クエストパターン（戦闘勝利）
    public const int QUEST_PATTERN_LOSE = 2;		//クエストパターン（戦闘敗北）
    public const int QUEST_PATTERN_PVP = 3;			//クエストパターン（pvp）

    ///クエストの曜日
    public const int QUEST_WEEK_NONE = 0;			//クエスト開催曜日選択無し
    /// <summary>
    /// Monday is 1 and Sunday 7, with 0 meaning no weekday chosen, so a 0-based Monday-first index
    /// is value - 1: QUEST_WEEK_WEDNESDAY (3) becomes 2. A weekday array indexed directly by the
    /// value needs eight slots.
    /// </summary>
    public const int QUEST_WEEK_MONDAY = 1;			//クエスト開催曜日（月）
    public const int QUEST_WEEK_TUESDAY = 2;		//クエスト開催曜日（火）
    public const int QUEST_WEEK_WEDNESDAY = 3;		//クエスト開催曜日（水）
    public const int QUEST_WEEK_THURSDAY = 4;		//クエスト開催曜日（木）
    public const int QUEST_WEEK_FRIDAY = 5;		   //クエスト開催曜日（金）
    public const int QUEST_WEEK_SATURDAY = 6;		//クエスト開催曜日（土）
    public const int QUEST_WEEK_SUNDAY = 7;		//クエスト開催曜日（日）

    ///クエストの種類
    public const int QUEST_KIND_PLACE = 0;          //場所が表示されるクエスト
    public const int QUEST_KIND_ROUTE = 1;			//道が表示されるクエスト

    /// <summary>
    /// These parameter indexes reuse 0 and 1 from QUEST_KIND, so a bare int does not show whether
    /// it is a kind or a parameter index; the field it is stored in has to keep them apart.
    /// </summary>
    public const int QUEST_KIND_PRM_DRAMA = 0;	    //ドラマ再生用クエストID
    public const int QUEST_KIND_PRM_FREE = 1;	    //自由探索用クエストID
    public const int QUEST_KIND_PRM_BATTLE = 2;		//バトル用クエストID

    ///クエストの制限タイプ
    public const int QUEST_LIMIT_TYPE_NONE = 0;     //制限なし
    /// <summary>
    /// Limit kinds 0 to 8 with 0 meaning unrestricted, so a quest whose limit field is left at its
    /// default has no limit.
    /// </summary>
    public const int QUEST_LIMIT_TYPE_LEGION = 1;   //レギオン
    public const int QUEST_LIMIT_TYPE_GENDER = 2;   //性別
    public const int QUEST_LIMIT_TYPE_JOB = 3;      //職業
    public const int QUEST_LIMIT_TYPE_COST = 4;     //コスト
    public const int QUEST_LIMIT_TYPE_RARITY = 5;   //レアリティ
    public const int QUEST_LIMIT_TYPE_RANK = 6;     //ランク
    public const int QUEST_LIMIT_TYPE_ENABLE_CHARA = 7;           //出撃可能キャラクター限定
    public const int QUEST_LIMIT_TYPE_DISABLE_CHARA = 8;           //出撃不可キャラクター限定

    ///シナリオ再生箇所
    public const int SCENARIO_TYPE_EVENT = 0;			//イベント中
    /// <summary>
    /// Scenario places 0 to 2; the event place is 0 and so also the default.
    /// </summary>
    public const int SCENARIO_TYPE_MAIN = 1;			//メインクエスト
    public const int SCENARIO_TYPE_CALTAVAN = 2;			//キャラクエスト


    ///戦闘結果
    public const int BATTLE_RESULT_LOSE = 0;			//戦闘に敗北
    public const int BATTLE_RESULT_WIN = 1;				//戦闘に勝利
    public const int BATTLE_RESULT_TIMEUP = 2;			//時間切れ
    /// <summary>
    /// BATTLE_RESULT_MAX (3) counts LOSE 0, WIN 1 and TIMEUP 2; with LOSE at 0, a result field
    /// never written reads as a loss.
    /// </summary>
    public const int BATTLE_RESULT_MAX = 3;

    public const int QUEST_TREASURE_COMPLETE_NUM = 4;   //敵全滅によるクエストクリア判定数、QT敵全滅判定フラグのビットワイズANDの結果ここにマッチしたらクリア

    public const int QUEST_TIME_BONUS_BORDER = 10;		//クリアタイムボーナス倍率切替境目

    public const int QUEST_HELP_BONUS = 10;				//表示上一律ボーナス
    public const int QUEST_HELP_BONUS_FRIEND = 25;		//フレンドヘルパー用補正値

    /// <summary>
    /// Box kinds 0 to 4; 0 means no box and the raid boss box is 4.
    /// </summary>
    public const int BOX_TYPE_NONE = 0;                 //なし
    public const int BOX_TYPE_NORMAL = 1;				//ノーマル
    public const int BOX_TYPE_SILVER = 2;				//シルバー
    public const int BOX_TYPE_GOLD = 3;					//ゴールド
    public const int BOX_TYPE_RAIDBOSS = 4;				//レイドボス戦利品箱

    /// <summary>
    /// Name length cap of 10; USER_PROFILE_MESSAGE_LENGTH_MAX gives 24 for the profile message.
    /// </summary>
    public const int USER_NAME_LENGTH_MAX	= 10;			//プレイヤー名の文字数

    /// <summary>
    /// 8*60 evaluates to 480 at compile time and POWER_RECOVERY_TIME to 1800, 3.75 times as long;
    /// whatever unit a caller reads one in has to be used for the other.
    /// </summary>
    public const int STAMINA_RECOVERY_TIME	= 8*60;		//スタミナ回復時間(分)
    public const int POWER_RECOVERY_TIME	= 30*60;	//パワー回復時間(分)

    /// <summary>
    /// Card, ability and battle piece caps are each 500 but are separate constants, so raising one
    /// leaves the others unchanged.
    /// </summary>
    public const int CARD_MAX_LIMIT					= 500;	//カード所持上限
    public const int ABILITY_MAX_LIMIT				= 500;	//アビリティ所持上限
    public const int BATTLEPIECE_MAX_LIMIT	= 500;	//バトルピース所持上限

    public const int PRESENT_RECV_LIMIT				= 10;	//プレゼント受け取り上限個数

    public const int USER_PROFILE_MESSAGE_LENGTH_MAX = 24;		//プロフィールメッセージ文字数上限

    /// <summary>
    /// 7*24*60*60 is 604800, the number of seconds in a week; ITEM_EXP_UP_FATE's 20*60 is 1200,
    /// twenty minutes counted the same way.
    /// </summary>
    public const int ITEM_EXP_UP_TIME		= 7*24*60*60;		//1週間
    public const int ITEM_EXP_UP_FATE		= 20 * 60;			//20分
    /// <summary>
    /// Read as a per-mille factor, attack * 1100 / 1000 turns 500 into 550. Multiply before
    /// dividing, since 1100 / 1000 alone is 1 in int arithmetic and would drop the extra 10
    /// percent.
    /// </summary>
    public const int ITEM_RAID_ATTACK_UP	= 1100;				//アタック攻撃力アップ。千分率で加算。1100なら10%アップ

    /// <summary>
    /// 60*60 is 3600, and the next two limits are 86400 (24*60*60) and 43200 (12*60*60), so the
    /// friend helper window is twice the non-friend one.
    /// </summary>
    public const int FRIEND_RECYCLE_TIME			= 60*60;							//フレンドからヘルパー取得する場合の取得制限時間
    public const int FRIEND_HELPER_LAST_TIME		= 24*60*60;							//フレンドポイントを持つ友達がいられる時間
    public const int HELPER_RECYCLE					= 12*60*60;							//フレンド無し友達がいられる時間
    /// <summary>
    /// At most 20 friend helpers and 5 non-friend helpers, 25 together.
    /// </summary>
    public const int FRIEND_HELPER_MAX				= 20;								//フレンド友達の最大人数
    public const int NOT_FRIEND_HELPER_MAX			= 5;								//フレンド無し友達の最大人数
    public const int RAID_CALL_HELPER_MAX			= 5;								//レイドへ召集できる友達の最大人数
    /// <summary>
    /// 15*60 is 900 and FRIEND_LIST_VALID_TIME's 10*60 is 600, so helper data stays valid 300
    /// longer than the recruit list.
    /// </summary>
    public const int FRIEND_HELPSER_VALID_TIME		= 15 * 60;							//ヘルパー更新の有効性を確認する時間=====考え方 クエストを繰り返し実行するときにフレンドを再取得したくない (サーバー通信とか)
    public const int FRIEND_LIST_VALID_TIME			= 10 * 60;							//フレンド募集一覧更新の有効性を確認する時間=====考え方 クエストを繰り返し実行するときにフレンド募集一覧を再取得したくない  (サーバー通信とか)
    public const int FRIEND_FOLLOWER_VALID_TIME		= 10 * 60;							//フレンドフォロワー登録完了報告の有効性時間
    public const int FRIEND_FOLLOWER_CNT_VALID_TIME	= 10 * 60;							//フレンドフォロワー数報告の有効性時間
    /// <summary>
    /// Follower count cap of 1000.
    /// </summary>
    public const int FRIEND_FOLLOWER_MAX			= 1000;								//フレンドフォロワー上限値

    public const int HELP_TYPE_BATTLE_ENTRY =	0;			//バトル参加待ち状態
    /// <summary>
    /// Two help states, 0 and 1; battle entry is 0 and so also the default.
    /// </summary>
    public const int HELP_TYPE_RAID_CALL	=	1;			//レイド召集告知状態 (友達を自動で募集する様にしたので参加者募集という名前に変更)

    // パーティ番号定数
    public const int PARTY_NO_1 = 0;		// パーティ番号1
    /// <summary>
    /// Party numbers are 0-based while their names count from 1, so PARTY_NO_3 is index 2, and
    /// PARTY_NO_MAX (5) is the count of parties.
    /// </summary>
    public const int PARTY_NO_2 = 1;		// パーティ番号2
    public const int PARTY_NO_3 = 2;		// パーティ番号3
    public const int PARTY_NO_4 = 3;		// パーティ番号4
    public const int PARTY_NO_5 = 4;		// パーティ番号5
    public const int PARTY_NO_MAX = 5;		// 最大パーティ数
    public const int PARTY_LEADER_DEF = 0; 	// デフォルトのリーダーポジション。先頭(0)
    /// <summary>
    /// 5 equals the party member count, one past the last member index 4, so a helper stored at
    /// this position never collides with a member slot.
    /// </summary>
    public const int DEFAULT_HELPER_POS = 5;// ヘルパー所属番号を0 ~ 4としてUIn_SetHelperSprite Number Load時に-5しているのでパーティ数5以上ならば定数としなくても良い

    // パーティ定数
    public const int PARTY_MAX = 5;			// 5vs5形式対象

    // プレイヤーパーティメインポジション名（パーティキャラが１列に並んでいるインデックス)
    public const int PARTY_MAIN_1st = 0;	// 守り
    public const int PARTY_MAIN_2nd = 1;	// 攻（前）
    public const int PARTY_MAIN_3rd = 2;	// 中
    public const int PARTY_MAIN_4th = 3;	// 攻（前）
    public const int PARTY_MAIN_5th = 4;	// 攻（後）
    public const int PARTY_MAIN_6th = 5;	// 補助
    /// <summary>
    /// Six line indexes 0 to 5, one more than the five-member party size, because index 5 holds the
    /// support position; PARTY_MAIN_MAX (6) is their count.
    /// </summary>
    public const int PARTY_MAIN_MAX = 6;	// 最大数

    // プレイヤーパーティサブポジション名（パーティ画面で見えるポジション。守と補助の２分割)
    public const int PARTY_SUB_1 = 0;		// ...守では以下の４を含む
    public const int PARTY_SUB_2 = 1;		// 補助
    /// <summary>
    /// The sub positions split into two, 0 and 1, counted by PARTY_SUB_MAX (2).
    /// </summary>
    public const int PARTY_SUB_MAX= 2;	// 最大数

    // クエスト所属パーティ用状態名
    public const int PARTY_STATE_EMPTY = -1;// キャラがまだ作られていない場合この状態
    /// <summary>
    /// PARTY_STATE_EMPTY is -1, below GUEST at 0, so a state field left at its default reads as
    /// GUEST; a slot whose character is not yet made has to be set to -1 explicitly.
    /// </summary>
    public const int PARTY_STATE_GUEST = 0;	// 所属状態

    //ドラマタイプ
    public const int DRAMA_TYPE_QUEST = 0;	//クエストドラマ
    public const int DRAMA_TYPE_CHARA = 1;	//キャラドラマ
    public const int DRAMA_TYPE_BATTLE = 2;	//バトル中ドラマ

    //ドラマタイミング
    public const int DRAMA_TIMING_BEFORE_BATTLE = 0;	// バトル前
    /// <summary>
    /// DRAMA_TIMING_MAX (3) counts before, after and during battle, 0 to 2.
    /// </summary>
    public const int DRAMA_TIMING_AFTER_BATTLE = 1;	// バトル後
    public const int DRAMA_TIMING_ON_BATTLE = 2;	// バトル中
    public const int DRAMA_TIMING_MAX = 3;

    //Adv再生タイミングの定義
    public const int ADV_TIMING_BEFORE_BATTLE = 0;	// バトル前
    /// <summary>
    /// ADV_TIMING repeats DRAMA_TIMING value for value, 0 to 2 with a MAX of 3, so a value converts
    /// between the two unchanged; keep them equal if either changes.
    /// </summary>
    public const int ADV_TIMING_AFTER_BATTLE = 1;	// バトル後
    public const int ADV_TIMING_ON_BATTLE = 2;	// バトル中
    public const int ADV_TIMING_MAX = 3;

    ///アイテム消費種別
    public const int CONSUME_TYPE_STONE = 0;		//石
    /// <summary>
    /// CONSUME_TYPE_MAX (2) counts stone 0 and item 1.
    /// </summary>
    public const int CONSUME_TYPE_ITEM = 1;		//アイテム
    public const int CONSUME_TYPE_MAX = 2;

    //アセットタイプ
    public const int ASSET_TYPE_NONE					= 0;	//無し
    /// <summary>
    /// Asset kinds 1 to 8 follow NONE (0); the limit break kind at 8 is the last, with no MAX
    /// member.
    /// </summary>
    public const int ASSET_TYPE_CHARA					= 1;	//キャラクター
    public const int ASSET_TYPE_CHARA_REINFORCE			= 2;	//キャラクター（強化）
    public const int ASSET_TYPE_ITEM					= 3;	//アイテム
    public const int ASSET_TYPE_STONE					= 4;	//石
    public const int ASSET_TYPE_EVENT_POINT				= 5;	//イベントポイント
    public const int ASSET_TYPE_GOLD					= 6;	//
    public const int ASSET_TYPE_RING					= 7;	//リング
    public const int ASSET_TYPE_CHARA_LIMIT_BREAK       = 8;	//キャラクター（凸）

    /// <summary>
    /// Material caps: up to 10 for a combine, 5 for an evolve, and up to 100 cards in one sale.
    /// </summary>
    public const int CARD_COMBINE_MATERIAL_MAX_NUM	= 10;	// 合成時素材最大個数
    public const int CARD_EVOLVE_MATERIAL_MAX_NUM	= 5;	// 進化時素材最大個数
    public const int CARD_SELL_TARGET_MAX_NUM		= 100;	// 売却最大個数
    /// <summary>
    /// Combine results rise from fail 0 through success 1 to big success 2, so result &gt;=
    /// CARD_COMBINE_RESULT_SUCCESS holds for both success kinds.
    /// </summary>
    public const int CARD_COMBINE_RESULT_FAIL		= 0;	// 合成結果：失敗
    public const int CARD_COMBINE_RESULT_SUCCESS	= 1;	// 合成結果：成功
    public const int CARD_COMBINE_RESULT_BIG_SUCCESS= 2;	// 合成結果：大成功

    public const int COMBINE_EVOLVE_COST_BASE		= 5000;   // 進化合成で必要なコスト
    public const int COMBINE_REINFORCE_COST_BASE	= 100;    // 通常強化で必要なコスト
    public const int COMBINE_WEAPON_REINFORCE_COST_BASE = 1000;// 武器強化で必要なコスト

    ///バナータイプ
    public const int BANNER_TYPE_UNKNOWN         = 0;   //不明
    /// <summary>
    /// Banner kinds 0 to 15, 0 meaning unknown; BANNER_TYPE_MAX (16) counts all of them including
    /// UNKNOWN, so an array indexed by banner type has sixteen slots.
    /// </summary>
    public const int BANNER_TYPE_GACHA           = 1;   //ガチャ
    public const int BANNER_TYPE_PREMIUM_GACHA   = 2;   //プレミアムガチャ
    public const int BANNER_TYPE_COMP_MAP_EVEN   = 3;   //コンプマップバナー
    public const int BANNER_TYPE_RAID_BOSS       = 4;   //襲撃バナー
    public const int BANNER_TYPE_SPECIAL_QUEST   = 5;   //特別クエスト
    public const int BANNER_TYPE_CHAIN_QUEST     = 6;   //チェインクエスト
    public const int BANNER_TYPE_INFORMATION     = 7;   //お知らせ画面
    public const int BANNER_TYPE_INFO_APP        = 8;   //ブラウザでWEBページを見る
    public const int BANNER_TYPE_INFO_EXT        = 9;   //プレゼントボックスから常駐バナー表示情報を取得
    public const int BANNER_TYPE_SHOP            = 10;  //ショップ
    public const int BANNER_TYPE_COMPOSE         = 11;  //合成
    public const int BANNER_TYPE_PRESENT         = 12;  //プレゼントボックス
    public const int BANNER_TYPE_SIDE_STORY      = 13;  //サイドストーリー
    public const int BANNER_TYPE_LEGION_EVENT    = 14;  //レギオンイベント
    public const int BANNER_TYPE_INFO_EXT_SID    = 15;  //プレゼントボックスから常駐バナー表示情報を取得(シーン指定)
    public const int BANNER_TYPE_MAX             = 16;  //バナー最大数

    ///ログインスタンプ情報
    //日付(1～25だけど0成り済まし用の定数も宣言する)
    public const int STAMP_DAY_NONE = 0;
    /// <summary>
    /// Valid stamp days satisfy STAMP_DAY_MIN &lt;= day &lt;= STAMP_DAY_MAX, 25 days in all;
    /// STAMP_DAY_MAX is an inclusive bound rather than a count, so an array indexed directly by day
    /// needs 26 slots including STAMP_DAY_NONE.
    /// </summary>
    public const int STAMP_DAY_MIN = 1;
    public const int STAMP_DAY_MAX = 25;

    //スタンプアイコン
    public const int LOGIN_STAMP_ICON_NONE                  = 0;
    /// <summary>
    /// Icon codes 1 to 12 follow NONE (0) with no MAX member.
    /// </summary>
    public const int LOGIN_STAMP_ICON_GOLD                  = 1;
    public const int LOGIN_STAMP_ICON_COIN_NORMAL           = 2;
    public const int LOGIN_STAMP_ICON_CP                    = 3;
    public const int LOGIN_STAMP_ICON_GOLD_COIN_NORMAL      = 4;
    public const int LOGIN_STAMP_ICON_TREASURE_BOX          = 5;
    public const int LOGIN_STAMP_ICON_TREASURE_BOX_BLUE     = 6;
    public const int LOGIN_STAMP_ICON_GACHA_PREMIUM         = 7;
    public const int LOGIN_STAMP_ICON_POT_STAMINA           = 8;
    public const int LOGIN_STAMP_ICON_POT_POWER             = 9;
    public const int LOGIN_STAMP_ICON_POT_REVIVE            = 10;
    public const int LOGIN_STAMP_ICON_FORTUNE_RING          = 11;
    public const int LOGIN_STAMP_ICON_TREASURE_BOX_GOLD     = 12;

    //スタンプ台紙
    public const int LOGIN_STAMP_PLATE_SILVER = 0;
    /// <summary>
    /// Two plate kinds; silver is 0 and so also the default.
    /// </summary>
    public const int LOGIN_STAMP_PLATE_GOLD   = 1;

    /// <summary>
    /// 5*60 evaluates to 300.
    /// </summary>
    public const int LEGION_EVT_POINT_RELOAD_TIME = 5*60;   //レギオンイベントランキングの再取得時間5分

    public const int LOGIN_STAMP_TYPE_NORMAL        = 0;    //通常
    public const int LOGIN_STAMP_TYPE_STARTUP       = 1;    //起動
    public const int LOGIN_STAMP_TYPE_COMEBACK      = 2;    //カムバック
    public const int LOGIN_STAMP_TYPE_DAY           = 3;    //日付

    public const int NG_WORD_SCOPE_ALL              = 0;    //NG_WORDの使用範囲 共通
    public const int NG_WORD_SCOPE_NAME             = 1;    //              プレイヤー名入力チェック用

    public const int ABILITY_EFFECT_TYPE_NONE                   = 0;    //効果なし（不明）
    /// <summary>
    /// Effect kinds 0 to 18 with 0 meaning none or unknown; no MAX member bounds the group, so a
    /// new kind goes at 19.
    /// </summary>
    public const int ABILITY_EFFECT_TYPE_STATUS_UP_FIXED        = 1;    //固定値加算 status_up_fixedのエイリアス
    public const int ABILITY_EFFECT_TYPE_STATUS_UP_RATE         = 2;    //倍率加算 status_up_rateのエイリアス
    public const int ABILITY_EFFECT_TYPE_SEND_DAMAGE_BONUS      = 3;    //与ダメージ上昇/低下 ステータス倍率変化はしない
    public const int ABILITY_EFFECT_TYPE_RECEIVE_DAMAGE_BONUS   = 4;    //被ダメージ上昇/低下 ステータス倍率変化はしない
    public const int ABILITY_EFFECT_TYPE_BUFF                   = 5;    //BUFF効果　値の直接変更とターン終了時の時間経過で解除
    public const int ABILITY_EFFECT_TYPE_RECOVER_HP             = 6;    //回復効果 UI表示をスマートに入れるために値の直接変化ではなくターン経過で発動するタイプにした
    public const int ABILITY_EFFECT_TYPE_GUREN_UP               = 7;    //攻撃範囲変化 外部定義でやるPrincess　Consortの雷の戦の花
    public const int ABILITY_EFFECT_TYPE_EXP_UP                 = 8;    //経験値アップ
    public const int ABILITY_EFFECT_TYPE_FRIENDRY_EXP_UP        = 9;    //友情EXPアップ
    public const int ABILITY_EFFECT_TYPE_DROP_UP                = 10;   //ドロップ倍率アップ
    public const int ABILITY_EFFECT_TYPE_BATTLEPIECE            = 11;   //習得バトルピース演出
    public const int ABILITY_EFFECT_TYPE_RECOVER_AP             = 12;   //AP回復
    public const int ABILITY_EFFECT_TYPE_STATUS_UP_STACK        = 13;   //複数段階上昇
    public const int ABILITY_EFFECT_TYPE_ATTACK_RANGE_CHANGE    = 14;   //特定の場合だけ攻撃範囲を変化させる
    public const int ABILITY_EFFECT_TYPE_CRITICAL_RATE_CHANGE   = 15;   //クリティカル率変化
    public const int ABILITY_EFFECT_TYPE_BAD_STATUS_RESIST      = 16;   //BAD状態付与に対する耐性補正
    public const int ABILITY_EFFECT_TYPE_SKILL_COST_REDUCE      = 17;   //スキルコスト削減
    public const int ABILITY_EFFECT_TYPE_BLOCK_BOOST            = 18;   //必殺技発動中のブロック昂揚持続化

    public const int ABILITY_TRIGGER_TYPE_ALWAYS                            = 0;    //常時発動型 ※条件数値格納場所：｛効果格納場所から検索}
    /// <summary>
    /// Trigger kinds 0 to 16 with ALWAYS at 0, so an unset trigger reads as always active rather
    /// than as no trigger.
    /// </summary>
    public const int ABILITY_TRIGGER_TYPE_HP_GREATER_THAN_OR_EQUAL_TO       = 1;    //HP以上か   ※条件数値格納場所：font1_effect_value
    public const int ABILITY_TRIGGER_TYPE_HP_LESS_THEN_OR_EQUAL_TO          = 2;    //HP以下か   ※条件数値格納場所：font1_effect_value
    public const int ABILITY_TRIGGER_TYPE_FRIEND_KNOCKOUT_COUNT             = 3;    //友軍倒した数（fontToEffectValueで味方の死亡数をカウントする）
    public const int ABILITY_TRIGGER_TYPE_PARTY_POSITION                    = 4;    //パーティポジション
    public const int ABILITY_TRIGGER_TYPE_ON_START_OF_WAVE                  = 5;    //戦闘Waveの開始時
    public const int ABILITY_TRIGGER_TYPE_ON_START_OF_TURN                  = 6;    //TURNの開始時
    public const int ABILITY_TRIGGER_TYPE_ON_ATTACK                         = 7;    //攻撃中
    public const int ABILITY_TRIGGER_TYPE_ON_DAMAGE                         = 8;    //被ダメージ時
    public const int ABILITY_TRIGGER_TYPE_ON_COOPERATION_ATTACK             = 9;    //ヘルパー特殊攻撃演出時
    public const int ABILITY_TRIGGER_TYPE_ON_CALTAVAN                        = 10;   //必殺演出時 現在のブロックバトルとしての必殺
    public const int ABILITY_TRIGGER_TYPE_ON_KNOCKOUT                       = 11;   //倒した時
    public const int ABILITY_TRIGGER_TYPE_ON_CRITICAL                       = 12;   //クリティカル時
    public const int ABILITY_TRIGGER_TYPE_IN_BUFF                           = 13;   //バフ状態
    public const int ABILITY_TRIGGER_TYPE_JOB_COUNT_GREATER_THAN_OR_EQUAL_TO= 14;   //指定した職のキャラクターの人数による発動
    public const int ABILITY_TRIGGER_TYPE_JOB_EQUAL_TO                      = 15;   //指定した職のキャラクターが生存中に発動
    public const int ABILITY_TRIGGER_TYPE_ON_START_OF_ATTACK                = 16;   //攻撃開始時

    /// <summary>
    /// Ability types start at 1 and no member takes 0, so 0 is none of these types; the last is
    /// ALMIGHTY at 6.
    /// </summary>
    public const int ABILITY_TYPE_ATTACK    = 1;    //キャラクター属性アビリティ
    public const int ABILITY_TYPE_DEFENCE   = 2;    //キャラクター属性アビリティ
    public const int ABILITY_TYPE_SUPPORT   = 3;    //キャラクター属性アビリティ
    public const int ABILITY_TYPE_RECOVERY  = 4;    //キャラクター属性アビリティ
    public const int ABILITY_TYPE_SPECIAL   = 5;    //キャラクター属性アビリティ
    public const int ABILITY_TYPE_ALMIGHTY  = 6;    //キャラクター属性アビリティ

    /// <summary>
    /// -1 lies outside every slot index, so it can mark the case where all slots take part in the
    /// draw.
    /// </summary>
    public const int SLOT_LOT_TYPE_ALL          = -1;   //スロット抽選　全部がスロット（特別なケース）

    /// <summary>
    /// Equipped is 1 and not equipped 0, so a default field reads as not equipped.
    /// </summary>
    public const int ABILITY_EQUIPPED_NONE  = 0;    //装備していない
    public const int ABILITY_EQUIPPED       = 1;    //装備済み

    /// <summary>
    /// Condition 0 means no purchase limit; 1 limits per user and 2 limits the sum across all
    /// users.
    /// </summary>
    public const int SHOP_BUY_CONDITION_NONE            = 0;    //購入制限、購入制限がないてもはベースとして0を与えてやる
    public const int SHOP_BUY_CONDITION_USER_COUNT      = 1;    //ユーザー単独での購入制限
    public const int SHOP_BUY_CONDITION_ALL_USER_SUM    = 2;    //全ユーザーの購入合計数

    /// <summary>
    /// The box holds at most 200, and PRESENT_RECV_LIMIT caps one receive at 10, so emptying a full
    /// box takes 200 / 10 = 20 receives.
    /// </summary>
    public const int PRESENT_BOX_MAX_SIZE               = 200;   //プレゼントボックスの最大格納数
    /// <summary>
    /// Each slot draw needs 20 rings, so 65 rings cover 65 / 20 = 3 draws in integer division, with
    /// 5 left over.
    /// </summary>
    public const int NEED_RING_COUNT_FOR_SLOT_LOT       = 20;   //スロット抽選に必要なコスト
    public const int NEED_SLOT_TICKET_FOR_SLOT_LOT      = 1;    //スロット抽選に必要な同時停止チケット
    public const int NEED_SLOT_SINGLE_TICKET_FOR_SLOT_LOT  = 1;    //スロット抽選に必要な単独停止チケット

    //レギオンイベントの告知バナー演出状態
    public const int LEGION_EVENT_BANNER_TYPE_PUBLICITY   = 0;    //告知レギオンイベントの告知
    /// <summary>
    /// Banner states 0 to 2 in event order: publicity, running, ended.
    /// </summary>
    public const int LEGION_EVENT_BANNER_TYPE_EVENT       = 1;    //レギオンイベント開催中
    public const int LEGION_EVENT_BANNER_TYPE_END         = 2;    //レギオンイベント終了

    public const int RAID_RESCUE_MAX               = 10;    //レイド救援の最大数値？

    /// <summary>
    /// The EP additions 1 and 3 pair with RAID_TIME_SOUL_1 and RAID_TIME_SOUL_3 (10 and 30), which
    /// are the same steps scaled by ten.
    /// </summary>
    public const int RAID_USE_POWER_1              = 1;     //レイド消費EP加算値1
    public const int RAID_USE_POWER_3              = 3;     //レイド消費EP加算値3

    public const int RAID_TIME_SOUL_1              = 10;    //レイド特殊攻撃有効時間用タンク時間加算値1
    public const int RAID_TIME_SOUL_3              = 30;    //レイド特殊攻撃有効時間用タンク時間加算値3

    /// <summary>
    /// 2*60*60 evaluates to 7200.
    /// </summary>
    public const int RAID_ESCAPE_TIME              = 2*60*60; //戦利品箱撤退時間2時間

    /// <summary>
    /// Up to 20 helpers per special attack request, while RAID_ENTRY_SUPPORT_ATTACK_MAX limits
    /// special attacks to 3 per battle.
    /// </summary>
    public const int RAID_RECEIVE_HELP_MAX         = 20;     //レイド特殊攻撃に要求できるHELPERの最大数

    public const int RAID_ENTRY_SUPPORT_ATTACK_MAX = 3;     //一バトル毎の特殊攻撃数上限

    public const int RAID_SUPPORT_ATTACK_REWARD      = 39;  //特殊攻撃不発生

    public const int RAID_LIMIT_INIT_PARAM         = -1;    //レイド保持状態値(0だとバグの元)
    /// <summary>
    /// -1 lies below the party position indexes, which start at 0, so this marker can't match a
    /// real position.
    /// </summary>
    public const int RAID_SUPPORT_ATTACK_POSITION_IDX = -1; //ヘルパー特殊攻撃発動保持値（ヘルパーはポジションとして持っていない -1追加してみた）

    //レイドボス戦×ガチャの制限考え方参照
    public const int RAID_LIMIT_TYPE_NONE   = 0;//レイドボス戦×ガチャ 制限値なし レギオンによる制限だけ
    /// <summary>
    /// Raid limit kinds 0 to 2 share their numbers with QUEST_LIMIT_TYPE NONE, LEGION and GENDER,
    /// but the groups are separate and QUEST_LIMIT_TYPE goes on past 2.
    /// </summary>
    public const int RAID_LIMIT_TYPE_LEGION = 1;//レギオンごと エリアごと
    public const int RAID_LIMIT_TYPE_GENDER = 2;//性別


    ///キャンペーン設定の種別
    public const int CAMPAIGN_TYPE_NONE             = 0;    //無し
    /// <summary>
    /// Campaign kinds 0 to 2, 0 meaning none.
    /// </summary>
    public const int CAMPAIGN_TYPE_TUTORIAL_PRIZE   = 1;    //チュートリアル回収ボーナス加算キャンペーン設定
    public const int CAMPAIGN_TYPE_QUEST_AP_DOWN    = 2;    //クエスト開始時に消費するAP（スタミナ）の量を下げるキャンペーン設定

    ///図鑑の種別
    public const int BOOK_TYPE_MAIN		= 1;                        //本編
    /// <summary>
    /// Book kinds run 1 to 5, with no member at 0.
    /// </summary>
    public const int BOOK_TYPE_CHRONICLE        = 2;            //クロニクル
    public const int BOOK_TYPE_EVENT		= 3;                    //イベント
    public const int BOOK_TYPE_COLLABO		= 4;                    //コラボ
    public const int BOOK_TYPE_FREE		= 5;                    //マジンハンターだけど特に意味のないID

        ///ブーストボーナスのターゲットID
        public const int ADD_BONUS_TARGET_MATCHED       = 0;    //マッチ
        /// <summary>
        /// Bonus targets 0 to 2; matched is 0, so an unset target reads as matched.
        /// </summary>
        public const int ADD_BONUS_TARGET_NOT_MATCHED   = 1;    //ミスマッチ
        public const int ADD_BONUS_TARGET_PARTY_ALL     = 2;    //パーティ全体

    ///ブーストボーナスの条件ID
    public const int CONDITIONS_TYPE_RARITY    = 0;    //レアリティ
    /// <summary>
    /// Condition kinds 0 to 3, rarity first.
    /// </summary>
    public const int CONDITIONS_TYPE_WTYPE     = 1;    //属性
    public const int CONDITIONS_TYPE_CID       = 2;    //キャラID
    public const int CONDITIONS_TYPE_JOB       = 3;    //職業

    //とうふTV便
    public const int FEVER_TYPE_NONE                   = 0;    //フィーバータイプ無し
    /// <summary>
    /// Fever kinds 0 to 2, 0 meaning none.
    /// </summary>
    public const int FEVER_TYPE_NORMAL                 = 1;    //ブロックバトル
    public const int FEVER_TYPE_GREAT                  = 2;    //必殺演出

    /// <summary>
    /// 10 * 60 evaluates to 600.
    /// </summary>
    public const int TOUHA_FEVER_EXTEND_TIME_BY_POT_STAMINA_2        = 10 * 60;  //拡張予定で10分足されている

    //TOUHAイベント
    public const int TOUHA_EVENT_TIME_TOUHA_EVENT_END        = 0;    // TOUHAイベントクリア報酬を解除する時間
    /// <summary>
    /// Event time kinds 0 to 2.
    /// </summary>
    public const int TOUHA_EVENT_TIME_TOUHA_EVENT_EXECUTION  = 1;    // TOUHAイベント実行時間
    public const int TOUHA_EVENT_TIME_TOUHA_EVENT_RESULT     = 2;    // TOUHAイベント結果集計時間

    //レギオンイベント
    public const int LEGION_EVENT_TYPE_NORMAL                 = 0;    //レギオン王妃うおおおおイベント
    /// <summary>
    /// Legion event kinds 0 to 2.
    /// </summary>
    public const int LEGION_EVENT_TYPE_SCRAMBLE               = 1;    //レギオン王妃うおおおおスクランブルイベント
    public const int LEGION_EVENT_TYPE_PHASE                  = 2;    //レギオン王妃うおおお　フェーズ制ランク別クエストイベント

    //レギオンブースト
    public const int LEGION_BONUS_TYPE_SINGLE                 = 0;    //交換所の商品の動的ブースト
    /// <summary>
    /// Bonus kinds 0 to 5, single first.
    /// </summary>
    public const int LEGION_BONUS_TYPE_LEGION                 = 1;    //通常レギオン用の交換所の常時ブースト
    public const int LEGION_BONUS_TYPE_BORDER                 = 2;    //通常レギオン用の交換所の常時ブースト
    public const int LEGION_BONUS_TYPE_LEGION_RANK            = 3;    //レギオンランク
    public const int LEGION_BONUS_TYPE_LEGION_PHASE_RANK      = 4;    //スクランブル王妃のレギオンのフェーズ制ランク中常時開放
    public const int LEGION_BONUS_TYPE_LEGION_PHASE_TOTAL_RANK= 5;    //スクランブル王妃のレギオンのフェーズ制ランク中常時開放

    /// <summary>
    /// 60*30 evaluates to 1800; the boost count is 3 and the multiple 2.
    /// </summary>
    public const int LEGION_BOOST_TIME                        = 60*30;//加算データ用イベントブーストの送信用時間
    public const int LEGION_BOOST_COUNT                       = 3;    //上と同じく全交換所用イベントブーストのサーバー送信用文字列

    public const int LEGION_BOOST_MULTIPLE                     = 2;    //上と同じくイベントブーストの倍率を表現するサーバー送信用文字列

    //レギオンフェーズ
    public const int LEGION_PHASE_SINGLE                      = 0;    //単界数値固定
    /// <summary>
    /// The total marker 99 sits far above the single phase value 0, leaving the numbers between
    /// free for real phases.
    /// </summary>
    public const int LEGION_PHASE_TOTAL                       = 99;   //スクランブル王妃の合計ランク

    //フレンド親密度
    public const int FRIENDSHIP_LEVEL_MAX_NUM                 = 5;    //親密度レベルMAXのID
    /// <summary>
    /// Levels 2 to 4 are named and FRIENDSHIP_LEVEL_MAX_NUM gives 5 as the top; no constant names
    /// level 1.
    /// </summary>
    public const int FRIENDSHIP_LEVEL_TWO                     = 2;    //親密度レベル2
    public const int FRIENDSHIP_LEVEL_THREE                   = 3;    //親密度レベル3
    public const int FRIENDSHIP_LEVEL_FOUR                    = 4;    //親密度レベル4

    //フレンド親密度解放数
    public const int SLOT_OPEN_1                               = 1;    //親密度解放数1
    /// <summary>
    /// Unlock counts 1 to 3, with no member at 0.
    /// </summary>
    public const int SLOT_OPEN_2                               = 2;    //親密度解放数2
    public const int SLOT_OPEN_3                               = 3;    //親密度解放数3

    //フレンド親密度
    public const int FRIENDSHIP_POINT_CAL                      = 2;    //親密度ポイントを割る

    //バトルピース
    public const int BATTLEPIECE_EFFECT_TIMING_ACTIVE   = 0;    //装備した時に即座に効果を有効化する
    /// <summary>
    /// Effect timings 0 to 5; activation on equip is 0 and so also the default.
    /// </summary>
    public const int BATTLEPIECE_EFFECT_TIMING_GAME_OVER= 1;    //ゲームオーバーした時に即座に発動する
    public const int BATTLEPIECE_EFFECT_TIMING_PLAYER_CHARACTER_DEAD    = 2;    //味方のキャラが倒れた時に発動する
    public const int BATTLEPIECE_EFFECT_TIMING_ENEMY_CHARACTER_DEAD     = 3;    //敵のキャラが倒れた時に発動する
    public const int BATTLEPIECE_EFFECT_TIMING_FULL_TIME                = 4;    //タイムアップ時に発動する
    public const int BATTLEPIECE_EFFECT_TIMING_PLAYER_TURN_START        = 5;    //プレイヤーのターン開始時に発動する(戦闘開始時も含む)
    
    /// <summary>
    /// Consume timings 0 to 2 with none at 2 rather than 0, so a default field means consume on
    /// use.
    /// </summary>
    public const int BATTLEPIECE_CONSUME_TIMING_USE             = 0;	//バトルピースを使った時に即座に適用
    public const int BATTLEPIECE_CONSUME_TIMING_EFFECT          = 1;	//バトルピース効果発動時
    public const int BATTLEPIECE_CONSUME_TIMING_NONE            = 2;	//消費無し、回復無しなど

    // バトルピースの合成で追加された要素の倍率計算で使用する定数
    public const int BATTLEPIECE_COMBINE_RATE_NONE  = 0;	// 何もなしからの合成
    /// <summary>
    /// The values work as bits: RASE is 1, CONSUME 2 and ALL 3, which equals 1 | 2. A test (rate
    /// &amp; BATTLEPIECE_COMBINE_RATE_RASE) != 0 therefore holds for both RASE and ALL, and NONE
    /// (0) matches neither bit.
    /// </summary>
    public const int BATTLEPIECE_COMBINE_RATE_RASE  = 1;	// 最大値が上がる合成
    public const int BATTLEPIECE_COMBINE_RATE_CONSUME = 2;	// 消費値が変化する合成
    public const int BATTLEPIECE_COMBINE_RATE_ALL   = 3;	// 最大値と消費値を上がる合成

    // バトルピースの売却効果計算で使用する定数
    public const int BATTLEPIECE_SELL_RATE_NONE     = 0;	// 無し
    /// <summary>
    /// Same bit layout as the combine rates: GOLD 1, RING 2, ALL 3 = 1 | 2, so (rate &amp;
    /// BATTLEPIECE_SELL_RATE_RING) != 0 holds for RING and ALL.
    /// </summary>
    public const int BATTLEPIECE_SELL_RATE_GOLD     = 1;	// ゴールド取得アップ
    public const int BATTLEPIECE_SELL_RATE_RING     = 2;	// 星増加量アップ
    public const int BATTLEPIECE_SELL_RATE_ALL      = 3;	// 全てUP

    //  パートナーキャラが持つ親密度の最大値
    public const int FRIENDSHIP_LV1_MAX= 149;// 親密度レベル１の最大値。次のレベルになる値
    /// <summary>
    /// The thresholds ascend 149, 299, 449, 559, 600, so a lookup can scan them in order and stop
    /// at the first one not below the points: 300 passes 149 and 299 and stops at 449, the third
    /// threshold. 600 is the highest of them.
    /// </summary>
    public const int FRIENDSHIP_LV2_MAX= 299;// 親密度レベル２の最大値。次のレベルになる値
    public const int FRIENDSHIP_LV3_MAX= 449;// 親密度レベル３の最大値。次のレベルになる値
    public const int FRIENDSHIP_LV4_MAX= 559;// 親密度レベル４の最大値。次のレベルになる値
    public const int FRIENDSHIP_LV5_MAX= 600;// 親密度レベル５(最大)の値。

    //戦闘配置マス
    public const int BATTLE_POSITION_FRONT_TOP      = 0;    //前列上マス
    /// <summary>
    /// The six cells interleave front and back: even indexes are front and odd are back, and index
    /// / 2 gives the row from top 0 to bottom 2. BATTLE_POSITION_BACK_MIDDLE (3) is row 3 / 2 = 1,
    /// column 3 % 2 = 1; BATTLE_POSITION_MAX (6) is the cell count.
    /// </summary>
    public const int BATTLE_POSITION_BACK_TOP       = 1;    //後列上マス
    public const int BATTLE_POSITION_FRONT_MIDDLE   = 2;    //前列中央のマス
    public const int BATTLE_POSITION_BACK_MIDDLE    = 3;    //後列中央のマス
    public const int BATTLE_POSITION_FRONT_BOTTOM   = 4;    //前列下マス
    public const int BATTLE_POSITION_BACK_BOTTOM    = 5;    //後列下マス
    public const int BATTLE_POSITION_MAX            = 6;    //最大

    //PVP結果
    public const int PVP_RESULT_LOSE    = 0;    //pvp 結果:負け
    /// <summary>
    /// Loss is 0 and win 1, the same numbers as BATTLE_RESULT_LOSE and BATTLE_RESULT_WIN, with no
    /// time-up value.
    /// </summary>
    public const int PVP_RESULT_WIN     = 1;    //pvp 結果:勝ち

    //レギオン/ユーザーデータ取得時に都度セットされる値。キャラクターデータをレギオンを再計算する時に使う
    public const int LEGION_SCARLET                     = 0;
    /// <summary>
    /// Five legions 0 to 4 and ETC at 5 for no legion, so an array covering all six needs six
    /// slots, while a loop over real legions stops before LEGION_ETC.
    /// </summary>
    public const int LEGION_VIORET                      = 1;
    public const int LEGION_GREEN                       = 2;
    public const int LEGION_WHITE                       = 3;
    public const int LEGION_BLACK                       = 4;
    public const int LEGION_ETC                         = 5;   //レギオンに属さない設定、全てのキャラクターがどこのレギオンにも属していない状態

    //ミッションタイプ
    public const int MISSION_TYPE_LESS_TURN             = 0;    //ターン数以下
    /// <summary>
    /// Mission kinds 0 to 18 with no MAX member, so a new kind goes at 19.
    /// </summary>
    public const int MISSION_TYPE_ONLY_CLASS            = 1;    //職のみ
    public const int MISSION_TYPE_NOT_CLASS             = 2;    //職以外
    public const int MISSION_TYPE_ONLY_LEGION           = 3;    //レギオンのみ
    public const int MISSION_TYPE_ONLY_GENDER           = 4;    //ジェンダーのみ
    public const int MISSION_TYPE_LESS_COST             = 5;    //コスト以下
    public const int MISSION_TYPE_LESS_PARTY_NUM        = 6;    //パーティ数以下
    public const int MISSION_TYPE_LESS_LEVEL            = 7;    //レベル以下
    public const int MISSION_TYPE_NOT_DIE               = 8;    //一人も死ぬな
    public const int MISSION_TYPE_NOT_USE_BATTLEPIECE   = 9;    //バトルピース禁止
    public const int MISSION_TYPE_NOT_USE_ZAXESRUSH     = 10;   //特殊攻撃禁止
    public const int MISSION_TYPE_GREATER_DAMAGE        = 11;   //ダメージ以上
    public const int MISSION_TYPE_GREATER_ZAXESRUSH_CHAIN   = 12;   //特殊攻撃回数以上
    public const int MISSION_TYPE_GREATER_ATTACK_CHAIN      = 13;   //ターン中全回数以上
    public const int MISSION_TYPE_GREATER_COMBO_HIT         = 14;   //コンボ回数以上
    public const int MISSION_TYPE_FINISH_BLOW_BATTLEPIECE   = 15;   //バトルピースで
    public const int MISSION_TYPE_FINISH_BLOW_CLASS         = 16;   //職のキャラで
    public const int MISSION_TYPE_FINISH_BLOW_ATTACK_CHAIN  = 17;   //階で
    public const int MISSION_TYPE_FINISH_BLOW_ZAXESRUSH     = 18;   //特殊攻撃で

    // プレゼント
    public const int PRESENT_CLOSED_TIME = 7;	// プレゼント期限締切日数

    //! イベントタイプ（バナー表示時）
    public const int EVENT_TYPE_RAID              = 0;   //レイド
    /// <summary>
    /// Event kinds 0 to 5, raid at 0.
    /// </summary>
    public const int EVENT_TYPE_TOURNAMENT        = 1;   //闘技大会
    public const int EVENT_TYPE_COMBINE_COUP_RATEUP  = 2;   //合成クーポン確率アップ
    public const int EVENT_TYPE_CP_SHOP           = 3;   //CPショップ開催中
    public const int EVENT_TYPE_QUEST             = 4;   //イベントクエスト開催中
    public const int EVENT_TYPE_STAMINA_RECOVER_RATEUP = 5;   //オールAP/SP回復率UP

	// MedalEthicsServer でサーバと通信する時の戦闘種類
    public const int BATTLE_TYPE_QUEST   = 0;
    /// <summary>
    /// Three battle kinds 0 to 2; quest is 0 and so also the default.
    /// </summary>
    public const int BATTLE_TYPE_RAID    = 1;
    public const int BATTLE_TYPE_PVP     = 2;

    //メダル交換所の一覧の画面の表示切り替え
    public const int MEDAL_SHOP_LINEUP_TAB_TYPE_CHARACTER   = 0;    //キャラ
    /// <summary>
    /// Three tabs 0 to 2, character first.
    /// </summary>
    public const int MEDAL_SHOP_LINEUP_TAB_TYPE_ABILITY_CARD= 1;    //アビリティカード
    public const int MEDAL_SHOP_LINEUP_TAB_TYPE_OTHER       = 2;    //それ以外

    // チュートリアル完了フラグ用定数
    public const int TUTORIAL_END_FLAG_GACHA            = 0;    //ガチャ
    /// <summary>
    /// Twelve flags 0 to 11 with no MAX member, so a per-flag array needs TUTORIAL_END_FLAG_CHARA +
    /// 1 (12) slots.
    /// </summary>
    public const int TUTORIAL_END_FLAG_PARTY            = 1;    //パーティ編成
    public const int TUTORIAL_END_FLAG_COMBINE          = 2;    //研究所
    public const int TUTORIAL_END_FLAG_ABILITY          = 3;    //アビリティカード
    public const int TUTORIAL_END_FLAG_BATTLEPIECE      = 4;    //バトルピース
    public const int TUTORIAL_END_FLAG_FRIEND           = 5;    //フレンド
    public const int TUTORIAL_END_FLAG_SHOP             = 6;    //ショップ
    public const int TUTORIAL_END_FLAG_EVOLVE           = 7;    //進化
    public const int TUTORIAL_END_FLAG_SELL             = 8;    //売却
    public const int TUTORIAL_END_FLAG_RAID             = 9;    //レイドバトル
    public const int TUTORIAL_END_FLAG_PVP              = 10;   //pvpに挑戦したことがあるか
    public const int TUTORIAL_END_FLAG_CHARA            = 11;   //大陸踏破クエストをクリアしたか

	/// CP購入に関わるチェック状態
	public const int CPBUY_QUALIFY_STATE_NONE				= 0;	///< リソースを保持していない
	/// <summary>
	/// States 0 to 2, so state &gt;= CPBUY_QUALIFY_STATE_CONFIRMED holds for both confirmed and age
	/// qualified.
	/// </summary>
	public const int CPBUY_QUALIFY_STATE_CONFIRMED			= 1;	///< ユーザーによる確認済み
	public const int CPBUY_QUALIFY_STATE_AGE_QUALIFIED		= 2;	///< ユーザーの年齢が条件を満たしている

	/// CP購入の年齢チェックの上限
	public const int CPBUY_AGE_CHECK_LIMIT_AGE_LOW			= 15;		///< 15歳
	/// <summary>
	/// Age bounds 15 and 19 pair with point caps 5000 and 20000. NOLIMIT is -1, so a cap test must
	/// check for -1 before comparing, since any spent amount is greater than -1 and would otherwise
	/// count as over the cap.
	/// </summary>
	public const int CPBUY_AGE_CHECK_LIMIT_AGE_HIGH			= 19;		///< 19歳
	public const int CPBUY_AGE_CHECK_LIMIT_POINT_LOW		= 5000;		///< 5000CP
	public const int CPBUY_AGE_CHECK_LIMIT_POINT_HIGH		= 20000;	///< 20000CP
	public const int CPBUY_AGE_CHECK_LIMIT_POINT_NOLIMIT	= -1;		///< 無制限

	/// CP付与に関わる特典を付与する場所
	public const int CP_DESTINATION_NONE			= 0;	///< なし
	/// <summary>
	/// Destinations 0 to 2, 0 meaning none.
	/// </summary>
	public const int CP_DESTINATION_USER_RESOURCE	= 1;	///< ユーザーのCPに入れる
	public const int CP_DESTINATION_PRESENTBOX		= 2;	///< プレゼントボックスに格納する

	/// CP購入システムから発生する最終失敗伝播エラー.
	/// RES_CODE_LOCAL_HARMと同じようなものなのでGameDefでの管理とした.
	public const int CPBUY_FAILURE_NO_PRODUCT_ID				= 11;		///< プロダクトID未着
	/// <summary>
	/// Failure codes fall in bands, 11 to 13, then 101, then 201 to 203; none is 0, so 0 can stand
	/// for no failure.
	/// </summary>
	public const int CPBUY_FAILURE_TRANSACTIONID_MISMATCH		= 12;		///< トランザクションID不一致
	public const int CPBUY_FAILURE_REQUEST_NOT_REGISTERED		= 13;		///< 購入要求が未登録
	public const int CPBUY_FAILURE_STATUS_CODE					= 101;		///< CP購入スキヤン失敗
	public const int CPBUY_FAILURE_VERIFICATION					= 201;		///< CP購入ベリファイ失敗
	public const int CPBUY_FAILURE_NOT_PURCHASE					= 202;		///< 購入処理されたレシートではない
	public const int CPBUY_FAILURE_ORDER_ALREADY_PROCESSED		= 203;		///< 注文が既に処理された

	// AtomCampaignSyncServerで使うキャンペーン種類(AtomCampaignSyncServerがないのでここにおいておこう)
	public const int ATOM_CAMPAIGN_NORMAL_SERIAL		= 0;	///< 汎用キャンペーン(シリアルコード入力型)
	/// <summary>
	/// Campaign kinds 0 to 6.
	/// </summary>
	public const int ATOM_CAMPAIGN_NORMAL_SINGLE		= 1;	///< 汎用キャンペーン(入力なし型)
	public const int ATOM_CAMPAIGN_PRE_REGISTRATION		= 2;	///< 事前登録プレゼンター
	public const int ATOM_CAMPAIGN_PRE_REGISTRATION_EXT	= 3;	///< 事前登録プレゼンター追加分
	public const int ATOM_CAMPAIGN_INVITE				= 4;	///< 招待した人に貢いでプレゼント
	public const int ATOM_CAMPAIGN_INVITED				= 5;	///< 招待された人があんころー
	public const int ATOM_CAMPAIGN_PRE_REGISTRATION_GACHA = 6;	///< 事前登録特別賞レアガチャ

	// AtomCampaignSyncServerで使うサーバ環境種別(AtomCampaignSyncServerがないのでここにおいておこう)
	public const int ATOM_SERVER_ENV_TYPE_BOTH		= 0;	///< サービス/サンドボックス共通
	/// <summary>
	/// 0 covers both environments and 1 and 2 one each, so a sandbox filter must accept 0 as well
	/// as 1.
	/// </summary>
	public const int ATOM_SERVER_ENV_TYPE_SANDBOX	= 1;	///< サンドボックス専用
	public const int ATOM_SERVER_ENV_TYPE_SERVICE	= 2;	///< サービス専用

    //オープン要素種別
    public const int OPEN_ACTION_BATTLEPIECE          = 0;    //バトルピースショップ
    /// <summary>
    /// Unlockable kinds 0 to 2.
    /// </summary>
    public const int OPEN_ACTION_PVP                  = 1;    //闘技場
    public const int OPEN_ACTION_BOSS_BATTLE          = 2;    //挑戦ボス解放

    //TIPS
    public const int TIPS_TYPE_QUEST  = 0;    // クエスト
    /// <summary>
    /// Tip kinds 0 to 3, quest first.
    /// </summary>
    public const int TIPS_TYPE_PVP    = 1;    // PVP
    public const int TIPS_TYPE_RAID   = 2;    // レイド
    public const int TIPS_TYPE_TOURNAMENT = 3;    // 闘技大会

	// スクリプトが実行でき、youtubeにムービーがあがっており、
	// AndroidAbEditor.csharparが有効になっていないプレイヤーのタイプ
    public const int ANIME_ARCHIVE_PLAYER_TYPE_ANDROID = 27;
    public const int ANIME_ARCHIVE_PLAYER_TYPE_IOS = 28;

    //! PVPミッション達成状態
    public const int PVP_MISSION_CLEAR		= 0;	//!< 定義されたミッションをクリア
    /// <summary>
    /// Two mission states, 0 and 1.
    /// </summary>
    public const int PVP_MISSION_ALL_CLEAR	= 1;	//!< 全てクリア

    // レスポンスチェックの返り値
    public const int RES_CODE_STATE_NONE = 0;               //エラーなし
    /// <summary>
    /// Check results 0 to 2; 0 means no error, so an unset result reads as no error.
    /// </summary>
    public const int RES_CODE_STATE_DIALOG = 1;             //ダイアログ表示にタイプ変更
    public const int RES_CODE_STATE_EXIT = 2;               //アプリケーション終了

	// サーバから返却されるレスポンスコード
	public const int RES_CODE_SUCCESS			= 0;		//!< サーバ処理が成功
	/// <summary>
	/// Success is 0; general and server failures are negative (-1, -2, -4, -7), while the codes
	/// from 3 up to 107010 are positive, so a test of code &gt; 0 does not mean success and a sign
	/// test alone can't separate them. RES_CODE_STATE_* reuses 0 to 2 with other meanings.
	/// </summary>
	public const int RES_CODE_ERROR				= -1;		//!< 一般的なエラー（通信失敗、etc）
	public const int RES_CODE_FATAL_ERROR		= -2;		//!< サーバ側致命的エラー
    public const int RES_CODE_MAINTENANCE       = -4;       //!< メンテナンス中
	public const int RES_CODE_DATA_VERSION_UPDATE= -7;		//!< アプリ更新が必要
	public const int RES_CODE_UUID_CHECK_FAILURE = 205;		//!< UUID自己申告値不正
	public const int RES_CODE_UUID_ALREADY_REGISTERED = 207;//!< 他のゲームコントローラでuuidチェック済み.機種変重複インストール対策
	public const int RES_CODE_BATTLE_LIMIT_FOR_TRAFFIC_TO_TOWN = 3; //!<バトルが終わった後に表示される
	public const int RES_CODE_IAP_VERIFY_FAILURE				= 301;	//!< IAPベリファイ失敗
	public const int RES_CODE_ATOM_SERVER_CONNECTION_ERROR		= 107000;	//!< Atomサーバとの疎通失敗（→汎用失敗）
	public const int RES_CODE_ATOM_REWARD_INTERNAL_ERROR		= 107010;	//!< 「一般」ユーザによる付与が拒否された

    //チュートリアル　ニューゲーム
    public const int TUTORIAL_NEWGAME_PROLOGUE = 0; // プロローグの場所
    /// <summary>
    /// Steps 0 to 5 in tutorial order, so progress &gt;= TUTORIAL_NEWGAME_GACHA (3) holds from the
    /// gacha step on, and TUTORIAL_NEWGAME_END (5) is the highest.
    /// </summary>
    public const int TUTORIAL_NEWGAME_QUEST1   = 1; // 一つ目のクエスト
    public const int TUTORIAL_NEWGAME_QUEST2   = 2; // 二つ目のクエスト
    public const int TUTORIAL_NEWGAME_GACHA    = 3; // ガチャ
    public const int TUTORIAL_NEWGAME_PARTY    = 4; // パーティ
    public const int TUTORIAL_NEWGAME_END      = 5; // エンド

	//マップ画面エリア内のマーク表示
	public const int MAP_PLACE_POPUP_ICON_TYPE_BOSS			= 0;		//ピンク色のマーク（ボスとの戦闘）
	/// <summary>
	/// Three icon kinds 0 to 2, boss first.
	/// </summary>
	public const int MAP_PLACE_POPUP_ICON_TYPE_CHARACTER	= 1;		//緑色のマーク（仲間探し）
	public const int MAP_PLACE_POPUP_ICON_TYPE_TREASURE		= 2;		//黄緑色のマーク（お宝）

    //敵殲滅に関するドロップ種別
    public const int DROP_TYPE_NONE = 0;            //ドロップ無し
    /// <summary>
    /// Card drops 1 to 6 equal RARITY_N to RARITY_UR and item drops add 10, so value % 10 gives the
    /// rarity and value / 10 the category, 0 card and 1 item: DROP_TYPE_ITEM_SR (14) gives 4,
    /// RARITY_SR, and 1. UNKNOWN (99) gives 9 and NONE gives 0, neither a rarity, so test both
    /// first.
    /// </summary>
    public const int DROP_TYPE_CARD_N = 1;          //カード N
    public const int DROP_TYPE_CARD_HN = 2;         //カード HN
    public const int DROP_TYPE_CARD_R = 3;          //カード R
    public const int DROP_TYPE_CARD_SR = 4;         //カード SR
    public const int DROP_TYPE_CARD_SSR = 5;        //カード SSR
    public const int DROP_TYPE_CARD_UR = 6;         //カード UR
    public const int DROP_TYPE_ITEM_N = 11;         //アイテム N
    public const int DROP_TYPE_ITEM_HN = 12;        //アイテム HN
    public const int DROP_TYPE_ITEM_R = 13;         //アイテム R
    public const int DROP_TYPE_ITEM_SR = 14;        //アイテム SR
    public const int DROP_TYPE_ITEM_SSR = 15;       //アイテム SSR
    public const int DROP_TYPE_ITEM_UR = 16;        //アイテム UR
    public const int DROP_TYPE_UNKNOWN = 99;        //不明

    //通常AP使用、特殊AP使用等の場合分けの定数
    public const int STAMINA_TYPE_AP   = 0;    //AP使用
    /// <summary>
    /// AP is 0 and SP 1, so an unset type reads as AP.
    /// </summary>
    public const int STAMINA_TYPE_ITEM = 1;    //SP使用

    // ガチャ上部状態フラグの定数
    public const int GACHA_MESSAGE_TOP_NONE  = 0;   // なし
    /// <summary>
    /// Top flags 0 to 5, 0 meaning none.
    /// </summary>
    public const int GACHA_MESSAGE_TOP_LIMIT = 1;   // 期間限定ガチャ情報
    public const int GACHA_MESSAGE_TOP_SEAL  = 2;   // 割引ガチャ情報
    public const int GACHA_MESSAGE_TOP_BONUS = 3;   // 排出期待度アップ情報
    public const int GACHA_MESSAGE_TOP_EVENT = 4;   // 注目の繰り上げ情報
    public const int GACHA_MESSAGE_TOP_UP    = 5;   // ピックアップガチャ情報

    // ガチャ下部状態フラグの定数(値はサーバと合わせている)
    public const int GACHA_MESSAGE_BOTTOM_NONE    = 0;  // なし
    /// <summary>
    /// Bottom flags 0 to 3, 0 meaning none.
    /// </summary>
    public const int GACHA_MESSAGE_BOTTOM_SET_R4C1= 1;  // 4回ガチャ1回無料
    public const int GACHA_MESSAGE_BOTTOM_SET_R5C1= 2;  // 5回ガチャ1回無料
    public const int GACHA_MESSAGE_BOTTOM_SET_R4C2= 3;  // 4回ガチャ2回無料

    //スタミナ回復時間処理の定数
    public const int STAMINA_RECOVER_TYPE_STEP  = 0;    //一日朝4時進行で回復していく(AP / SP)
    /// <summary>
    /// Step recovery is 0 and full recovery 1.
    /// </summary>
    public const int STAMINA_RECOVER_TYPE_FULL  = 1;    //最大まで回復する(EP)

    // 闘技大会一戦の勝敗結果
    public const int TOURNAMENT_BATTLE_RESULT_LOSE 		= 0;	// 負け
    /// <summary>
    /// Here LOSE is 0, DRAW 1 and WIN 2, unlike BATTLE_RESULT where 1 is a win and 2 a time-up, so
    /// a result from one group can't be read with the other's names.
    /// </summary>
    public const int TOURNAMENT_BATTLE_RESULT_DRAW 		= 1;	// 引き分け
    public const int TOURNAMENT_BATTLE_RESULT_WIN 		= 2;	// 勝ち

    //アナウンス種別
    public const int TOURNAMENT_STATUS_NONE            = 0;
    /// <summary>
    /// Announcement states 0 to 5, from none through info, entry, pre-round and round to result.
    /// </summary>
    public const int TOURNAMENT_STATUS_INFO            = 1;
    public const int TOURNAMENT_STATUS_ENTRY           = 2;
    public const int TOURNAMENT_STATUS_PRE_ROUND       = 3;
    public const int TOURNAMENT_STATUS_ROUND           = 4;
    public const int TOURNAMENT_STATUS_RESULT          = 5;

    //ロール種別
    public const int TOURNAMENT_ROUND_STATUS_NONE      = 0;
    /// <summary>
    /// Round states 0 to 3.
    /// </summary>
    public const int TOURNAMENT_ROUND_STATUS_BATTLE    = 1;
    public const int TOURNAMENT_ROUND_STATUS_CALC      = 2;
    public const int TOURNAMENT_ROUND_STATUS_RESULT    = 3;

    //参加者サイド
    public const int TOURNAMENT_BATTLE_SIDE_LEFT       = 1;
    /// <summary>
    /// Sides start at 1, so 0 marks no side.
    /// </summary>
    public const int TOURNAMENT_BATTLE_SIDE_RIGHT      = 2;

    //リザルト状態通知
    public const int RESULT_EVENT_CHAPTER_CLEAR = 0;    // 章クリア
    /// <summary>
    /// Result events 0 to 2, chapter clear first.
    /// </summary>
    public const int RESULT_EVENT_NEXT_MAP      = 1;    // 次マップ
    public const int RESULT_EVENT_QUEST_ALL_END = 2;    // 全クエストクリア
}
