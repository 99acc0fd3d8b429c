/*
 * Declares the game's shared vocabulary: tuning constants, enums for characters, shops, tutorials
 * and popup states, and the interfaces and delegates that components across the ellania namespaces
 * implement or subscribe to. Nothing here holds state or runs logic; each namespace block only
 * declares types for other code to use. The Random alias pins the name to System.Random, since
 * both System and UnityEngine are imported and each defines a Random type.
 */
using ellania;
using System;
using System.Collections.Generic;
using Ionic.Zlib;
using UnityEngine;
using Random = System.Random;
namespace ellania
{
  public enum AdventureTriggerType
  {
    BeforeBattle,
    AfterBattle,
    Character,
  };
  /// <summary>
  /// Extends IDisposable, so every implementer must supply Dispose and a caller can wrap one in a
  /// using block; loading is offered by name alone, by name plus type, and in bulk.
  /// </summary>
  public interface AssetBundleInterface : System.IDisposable
  {
    UnityEngine.Object mainAsset { get; }
    bool Contains (string name);
    UnityEngine.Object Load (string name);
    UnityEngine.Object Load (string name, System.Type type);
    UnityEngine.Object[] LoadAll ();
    UnityEngine.Object[] LoadAll (System.Type type);
    UnityEngine.AssetBundleRequest LoadAsync (string name, System.Type type);
  }
  /// <summary>
  /// Every member is const, so each value is copied into each referencing assembly at compile time;
  /// changing one means rebuilding those assemblies as well.
  /// </summary>
  public static class Constants
  {
    public const int kMaxParty = 5;
    public const int kMaxPartyMember = 6;
    public const int kMaxBattlePartyColumn = 2;
    public const int kMaxBattlePartyRow = 3;
    /// <summary>
    /// Derived rather than written out: 2 columns times 3 rows gives 6, the same number as
    /// kMaxPartyMember.
    /// </summary>
    public const int kMaxBattlePartyMember = kMaxBattlePartyColumn * kMaxBattlePartyRow;
    public const int kMaxHp = 9999;
    public const int kMaxPartyGuts = 999;
    public const int kMaxBattlePiece = 5;
    public const int kMaxHitCount = 999;
    public const int kMaxLinkedLevel = 10;
    public const int kMaxActionTotalDamage = 9999999;
    public const int kMaxGashaPoint = 9999999;
    public const int kMaxRing = 999999;
    public const int kMaxProfileLineBreak = 12;
    public const float kLongtapTime = 0.5f;
    public const float kPopupFadeAlpha = 0.6981f;
    public const int kMaxTournamentTime = 999;
    public const int kDefaultBgmVolume = 6;
    public const int kDefaultSeVolume = 10;
    public const int kDefaultVoiceVolume = 10;
    public const string debug_server_url = "http://203.0.113.10:8080/socialsv/";
  }
  public enum CharacterClass
  {
    kFencer = 0,
    kDefender = 1,
    kGrappler = 2,
    kHealer = 3,
    kSniper = 4,
    kPsychicer = 5,
    kTransformer = 6
  }
  /// <summary>
  /// The explicit values do not follow declaration order: kRed is 0, kBlue 1, kGreen 2, kWhite 3,
  /// kBlack 4 and kOther 5. Casting a stored int yields these members, and Enum.GetValues returns
  /// them sorted by value, not in the order listed.
  /// </summary>
  public enum CharacterGroup
  {
    kGreen = 2,
    kRed = 0,
    kBlue = 1,
    kBlack = 4,
    kWhite = 3,
    kOther = 5,
  }
  public enum CharacterSex
  {
    kMale = 0,
    kFemale = 1
  }
  public enum CharacterStyle
  {
    kFighter = 0,
    kBlocker = 1,
    kMage = 2,
    kSpecial = 3
  }
  public enum FilterType
  {
    ALL,
    STR,
    AGI,
    INT,
  }
  public interface ICRIMovieListener
  {
    void Ready ();
    void PlayEnd ();
    void Error ();
  }
  public interface ICardFilter
  {
    bool filterCard (CardEntity in_data);
  }
  /// <summary>
  /// None is the last member, with value 9, so a field of this type left at its default holds Id,
  /// not None.
  /// </summary>
  public enum IconInfomation
  {
    Id,
    Class,
    Level,
    Hp,
    Attack,
    Defense,
    Recovery,
    Cost,
    Rarity,
    None,
  }

  public enum IconType
  {
    Character,
    Item,
  }
  /// <summary>
  /// Only two codes are named; any other int cast to ResponseCode is still a legal value and
  /// matches neither name.
  /// </summary>
  public enum ResponseCode
  {
    kSuccess = 0,
    kDataVersionUpdate = -100007,
  }
  public enum ScalePivot
  {
    Width,
    Height,
  }
  public delegate void SetCallback (ListCharacterIcon icon);
  public enum SortOrder
  {
    Ascending,
    Descending,
  }
  public enum SortType
  {
    LEVEL,
    ATTR,
  }
  public delegate bool arrowClickEventHandler ();
}
namespace ellania.Adventure
{
  public delegate void AdventureHandler ();
  /// <summary>
  /// Both parameters arrive as raw strings, so any parsing into numbers or ids is left to each
  /// implementer.
  /// </summary>
  public interface IAdventureCommand
  {
    void init (AdventureSystemMain in_owner, string in_param1, string in_param2);
    void update ();
    bool trigger ();
    void final ();
  }
  public delegate void adventureEndHandler ();
}
namespace ellania.Battle
{
  /// <summary>
  /// Each object exposes the LinkedListNode that holds it, so the owning LinkedList can remove it
  /// in constant time without searching the list.
  /// </summary>
  public interface ManualUpdateObjectInterface
  {
    LinkedListNode<ManualUpdateObjectInterface> manual_update_object_node { get; }
    void OnUpdate (float delta_time);
  }
}
namespace ellania.Battle.Lua
{
  public interface GetTransformInterface
  {
    Transform GetTransform ();
  }
}
namespace ellania.CharacterDictionary
{
  public delegate void clickEventHandler (CharacterDictionaryData in_data);
}
namespace ellania.Friend
{
  public delegate void PushFriendButton (string in_scene, ListType in_type);
  public enum PopState
  {
    NONE,
    INPUT,
    ERROR
  }
  public delegate void RegistEventHandler (FriendData in_data);
  /// <summary>
  /// kNone is pinned to 0, which is also the default value, and the later members follow as 1 and
  /// 2.
  /// </summary>
  public enum ListType
  {
    kNone = 0,
    kFollow,
    kFollower,
  }
}
namespace ellania.Gasha
{
  public interface ILoadObj
  {
    void loadObj ();
    void loadTexture ();
    bool isLoadError ();
  }
}
namespace ellania.HelperFriend
{
  public delegate void selectHelperFriendHandler (FriendData friend_data);
}
namespace ellania.Iap
{
  public enum IapType
  {
    PACKAGE_TO_SHOP,
    PACKAGE_ONLY,
    SHOP_ONLY,
  }
}
namespace ellania.InheritingData
{
  public enum ButtonType
  {
    OkButton,
    SingleButton,
    DoubleButton,
  }
  public enum PopupState
  {
    None,
    MismatchCount,
    NoMatchError,
    Complete,
    SettingDesable,
    BreakInput,
    Announce,
    OtherError,
  }
  public enum TouchInputState
  {
    NotInput,
    FirstInTheInput,
    SecondInTheInput,
  }
}
namespace ellania.InviteCode
{
  public enum PopupCondition
  {
    NONE,
    GETNOW,
    COMPLETED,
    ERROR,
  }
}
namespace ellania.Items
{
  public delegate void selectItem (ItemData in_data);
}
namespace ellania.Present
{
  public delegate void DifferentEventHandler (PresentData in_data);
}
namespace ellania.PvP
{
  /// <summary>
  /// Shares its name with ellania.Present.DifferentEventHandler but is a distinct type taking
  /// MedalShopLineupData; code that imports both namespaces must qualify it.
  /// </summary>
  public delegate void DifferentEventHandler (MedalShopLineupData in_data);
}
namespace ellania.Scenario
{
  public enum ItemType
  {
    eScenarioType,
    eScenarioSection,
    eScenarioChapter,
  }
  public delegate void backBottonClickEventHandler ();
}
namespace ellania.Sell
{
  public enum sellType
  {
    Character,
    Ability,
    BattlePiece,
  }
}
namespace ellania.Shop
{
  /// <summary>
  /// None is 0, so a field of this type left at its default reads as None.
  /// </summary>
  public enum ErrorMessageList
  {
    None,
    ExtentionLimit,
    MoneyLimit,
    NumberLimit,
    PeriodLimit,
    AgeError,
  }
  /// <summary>
  /// The global:: prefix makes ShopItemData resolve from the global namespace rather than from any
  /// ellania type with the same name.
  /// </summary>
  public delegate void ItemEvent (global::ShopItemData in_data);
  public delegate void MariaPeaceEvent (CpProductData in_data);
  public enum MessageList
  {
    None,
    MariaPeace,
    Extention,
    ConsumItem,
    AgeEnd,
  }
  public enum ShopList
  {
    None,
    MariaPeace,
    CharactorPossetion,
    AblityCard,
    BattlePiece,
    ConsumItem,
    Bunner,
  }
  public enum inputType
  {
    None,
    Year,
    Mouth,
  }
}
namespace ellania.Slot
{
  public enum slotCostType
  {
    None,
    FriendRing,
    AllTicket,
    SingleTicket,
  }
}
namespace ellania.Tournament
{
  public static class RegulationDef
  {
    /// <summary>
    /// Setting None to -1 starts Gender at 0, so the real regulation types run from 0 through 6.
    /// </summary>
    public enum RegulationType
    {
      None = -1,
      Gender,
      Job,
      Cost,
      Rarity,
      NeedCard,
      Legion,
      CardLv,
    }
  };
}
namespace ellania.Training
{
  /// <summary>
  /// BaseSelect is fixed at 0 and MaterialSelect follows as 1, while None at -1 stays outside that
  /// range.
  /// </summary>
  public enum TrainingType
  {
    None = -1,
    BaseSelect = 0,
    MaterialSelect,
  }
}
namespace ellania.TrainingAwakeningCommon
{
  public enum LockType
  {
    kNONE,
    kLOCK,
    kPARTY,
    kBASE_NG,
    kMATERIAL_NG,
    kSELL_NG,
    kNO_EVOLVE,
    kEVOLVE_SHORTAGE,
    kNO_SLOT,
  }
}
namespace ellania.Tutorial
{
  public interface ITutorialEvent {
    void init ();
    void update ();
    void final ();
    bool end_trigger ();
  }
  public enum InGameDramaID {
    Start,
    BattleA_2waveStart,
  };
  public enum TutorialScene {
    Home,
    Map,
    Pvp,
    BattlePieceEquip,
    BattlePieceTraining,
    Setting,
    Awakening,
    Training,
    Slot,
    Gasha,
    Friends,
    BossBattle,
  };
  /// <summary>
  /// The values are implicit and follow declaration order: PrologueMovie is 0, TutorialEnd 42, End
  /// 43 and BattlePiece 44. BattlePiece therefore sorts after End numerically, and inserting an
  /// entry shifts every value after it.
  /// </summary>
  public enum TutorialSequence { // チュートリアルを読みたい順番に値(0~)を指定してください。
    PrologueMovie,
    BattleA_1turn1lockskl,
    BattleA_1turn1adv,
    BattleA_1turn1atk,
    BattleA_2wave,
    BattleA_2turn1tgt,
    BattleA_2turn1cls,
    BattleA_2turn1cls2,
    BattleA_2turn1unlockskl,
    BattleA_2turn1zyarazyara,
    BattleA_3wave,
    BattleA_3turn1adv,
    BattleA_3turn1Apri,
    BattleA_3turn2unlockskl,
    BattleA_3turn2linked,
    BattleA_3turn3adv,
    BattleA_3turn3skl,
    BattleA_4turn1adv,
    BattleA_4turn1wait,
    BattleA_4turn2adv,
    NameInput,
    MapA,
    BattleB,
    BattleB_1wave,
    BattleB_1turn1wave,
    BattleB_ResultRankUp,
    BattleB_ResultFollow,
    MapB,
    BattleC,
    BattleC_1wave,
    BattleC_1wave_Apri,
    BattleC_2wave,
    BattleC_2turn1adv,
    BattleC_3wave,
    BattleC_3turn1adv,
    BattleC_ResultAdv,
    OpeningMovie,
    Launcher_Gasha,
    Gasha,
    Launcher_Setting,
    Menu_Setting,
    Setting,
    TutorialEnd,
    End,
    /// <summary>
    /// The alias line after this entry adds names but no values. For example, Start is 0 like
    /// PrologueMovie and QuestList_55 is 43 like End. When a value has two names, Enum.ToString may
    /// return either one.
    /// </summary>
    BattlePiece,
    // Other names the callers read for steps above (no new step: addSequence walks the values)
    Start = PrologueMovie, InputName = NameInput, Friend = Menu_Setting, TutorialWindowSelectMap = Launcher_Gasha, QuestList_55 = End,
  };
  /// <summary>
  /// The members take the implicit values 0 through 4 in the order listed, so BattleWaveStart is
  /// also the default value.
  /// </summary>
  public enum TutorialTiming { // チュートリアルを発動させるタイミング
    BattleWaveStart, // バトルのWaveの開始
    BattleTurnStart, // バトルのTurnの開始
    BattleResultRankUpStart, // リザルトのDisconの開始
    BattleResultFollowStart, // リザルトのFollow促進の開始
    SceneStart, // シーンの開始
  };
}
