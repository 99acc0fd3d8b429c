/*
 * Runs one battle scene. Initialize turns the battle description held in GameData into rule,
 * party, wave and pursuit data. Load queues every asset bundle that data needs. Setup builds the
 * background, music, cut-ins, icons, effects and Lua battle-piece actions from the loaded bundles,
 * then starts the first wave. Update advances both parties, the pursuit character, the running
 * battle-piece threads and the manual updater in fixed steps. Initialize must run before Load, and
 * Load and InitializeLua must both run before Setup, because each step reads fields the earlier
 * one filled. Targeting, auto mode, speed boost, dialog and back-key state, and pooled transient
 * objects live here for the rest of the battle code to use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;
using PathologicalGames;
using UnityEngine;
using UniLua;
using UniLuaGlue;
using UniLuaHelper;
using ellania.Battle.Lua;

namespace ellania.Battle
{
	public class BattleScene : MonoBehaviour
	{
		private const int kMaxBattlePiece = 5;

		/// <summary>
		/// Cached scene singleton. It is filled lazily by the instance getter and cleared in
		/// OnDestroy only when it still points at this object.
		/// </summary>
		private static BattleScene instance_ = null;

		/// <summary>
		/// Time scale used while speed boost is on. SetSpeedBoost writes the same factor as a
		/// literal.
		/// </summary>
		private const float kGameSpeedBoostScale = 3f;

		/// <summary>
		/// Tuning values read throughout the battle: fixed step length, slow-motion scale, guts
		/// gains per orb kind and the recovery divisor.
		/// </summary>
		[SerializeField]
		private Settings settings_;

		[SerializeField]
		private int background_id_;

		[SerializeField]
		private AssetNameList background_music_names_;

		[SerializeField]
		private RuleData rule_data_;

		[SerializeField]
		private PartyData player_party_data_;

		[SerializeField]
		private WaveData enemy_wave_data_;

		/// <summary>
		/// Never serialized; always starts as a fresh object for each scene.
		/// </summary>
		private TutorialData tutorial_data_ = new TutorialData();

		/// <summary>
		/// Per-battle results gathered during play: coins, dropped card kinds and how the final
		/// enemy was finished.
		/// </summary>
		private PlayerData player_data_ = new PlayerData();

		[SerializeField]
		private PursuitData[] pursuit_data_ = new PursuitData[0];

		[SerializeField]
		private GameObject prefab_pool_object_;

		[SerializeField]
		private Transform damage_number_prefab_;

		[SerializeField]
		private Transform total_damage_number_prefab_;

		[SerializeField]
		private Transform jyara_jyara_object_prefab_;

		[SerializeField]
		private Transform drop_item_object_prefab_;

		/// <summary>
		/// Each of these is spawned once into the pool by InitializePrefabPool, so it can later be
		/// spawned by name.
		/// </summary>
		[SerializeField]
		private Transform[] prefabs_ = new Transform[0];

		[SerializeField]
		private tk2dSpriteCollectionData drop_item_sprite_collection_data_;

		/// <summary>
		/// Resolved to sprite ids in Initialize and then replaced with an empty array, so it is
		/// only meaningful before Initialize.
		/// </summary>
		[SerializeField]
		private string[] drop_item_sprite_names_ = new string[0];

		[SerializeField]
		private EffectPool effect_pool_;

		[SerializeField]
		private AudioClipList se_clip_list_;

		[SerializeField]
		private AudioClipList voice_clip_list_;

		[SerializeField]
		private PlayMakerFSM fsm_;

		[SerializeField]
		private GameObject background_object_;

		[SerializeField]
		private Transform characters_root_;

		[SerializeField]
		private Party player_party_;

		[SerializeField]
		private Party enemy_party_;

		[SerializeField]
		private Transform party_information_root_;

		[SerializeField]
		private PlayerPartyInformationWindow player_party_information_window_;

		[SerializeField]
		private GameObject strongest_playoff_party_information_;

		[SerializeField]
		private StrongestPlayoffPartyInformationWindow strongest_playoff_left_party_information_window_;

		[SerializeField]
		private StrongestPlayoffPartyInformationWindow strongest_playoff_right_party_information_window_;

		[SerializeField]
		private tk2dSpriteAnimator appli_;

		[SerializeField]
		private CharacterBufferList character_buffer_list_;

		[SerializeField]
		private PlayerInformationWindow player_information_window_;

		[SerializeField]
		private TargetMarker player_target_marker_;

		[SerializeField]
		private GutsRecoverObject guts_recover_object_;

		[SerializeField]
		private ComboInformation combo_information_;

		[SerializeField]
		private GameObject[] caltavan_effects_;

		[SerializeField]
		private SkillProduction skill_production_;

		[SerializeField]
		private ColorFade warning_object_;

		[SerializeField]
		private BattlePieceWindow battle_piece_window_;

		[SerializeField]
		private ContinueWindow continue_window_;

		[SerializeField]
		private Menu menu_;

		[SerializeField]
		private tk2dUIItem invisible_boost_button_;

		[SerializeField]
		private ConfirmationWindow retire_window_;

		[SerializeField]
		private EffectObject battle_start_object_;

		[SerializeField]
		private EffectObject battle_complate_object_;

		[SerializeField]
		private EffectObject lose_object_;

		[SerializeField]
		private FadeQuad critical_fade_;

		[SerializeField]
		private Move2DCamera default_camera_;

		[SerializeField]
		private FadeQuad scene_fade_;

		[SerializeField]
		private FadeQuad fade_;

		[SerializeField]
		private BattleResult battle_result_;

		[SerializeField]
		private MessageWindow message_window_;

		[SerializeField]
		private SkillWindow skill_window_;

		[SerializeField]
		private GameObject character_visual_object_prefab_;

		private PathologicalGames.SpawnPool prefab_pool_;

		private GameObject collider_mask_;

		/// <summary>
		/// Orb objects currently in flight, kept in spawn order. Each object supplies its own list
		/// node, so removal does not need a search.
		/// </summary>
		private LinkedList<JyaraJyaraObject> jyara_list_;

		private LinkedList<DropItemObject> drop_item_list_;

		/// <summary>
		/// Maps a drop kind (an index into drop_item_sprite_names_) to its sprite id. Kinds whose
		/// name was empty have no entry, and CreateDropItemSprite returns null for them.
		/// </summary>
		private Dictionary<int, int> drop_item_sprite_ids_;

		private AndroidBackKey android_back_key_;

		/// <summary>
		/// The confirmation window that is currently open, together with the button index that the
		/// back key should press on it. Both are reset to null and -1 when the window closes.
		/// </summary>
		private ConfirmationWindow last_open_window_;

		private int close_button_index_;

		/// <summary>
		/// When set, the Android back key runs only this action and skips the window and menu
		/// handling.
		/// </summary>
		private Action back_key_action_override_;

		private UniLuaHelper.LuaState lua_;

		private BattleRandom random_;

		private tk2dSprite background_sprite_;

		private AudioClip[] background_music_;

		private Character player_target_character_;

		private bool last_player_target_character_visible_;

		private bool auto_target_;

		/// <summary>
		/// Index of the current enemy wave. Setup sets it to -1 so that the first NextWave lands on
		/// wave 0.
		/// </summary>
		private int enemy_wave_index_;

		private int[] caltavan_order_;

		/// <summary>
		/// Pursuit entries before this index are treated as used. NextWave keeps the character
		/// bundles only for entries from here on.
		/// </summary>
		private int pursuit_index_;

		private Character pursuit_character_;

		private bool player_character_acted_;

		private bool battle_piece_used_;

		/// <summary>
		/// Battle-piece ids whose action.lua compiled. Both parties receive this list as their
		/// valid battle-piece indices.
		/// </summary>
		private int[] valid_battle_piece_script_ids_;

		/// <summary>
		/// Lua coroutines that yielded and are resumed once per fixed step until they finish.
		/// </summary>
		private LinkedList<UniLuaHelper.LuaThread> battle_piece_threads_;

		private int select_battle_piece_index_;

		/// <summary>
		/// Counts battle-piece energy spawned in the current boss wave. SetWave resets it and
		/// CheckBossWaveBattlePiece compares it with an HP-based limit.
		/// </summary>
		private int boss_wave_battle_piece_count_;

		/// <summary>
		/// Grows by one per boss check up to 10 and drops to 0 after each spawn. It acts as the
		/// odds, out of 10, of the next spawn attempt.
		/// </summary>
		private int boss_wave_battle_piece_interval_;

		private AssetBundleInterface background_asset_bundle_;

		private AssetBundleInterface[] background_music_asset_bundles_;

		private Dictionary<int, AssetBundleInterface> character_asset_bundles_;

		private Dictionary<int, AssetBundleInterface> character_cutin_asset_bundles_;

		private AssetBundleInterface icon_asset_bundle_;

		private Dictionary<int, AssetBundleInterface> battle_piece_asset_bundles_;

		private GameObject cutin_sprite_collection_data_root_;

		private Dictionary<int, tk2dSpriteCollectionData> cutin_sprite_collection_data_;

		private tk2dSpriteCollectionData icon_sprite_collection_data_;

		/// <summary>
		/// Real time that has accumulated but has not yet been used up by fixed steps in Update.
		/// </summary>
		private float update_timer_;

		private ManualUpdater manual_updater_;

		private bool auto_mode_;

		private bool game_speed_boost_;

		/// <summary>
		/// Remaining slow-motion time in unscaled seconds. While it is positive, Time.timeScale
		/// stays at the slow scale and boost changes are only stored.
		/// </summary>
		private float game_speed_slow_time_;

		private bool retired_;

		private bool win_;

		private bool time_up_;

		/// <summary>
		/// True when the player party acts first. Only CheckStrongestPlayoffFirstParty sets it, so
		/// it stays false in other battles.
		/// </summary>
		private bool first_party_left_;

		private bool first_party_attacked_;

		/// <summary>
		/// Set for early tutorial battles. It forces SetMenuEnabled to disable the menu whatever it
		/// is asked.
		/// </summary>
		private bool tutorial_menu_lock_;

		private bool force_turn_end_;

		private bool force_wave_end_;

		public PathologicalGames.SpawnPool prefab_pool
		{
			get
			{
				return this.prefab_pool_;
			}
		}

		public int active_jyara_count
		{
			get
			{
				// Number of orbs still flying. Each orb leaves the list in JyaraJyaraObjectOnEnd.
				return this.jyara_list_.Count;
			}
		}

		public EffectPool effect_pool
		{
			get
			{
				return this.effect_pool_;
			}
		}

		public Action back_key_action_override
		{
			set
			{
				this.back_key_action_override_ = value;
			}
		}

		public BattleRandom random
		{
			get
			{
				return this.random_;
			}
		}

		public tk2dSprite background_sprite
		{
			get
			{
				return this.background_sprite_;
			}
		}

		public bool auto_target
		{
			get
			{
				return this.auto_target_;
			}
			set
			{
				this.auto_target_ = value;
			}
		}

		public int[] caltavan_order
		{
			get
			{
				return this.caltavan_order_;
			}
			set
			{
				this.caltavan_order_ = value;
			}
		}

		public int pursuit_index
		{
			get
			{
				return this.pursuit_index_;
			}
			set
			{
				this.pursuit_index_ = value;
			}
		}

		public Character pursuit_character
		{
			get
			{
				return this.pursuit_character_;
			}
			set
			{
				this.pursuit_character_ = value;
			}
		}

		public bool player_character_acted
		{
			get
			{
				return this.player_character_acted_;
			}
			// Setting the flag also refreshes the battle-piece button, and once a character has
			// acted the menu is disabled and closed.
			set
			{
				this.player_character_acted_ = value;
				this.CheckBattlePieceButtonActive();
				if (this.player_character_acted_)
				{
					this.SetMenuEnabled(false);
				}
			}
		}

		public bool battle_piece_used
		{
			get
			{
				return this.battle_piece_used_;
			}
			// Any change re-checks the battle-piece button. Only a change that makes pieces
			// unusable switches the button off; CheckBattlePieceButtonActive never switches it
			// back on.
			set
			{
				this.battle_piece_used_ = value;
				this.CheckBattlePieceButtonActive();
			}
		}

		/// <summary>
		/// Battle pieces are usable only while no player character has acted and no piece has been
		/// used.
		/// </summary>
		public bool can_use_battle_piece
		{
			get
			{
				return !(this.player_character_acted_ || this.battle_piece_used_);
			}
		}

		public int select_battle_piece_index
		{
			get
			{
				return this.select_battle_piece_index_;
			}
			set
			{
				this.select_battle_piece_index_ = value;
			}
		}

		/// <summary>
		/// True while at least one battle-piece Lua coroutine has yielded and is still resumed from
		/// Update.
		/// </summary>
		public bool is_battle_piece_running
		{
			get
			{
				return this.battle_piece_threads_.Count > 0;
			}
		}

		public tk2dSpriteCollectionData icon_sprite_collection_data
		{
			get
			{
				return this.icon_sprite_collection_data_;
			}
		}

		public ManualUpdater manual_updater
		{
			get
			{
				return this.manual_updater_;
			}
		}

		public bool auto_mode
		{
			get
			{
				return this.auto_mode_;
			}
		}

		public bool game_speed_boost
		{
			get
			{
				return this.game_speed_boost_;
			}
		}

		public bool retired
		{
			get
			{
				return this.retired_;
			}
		}

		public bool win
		{
			get
			{
				return this.win_;
			}
			set
			{
				this.win_ = value;
			}
		}

		public bool time_up
		{
			get
			{
				return this.time_up_;
			}
			set
			{
				this.time_up_ = value;
			}
		}

		/// <summary>
		/// The acting party is the XOR of who went first and whether the first party has attacked.
		/// With first_party_left_ true, the player acts first and the enemy acts once
		/// first_party_attacked_ is true. With it false, the enemy acts first.
		/// </summary>
		public Party turn_party
		{
			get
			{
				return (!(this.first_party_left_ ^ this.first_party_attacked_)) ? this.enemy_party_ : this.player_party_;
			}
		}

		public bool first_party_attacked
		{
			get
			{
				return this.first_party_attacked_;
			}
			set
			{
				this.first_party_attacked_ = value;
			}
		}

		public bool force_turn_end
		{
			get
			{
				return this.force_turn_end_;
			}
			set
			{
				this.force_turn_end_ = value;
			}
		}

		public bool force_wave_end
		{
			get
			{
				return this.force_wave_end_;
			}
			set
			{
				this.force_wave_end_ = value;
			}
		}

		public TutorialData tutorial_data
		{
			get
			{
				return this.tutorial_data_;
			}
		}

		public PlayerData player_data
		{
			get
			{
				return this.player_data_;
			}
		}

		public Settings settings
		{
			get
			{
				return this.settings_;
			}
		}

		public RuleData rule_data
		{
			get
			{
				return this.rule_data_;
			}
		}

		public PursuitData[] pursuit_data
		{
			get
			{
				return this.pursuit_data_;
			}
		}

		public Transform characters_root
		{
			get
			{
				return this.characters_root_;
			}
		}

		public Party player_party
		{
			get
			{
				return this.player_party_;
			}
		}

		public Party enemy_party
		{
			get
			{
				return this.enemy_party_;
			}
		}

		public Transform party_information_root
		{
			get
			{
				return this.party_information_root_;
			}
		}

		public PlayerPartyInformationWindow player_party_information_window
		{
			get
			{
				return this.player_party_information_window_;
			}
		}

		public StrongestPlayoffPartyInformationWindow strongest_playoff_left_party_information_window
		{
			get
			{
				return this.strongest_playoff_left_party_information_window_;
			}
		}

		public StrongestPlayoffPartyInformationWindow strongest_playoff_right_party_information_window
		{
			get
			{
				return this.strongest_playoff_right_party_information_window_;
			}
		}

		public tk2dSpriteAnimator appli
		{
			get
			{
				return this.appli_;
			}
		}

		public CharacterBufferList character_buffer_list
		{
			get
			{
				return this.character_buffer_list_;
			}
		}

		public PlayerInformationWindow player_information_window
		{
			get
			{
				return this.player_information_window_;
			}
		}

		public TargetMarker player_target_marker
		{
			get
			{
				return this.player_target_marker_;
			}
		}

		public ComboInformation combo_information
		{
			get
			{
				return this.combo_information_;
			}
		}

		public GameObject[] caltavan_effects
		{
			get
			{
				return this.caltavan_effects_;
			}
		}

		public SkillProduction skill_production
		{
			get
			{
				return this.skill_production_;
			}
		}

		public ColorFade warning_object
		{
			get
			{
				return this.warning_object_;
			}
		}

		public BattlePieceWindow battle_piece_window
		{
			get
			{
				return this.battle_piece_window_;
			}
		}

		public ContinueWindow continue_window
		{
			get
			{
				return this.continue_window_;
			}
		}

		public tk2dUIItem invisible_boost_button
		{
			get
			{
				return this.invisible_boost_button_;
			}
		}

		public ConfirmationWindow retire_window
		{
			get
			{
				return this.retire_window_;
			}
		}

		public EffectObject battle_start_object
		{
			get
			{
				return this.battle_start_object_;
			}
		}

		public EffectObject battle_complate_object
		{
			get
			{
				return this.battle_complate_object_;
			}
		}

		public EffectObject lose_object
		{
			get
			{
				return this.lose_object_;
			}
		}

		public Move2DCamera default_camera
		{
			get
			{
				return this.default_camera_;
			}
		}

		public FadeQuad fade
		{
			get
			{
				return this.fade_;
			}
		}

		public BattleResult battle_result
		{
			get
			{
				return this.battle_result_;
			}
		}

		public MessageWindow message_window
		{
			get
			{
				return this.message_window_;
			}
		}

		public SkillWindow skill_window
		{
			get
			{
				return this.skill_window_;
			}
		}

		public void Initialize()
		{
			// The portal manager's Exit is called before any battle state is built.
			GameSystem.portal_manager.Exit();
			this.InitializeColliderMask();
			this.manual_updater_ = new ManualUpdater();
			this.manual_updater_.Initialize();
			this.skill_production_.Initialize(this.manual_updater_);
			this.default_camera_.Initialize(this.manual_updater_);
			// Each dialog shares the same open and close handling: a dimming fade and a collider
			// mask. The handlers also record the window and the button the back key should press.
			// The continue window uses button 1, the other two windows use button 0.
			this.battle_piece_window_.confirmation_window.on_open += new Action(this.OnDialogWindowOpen);
			this.battle_piece_window_.confirmation_window.on_open += delegate()
			{
				this.SetLastOpenWindow(this.battle_piece_window_.confirmation_window, 0);
			};
			this.battle_piece_window_.confirmation_window.on_close += new Action(this.OnDialogWindowClose);
			this.battle_piece_window_.confirmation_window.on_close += new Action(this.ResetLastOpenWindow);
			this.continue_window_.confirmation_window.on_open += new Action(this.OnDialogWindowOpen);
			this.continue_window_.confirmation_window.on_open += delegate()
			{
				this.SetLastOpenWindow(this.continue_window_.confirmation_window, 1);
			};
			this.continue_window_.confirmation_window.on_close += new Action(this.OnDialogWindowClose);
			this.continue_window_.confirmation_window.on_close += new Action(this.ResetLastOpenWindow);
			this.retire_window_.on_open += new Action(this.OnDialogWindowOpen);
			this.retire_window_.on_open += delegate()
			{
				this.SetLastOpenWindow(this.retire_window_, 0);
			};
			this.retire_window_.on_close += new Action(this.OnDialogWindowClose);
			this.retire_window_.on_close += new Action(this.ResetLastOpenWindow);
			this.InitializePrefabPool();
			this.effect_pool_.Initialize("SceneEffect");
			this.player_target_marker_.gameObject.SetActive(false);
			this.jyara_list_ = new LinkedList<JyaraJyaraObject>();
			this.drop_item_list_ = new LinkedList<DropItemObject>();
			this.drop_item_sprite_ids_ = new Dictionary<int, int>();
			// Names are turned into sprite ids once, up front. Empty names are skipped, so kinds
			// without a sprite have no entry in the dictionary.
			for (int i = 0; i < this.drop_item_sprite_names_.Length; i++)
			{
				if (!string.IsNullOrEmpty(this.drop_item_sprite_names_[i]))
				{
					this.drop_item_sprite_ids_.Add(i, this.drop_item_sprite_collection_data_.GetSpriteIdByName(this.drop_item_sprite_names_[i]));
				}
			}
			this.drop_item_sprite_names_ = new string[0];
			this.battle_piece_threads_ = new LinkedList<UniLuaHelper.LuaThread>();
			this.player_information_window_.Initialize();
			this.combo_information_.Initialize(this.settings_, this.player_party_);
			this.character_buffer_list_.Initialize();
			this.skill_production_.skill_bonus_information.Initialize(this.manual_updater_, this.prefab_pool_, this.settings);
			// Retire is disabled in the menu while the current tutorial step counts as a tutorial.
			if (ellania.Tutorial.TutorialController.isTutorial(ellania.Tutorial.TutorialController.sequential_id))
			{
				this.menu_.main_menu.SetRetireEnabled(false);
			}
			GameData gameData = GameSystem.instance.game_data;
			// Battle pieces are available when the user has unlocked them. The one quest id
			// compared below also forces them on and starts the battle-piece tutorial.
			bool battle_piece_open = gameData.user_data.battlepiece_open != 0;
			BattleInformation battle_infomation_ = gameData.battle_infomation_;
			if (battle_infomation_ != null && battle_infomation_.quest_id == 210104)
			{
				battle_piece_open = true;
				ellania.Tutorial.TutorialController.createTutorialObject(ellania.Tutorial.TutorialSequence.BattlePiece, null);
			}
			// A regular battle replaces the inspector defaults with server data: background,
			// normal and boss music names, rules, the player party with its battle pieces, and the
			// enemy waves.
			if (gameData.battle_infomation_ != null)
			{
				BattleInformation battleInformation = gameData.battle_infomation_;
				this.background_id_ = battleInformation.background_id;
				this.background_music_names_.names_[(int)BgmIndex.kNormal] = battleInformation.bgm_name;
				this.background_music_names_.names_[(int)BgmIndex.kBoss] = battleInformation.boss_bgm_name;
				this.rule_data_ = this.GetBattleInformationRuleData(battleInformation);
				MasterStorage master_storage = GameSystem.master_storage;
				this.player_party_data_ = this.GetBattleInformationPartyData(battleInformation.party, master_storage);
				BattlePieceData[] battle_pieces;
				// When battle pieces are locked the party gets an empty array rather than null, so
				// later loops over battle_piece_data_ still work.
				if (battle_piece_open)
				{
					BattlepieceBattleData[] battlepiece = battleInformation.battlepiece;
					battle_pieces = new BattlePieceData[battlepiece.Length];
					for (int j = 0; j < battle_pieces.Length; j++)
					{
						battle_pieces[j] = this.GetBattleInformationBattlePieceData(master_storage, battlepiece[j]);
					}
				}
				else
				{
					battle_pieces = new BattlePieceData[0];
				}
				this.player_party_data_.battle_piece_data_ = battle_pieces;
				this.enemy_wave_data_ = this.GetBattleInformationWaveData(battleInformation.enemy_wave, master_storage);
				this.rule_data_.pvp_ = gameData.pvp_battle_flag_;
				this.rule_data_.raid_ = gameData.raid_battle_flag_;
				// The raid flag is copied into the rules and then cleared in GameData, so it
				// applies to this battle only.
				gameData.raid_battle_flag_ = false;
			}
			// Raid support attackers become pursuit data. The source array is cleared afterwards
			// so it is used only once.
			if (gameData.raid_pursuit_ != null)
			{
				RaidSupportAttackData[] raid_pursuit_ = gameData.raid_pursuit_;
				MasterStorage master_storage = GameSystem.master_storage;
				this.pursuit_data_ = new PursuitData[raid_pursuit_.Length];
				for (int k = 0; k < this.pursuit_data_.Length; k++)
				{
					RaidSupportAttackData raidSupportAttackData = raid_pursuit_[k];
					PursuitData pursuitData = new PursuitData();
					pursuitData.name_ = raidSupportAttackData.user_name;
					pursuitData.character_data_ = this.GetBattleInformationCharacterData(raidSupportAttackData.character_data, master_storage);
					this.pursuit_data_[k] = pursuitData;
				}
				gameData.raid_pursuit_ = null;
			}
			// A tournament battle is handled last, so it replaces any regular battle data. The
			// enemy becomes a single one-party wave, no boss music name is set, and the
			// strongest-playoff rule is switched on.
			if (gameData.tournament_battle_infomation_ != null)
			{
				TournamentBattleInformation tournament_battle_infomation_ = gameData.tournament_battle_infomation_;
				this.background_id_ = tournament_battle_infomation_.background_id;
				this.background_music_names_.names_[(int)BgmIndex.kNormal] = tournament_battle_infomation_.bgm;
				this.background_music_names_.names_[(int)BgmIndex.kBoss] = null;
				this.rule_data_ = this.GetTournamentBattleInformationRuleData(tournament_battle_infomation_);
				MasterStorage master_storage = GameSystem.master_storage;
				this.player_party_data_ = this.GetTournamentBattleInformationParty(tournament_battle_infomation_.my_party, master_storage);
				this.enemy_wave_data_ = WaveData.New();
				this.enemy_wave_data_.partys_ = new PartyData[]
				{
					this.GetTournamentBattleInformationParty(tournament_battle_infomation_.enemy_party, master_storage)
				};
				this.rule_data_.strongest_playoff_ = true;
			}
			this.party_information_root_.gameObject.SetActive(false);
			this.player_information_window_.gameObject.SetActive(false);
			// The saved auto-target choice is restored only outside strongest playoff. OnDestroy
			// writes it back.
			if (!this.rule_data_.strongest_playoff_)
			{
				this.auto_target_ = gameData.battle_auto_target_;
			}
			// Unless the rule data supplies its own seed, as tournament data does, the seed comes
			// from Environment.TickCount.
			if (!this.rule_data_.random_seed_override_)
			{
				this.rule_data_.random_seed_ = Environment.TickCount;
			}
			this.random_ = new BattleRandom(this.rule_data_.random_seed_);
		}

		public void SetInitializingObjectActive(bool active)
		{
			// Showing the initializing state blacks the scene out at once and locks the long
			// loading animation. Hiding it fades the scene in over half a second and ends the
			// loading animation.
			if (active)
			{
				this.scene_fade_.Fadeout(0f);
				LoadingAnime loading = GameSystem.instance.loading;
				loading.StartLongLoading(0);
				loading.lockEnable(true);
			}
			else
			{
				this.scene_fade_.Fadein(0.5f);
				LoadingAnime loading = GameSystem.instance.loading;
				loading.lockEnable(false);
				loading.EndLoading();
			}
		}

		public UniLuaHelper.LuaState InitializeLua()
		{
			// A fresh Lua state with the debug functions, the Unity classes and the glue modules
			// that battle scripts call. Setup and the party and character initializers all share
			// this one state.
			this.lua_ = UniLuaHelper.LuaState.NewState();
			this.lua_.RequireDebugFunction();
			this.lua_.RequireUnityClasses();
			this.lua_.Require<UniLuaGlue.CSharp.Reflection>();
			this.lua_.Require<UniLuaGlue.Battle.Party>();
			this.lua_.Require<UniLuaGlue.Battle.CharacterVisualObject>();
			this.lua_.Require<UniLuaGlue.Battle.Character>();
			this.lua_.Require<UniLuaGlue.Battle.EffectObject>();
			this.lua_.Require<UniLuaGlue.Battle.GameSystem>();
			this.lua_.Require<UniLuaGlue.Battle.Move2DCamera>();
			this.lua_.Require<UniLuaGlue.Battle.SkillProduction>();
			this.lua_.Require<UniLuaGlue.Battle.MessageWindow>();
			this.lua_.Require<UniLuaGlue.Battle.BattlePieceData>();
			this.lua_.Require<UniLuaGlue.Battle.FadeObject>();
			return this.lua_;
		}

		public void Load()
		{
			// Any bundles left from an earlier load are disposed and pending manager work is
			// aborted before new requests are queued.
			this.UnloadAssetBundles();
			AssetBundleManager.Abort();
			AssetBundleManager.Load(null, null, new Action(this.DownloadSuccessCallback), new Action(this.DownloadFailureCallback));
			this.LoadBackgroundAssetBundle(this.background_id_);
			this.LoadBackgroundMusicAssetBundles();
			// Character bundles are keyed by asset id and collected from the player party, every
			// pursuit entry and every enemy wave, so all waves are requested up front. AddId
			// removes duplicates; for example, three enemies sharing asset id 12 cause one
			// request.
			List<int> asset_ids = new List<int>();
			for (int i = 0; i < this.player_party_data_.characters_.Length; i++)
			{
				this.AddCharacterAssetId(asset_ids, this.player_party_data_.characters_[i]);
			}
			for (int j = 0; j < this.pursuit_data_.Length; j++)
			{
				this.AddCharacterAssetId(asset_ids, this.pursuit_data_[j].character_data_);
			}
			for (int k = 0; k < this.enemy_wave_data_.partys_.Length; k++)
			{
				PartyData partyData = this.enemy_wave_data_.partys_[k];
				for (int l = 0; l < partyData.characters_.Length; l++)
				{
					this.AddCharacterAssetId(asset_ids, partyData.characters_[l]);
				}
			}
			this.LoadCharacterAssetBundles(asset_ids.ToArray());
			// Cut-in bundles are keyed by character id and loaded only for player party members.
			List<int> character_ids = new List<int>();
			for (int m = 0; m < this.player_party_data_.characters_.Length; m++)
			{
				this.AddCharacterId(character_ids, this.player_party_data_.characters_[m]);
			}
			this.LoadCharacterCutinAssetBundles(character_ids.ToArray());
			this.LoadIconAssetBundle();
			List<int> battle_piece_ids = new List<int>();
			for (int n = 0; n < this.player_party_data_.battle_piece_data_.Length; n++)
			{
				this.AddBattlePieceId(battle_piece_ids, this.player_party_data_.battle_piece_data_[n]);
			}
			// In strongest playoff the enemy party's battle pieces are loaded as well, because
			// that party can use them too.
			if (this.rule_data_.strongest_playoff_)
			{
				PartyData enemy_party_data = this.enemy_wave_data_.partys_[0];
				for (int i = 0; i < enemy_party_data.battle_piece_data_.Length; i++)
				{
					this.AddBattlePieceId(battle_piece_ids, enemy_party_data.battle_piece_data_[i]);
				}
			}
			this.LoadBattlePieceAssetBundles(battle_piece_ids.ToArray());
			Debug.Log("start download");
			// Loading or downloading starts only after every bundle has been queued. A failure
			// sends the FSM the "Error" event through DownloadFailureCallback.
			AssetBundleManager.LoadStorageOrDownloadStart();
		}

		private void DownloadSuccessCallback()
		{
			Debug.Log("call DownloadSuccessCallback");
		}

		private void DownloadFailureCallback()
		{
			Debug.Log("call DownloadFailureCallback");
			this.fsm_.SendEvent("Error");
		}

		private void AddCharacterAssetId(List<int> list, CharacterData character_data)
		{
			if (character_data != null)
			{
				this.AddId(list, character_data.asset_id_);
			}
		}

		private void AddCharacterId(List<int> list, CharacterData character_data)
		{
			if (character_data != null)
			{
				this.AddId(list, character_data.character_id_);
			}
		}

		private void AddBattlePieceId(List<int> list, BattlePieceData battle_piece_data)
		{
			if (battle_piece_data != null)
			{
				this.AddId(list, battle_piece_data.id_);
			}
		}

		/// <summary>
		/// Linear duplicate check. It keeps every id list free of repeats, which matters because
		/// the Load*AssetBundles methods add to a Dictionary and Add throws on a duplicate key.
		/// </summary>
		private void AddId(List<int> list, int id)
		{
			if (!list.Contains(id))
			{
				list.Add(id);
			}
		}

		public void Setup()
		{
			// The order matters. Effects and battle-piece Lua functions must exist before the
			// parties get their data, and ApplyPartyData needs the valid script ids set by
			// SetupBattlePiece.
			this.SetupEffect();
			this.SetupBackground();
			this.SetupBackgroundMusic();
			this.SetupCharacterCutin();
			this.SetupIcon();
			this.SetupBattlePiece();
			this.player_party_.Initialize(this.lua_.lua_state);
			this.enemy_party_.Initialize(this.lua_.lua_state);
			// Every enemy slot that is an EnemyCharacter is marked with the PvP flag from the
			// rules.
			Character[] characters = this.enemy_party_.characters;
			for (int i = 0; i < characters.Length; i++)
			{
				EnemyCharacter enemyCharacter = characters[i] as EnemyCharacter;
				if (enemyCharacter != null)
				{
					enemyCharacter.pvp = this.rule_data_.pvp_;
				}
			}
			this.ApplyPartyData();
			// Starting from -1 lets NextWave load wave 0 through the same path used between waves.
			this.enemy_wave_index_ = -1;
			this.NextWave();
			// With the full-gauge rule the player starts at max guts. In strongest playoff the
			// enemy also starts full.
			if (this.rule_data_.initial_gauge_max_)
			{
				this.player_party_.guts = this.player_party_.max_guts;
				if (this.rule_data_.strongest_playoff_)
				{
					this.enemy_party_.guts = this.enemy_party_.max_guts;
				}
			}
			// Strongest playoff sets the action order for both sides, decides who moves first from
			// total guts, and turns off auto mode along with its button.
			if (this.rule_data_.strongest_playoff_)
			{
				this.player_party_.SetActionOrder();
				this.enemy_party_.SetActionOrder();
				this.CheckStrongestPlayoffFirstParty();
				this.SetAutoButtonEnabled(false);
			}
			// Only the information window that fits the mode is kept. The other one is destroyed,
			// so it must not be used after Setup.
			if (!this.rule_data_.strongest_playoff_)
			{
				UnityEngine.Object.Destroy(this.strongest_playoff_party_information_);
				this.player_party_information_window_.Initialize(this.player_party_, this.icon_sprite_collection_data_);
			}
			else
			{
				UnityEngine.Object.Destroy(this.player_party_information_window_.gameObject);
				this.strongest_playoff_party_information_.SetActive(true);
				this.strongest_playoff_left_party_information_window_.Initialize(this.player_party_, this.icon_sprite_collection_data_);
				this.strongest_playoff_right_party_information_window_.Initialize(this.enemy_party_, this.icon_sprite_collection_data_);
			}
			this.player_information_window_.auto_button.OnClick += new Action(this.OnClickAutoButton);
			this.player_information_window_.reset_auto_button.OnClick += new Action(this.OnClickAutoButton);
			this.player_information_window_.boost_button.OnClick += new Action(this.OnClickBoostButton);
			this.player_information_window_.menu_button.OnClick += new Action(this.OnClickMenuButton);
			this.android_back_key_ = base.gameObject.AddComponent<AndroidBackKey>();
			this.android_back_key_.back += new Action(this.OnAndroidBackKey);
			this.SetMenuEnabled(false);
			// The turn-limit display is shown only when turn_limit_ is positive and starts at the
			// full limit.
			this.player_information_window_.SetLimitTurnActive(this.rule_data_.turn_limit_ > 0);
			this.player_information_window_.SetLimitTurnNumber(this.rule_data_.turn_limit_, this.rule_data_.turn_limit_);
			// Regular battles up to and including the Friend tutorial step lock the menu, auto and
			// boost.
			if (GameSystem.instance.game_data.battle_infomation_ != null && ellania.Tutorial.TutorialController.sequential_id <= ellania.Tutorial.TutorialSequence.Friend)
			{
				this.tutorial_menu_lock_ = true;
				this.SetAutoButtonEnabled(false);
				this.SetBoostButtonEnabled(false);
			}
		}

		public void SetMenuEnabled(bool enabled)
		{
			// The tutorial lock beats any request to enable the menu. Disabling the menu greys its
			// sprite and also closes the menu if it is open.
			if (this.tutorial_menu_lock_)
			{
				enabled = false;
			}
			this.player_information_window_.menu_button.enabled = enabled;
			this.player_information_window_.menu_button_sprite.color = ((!enabled) ? Color.gray : Color.white);
			if (!enabled)
			{
				this.menu_.Close();
			}
		}

		public void SetAutoButtonEnabled(bool enabled)
		{
			if (enabled)
			{
				this.player_information_window_.auto_button.enabled = true;
				this.player_information_window_.auto_button_sprite.color = Color.white;
			}
			else
			{
				// Disabling the button releases it first and then forces auto mode off, so auto
				// mode cannot stay on behind a grey button.
				this.player_information_window_.auto_button.Exit();
				this.player_information_window_.auto_button.enabled = false;
				this.player_information_window_.auto_button_sprite.color = Color.gray;
				this.SetAutoMode(false);
			}
		}

		public void SetBoostButtonEnabled(bool enabled)
		{
			if (enabled)
			{
				this.player_information_window_.boost_button.enabled = true;
				this.player_information_window_.boost_button_sprite.color = Color.white;
			}
			else
			{
				// As with auto, disabling boost also turns boost off, which puts Time.timeScale
				// back to 1 unless slow motion is running.
				this.player_information_window_.boost_button.Exit();
				this.player_information_window_.boost_button.enabled = false;
				this.player_information_window_.boost_button_sprite.color = Color.gray;
				this.SetSpeedBoost(false);
			}
		}

		public void SetPlayerTargetCharacter(Character target)
		{
			// The on_dead subscription moves from the old target to the new one, so only the
			// current target can trigger automatic re-targeting.
			if (this.player_target_character_ != null)
			{
				this.player_target_character_.on_dead -= new Action(this.OnDeadPlayerTargetCharacter);
			}
			this.player_target_character_ = target;
			if (this.player_target_character_ != null)
			{
				this.player_target_character_.on_dead += new Action(this.OnDeadPlayerTargetCharacter);
			}
			// The marker is redrawn with the last requested visibility. When it is visible and the
			// new target is not null, the change animation plays.
			this.SetPlayerTargetCursorVisible(this.last_player_target_character_visible_);
			if (this.last_player_target_character_visible_ && this.player_target_character_ != null)
			{
				this.player_target_marker_.PlayChangeAnimation();
			}
		}

		public Character GetPlayerTargetCharacter()
		{
			return this.player_target_character_;
		}

		public void SetPlayerTargetCursorVisible(bool enable)
		{
			// The request is stored even when no target exists, so a later
			// SetPlayerTargetCharacter shows the marker again if it was asked for.
			this.last_player_target_character_visible_ = enable;
			if (this.player_target_character_ == null)
			{
				enable = false;
			}
			this.player_target_marker_.gameObject.SetActive(enable);
			if (enable)
			{
				// The marker sits at the character's collider centre when a collider is set and is
				// moved 0.5 toward negative z. It is parented to the character so it follows it.
				Vector3 position = this.player_target_character_.transform.position;
				BoxCollider2D prefab_collider = this.player_target_character_.prefab_collider;
				if (prefab_collider != null)
				{
					position.x += prefab_collider.center.x;
					position.y += prefab_collider.center.y;
				}
				position.z += -0.5f;
				this.player_target_marker_.transform.parent = this.player_target_character_.transform;
				this.player_target_marker_.transform.position = position;
			}
			else
			{
				// When hidden, the marker returns under the scene. Otherwise destroying the
				// character would also destroy the marker as its child.
				this.player_target_marker_.transform.parent = base.transform;
			}
		}

		public Character GetNextTargetCharacter(Party target_party)
		{
			// First pass: the living character with the lowest imaginary_damaged_hp above 0 wins.
			// For example, HPs 30, 10 and 10 pick the first 10. If that pass finds nobody, the
			// first living character is taken, and with none alive the result is null.
			Character[] characters = target_party.characters;
			Character target = null;
			for (int i = 0; i < characters.Length; i++)
			{
				Character candidate = characters[i];
				if (candidate.is_alive && candidate.imaginary_damaged_hp > 0)
				{
					if (target == null || BattleScene.CompareNextTargetCharacter(target, candidate) < 0)
					{
						target = candidate;
					}
				}
			}
			if (target == null)
			{
				for (int j = 0; j < characters.Length; j++)
				{
					Character candidate = characters[j];
					if (candidate.is_alive)
					{
						target = candidate;
						break;
					}
				}
			}
			return target;
		}

		/// <summary>
		/// The result is negative when rhs has less HP than lhs. Equal HP returns 1, so on a tie
		/// the earlier candidate is kept.
		/// </summary>
		private static int CompareNextTargetCharacter(Character lhs, Character rhs)
		{
			int lhs_hp = lhs.imaginary_damaged_hp;
			int rhs_hp = rhs.imaginary_damaged_hp;
			if (lhs_hp != rhs_hp)
			{
				return rhs_hp - lhs_hp;
			}
			return 1;
		}

		/// <summary>
		/// Picks the living enemy with the lowest current HP. The strict comparison keeps the first
		/// one on a tie, and the result is null when no enemy has HP left.
		/// </summary>
		public Character GetDefaultPlayerTargetCharacter()
		{
			Character[] characters = this.enemy_party_.characters;
			Character character = null;
			for (int i = 0; i < characters.Length; i++)
			{
				if (characters[i].is_alive && characters[i].hp > 0)
				{
					Character character2 = characters[i];
					if (character == null || character.hp > character2.hp)
					{
						character = character2;
					}
				}
			}
			return character;
		}

		public void SetPlayerTargetCharacterButtonEvent(bool active)
		{
			// Each enemy slot is cast to EnemyCharacter and must be one, because is_valid is read
			// without a null check. Only valid slots get their tap-to-target handler added or
			// removed.
			Character[] characters = this.enemy_party.characters;
			for (int i = 0; i < characters.Length; i++)
			{
				EnemyCharacter enemyCharacter = characters[i] as EnemyCharacter;
				if (enemyCharacter.is_valid)
				{
					if (active)
					{
						enemyCharacter.ui_item.OnClick += new Action(enemyCharacter.OnCharacterButton_SetPlayerTarget);
					}
					else
					{
						enemyCharacter.ui_item.OnClick -= new Action(enemyCharacter.OnCharacterButton_SetPlayerTarget);
					}
				}
			}
		}

		public void SetSkillWindowLongTapEvent(bool active)
		{
			PlayerCharacterInformationWindow[] characters = this.player_party_information_window_.characters;
			for (int i = 0; i < characters.Length; i++)
			{
				characters[i].SetLongTap_SkillWindow(active);
			}
		}

		/// <summary>
		/// Advantage is a cycle: Fencer beats Grappler, Grappler beats Defender, Defender beats
		/// Fencer, each at ×1.3. Every other pairing, including the reverse directions, gives 1.
		/// </summary>
		public static float GetClassRate(CharacterClass agent_class, CharacterClass target_class)
		{
			float rate = 1f;
			if ((agent_class == CharacterClass.kFencer && target_class == CharacterClass.kGrappler) || (agent_class == CharacterClass.kDefender && target_class == CharacterClass.kFencer) || (agent_class == CharacterClass.kGrappler && target_class == CharacterClass.kDefender))
			{
				rate = 1.3f;
			}
			return rate;
		}

		/// <summary>
		/// Reads the current wave, so it is only meaningful after the first NextWave.
		/// </summary>
		public bool IsBossWave()
		{
			return this.enemy_wave_data_.partys_[this.enemy_wave_index_].boss_flag_;
		}

		public bool IsLastWave()
		{
			// With 3 waves, index 2 gives 3 >= 3 and is the last wave. Before the first NextWave
			// (index -1) it is false unless there are no waves.
			return this.enemy_wave_index_ + 1 >= this.enemy_wave_data_.partys_.Length;
		}

		public void NextWave()
		{
			// The forced wave end is cleared before advancing, so it applies only to the wave just
			// finished.
			this.force_wave_end_ = false;
			this.enemy_wave_index_++;
			if (this.enemy_wave_index_ < this.enemy_wave_data_.partys_.Length)
			{
				this.SetWave(this.enemy_wave_index_);
				// Keys are copied to an array first because entries are removed from the
				// dictionary inside the loop.
				Dictionary<int, AssetBundleInterface>.KeyCollection keys = this.character_asset_bundles_.Keys;
				int[] asset_ids = new int[keys.Count];
				keys.CopyTo(asset_ids, 0);
				for (int i = 0; i < asset_ids.Length; i++)
				{
					int key = asset_ids[i];
					bool in_use = false;
					// A character bundle is kept while any player member, any pursuit entry from
					// pursuit_index_ on, or any enemy in this wave or a later one still uses it.
					// All others are disposed.
					for (int j = 0; j < this.player_party_data_.characters_.Length && !in_use; j++)
					{
						CharacterData characterData = this.player_party_data_.characters_[j];
						if (characterData != null && characterData.asset_id_ == key)
						{
							in_use = true;
						}
					}
					for (int k = this.pursuit_index_; k < this.pursuit_data_.Length && !in_use; k++)
					{
						CharacterData characterData = this.pursuit_data_[k].character_data_;
						if (characterData != null && characterData.asset_id_ == key)
						{
							in_use = true;
						}
					}
					for (int l = this.enemy_wave_index_; l < this.enemy_wave_data_.partys_.Length && !in_use; l++)
					{
						PartyData partyData = this.enemy_wave_data_.partys_[l];
						for (int m = 0; m < partyData.characters_.Length && !in_use; m++)
						{
							CharacterData characterData = partyData.characters_[m];
							if (characterData != null && characterData.asset_id_ == key)
							{
								in_use = true;
							}
						}
					}
					if (in_use)
					{
						continue;
					}
					AssetBundleInterface assetBundleInterface = null;
					this.character_asset_bundles_.TryGetValue(key, out assetBundleInterface);
					this.character_asset_bundles_.Remove(key);
					if (assetBundleInterface != null)
					{
						assetBundleInterface.Dispose();
					}
				}
				// Frees assets left behind by the bundles just disposed.
				Resources.UnloadUnusedAssets();
			}
			// Both parties get their start-of-wave hook even when the index has run past the last
			// wave and no wave was loaded.
			this.player_party_.OnStartOfWave();
			this.enemy_party_.OnStartOfWave();
			ellania.Tutorial.TutorialController.checkTiming(ellania.Tutorial.TutorialTiming.BattleWaveStart);
		}

		public void OnWaveLastEmenyKnockdown(Character character)
		{
			// Outside strongest playoff, every player character is marked as acted and its button
			// disabled, so no new input arrives after the wave's last knockdown.
			if (!this.rule_data_.strongest_playoff_)
			{
				Character[] characters = this.player_party_.characters;
				PlayerCharacterInformationWindow[] character_windows = this.player_party_information_window_.characters;
				for (int i = 0; i < characters.Length; i++)
				{
					characters[i].acted = true;
					character_windows[i].SetButtonEnable(false);
				}
				this.player_party_information_window_.guts_gauge.SetIconActive(false);
			}
			// On the final wave, the knockout factor records how the battle was finished: by a
			// battle piece, by a character's class, by a cooperation attack or by a caltavan rush.
			// Controls are then locked and slow motion runs for 3 seconds.
			if (this.IsLastWave())
			{
				CharacterKnockoutFactor knockout_factor = character.knockout_factor;
				this.player_data_.battle_piece_finish_ = knockout_factor.battle_piece_;
				if (knockout_factor.character_ != null)
				{
					this.player_data_.finisher_class_ = knockout_factor.character_.data.character_class_;
				}
				this.player_data_.cooperation_finish_ = knockout_factor.cooperation_;
				this.player_data_.caltavan_rush_finish_ = knockout_factor.caltavan_rush_;
				this.SetMenuEnabled(false);
				this.SetAutoButtonEnabled(false);
				this.SetBoostButtonEnabled(false);
				this.SetSlow(3f);
			}
		}

		public Coroutine StartWaveBlockCoroutine()
		{
			return base.StartCoroutine(this.WaveBlockCoroutine());
		}

		private IEnumerator WaveBlockCoroutine()
		{
			bool exist_block = false;
			// The non-short-circuit |= runs both parties' checks, so every blocking character gets
			// its effect even when the player side already blocked.
			exist_block |= this.WaveBlockParty(this.player_party_);
			exist_block |= this.WaveBlockParty(this.enemy_party_);
			// A one-second pause follows only when some character showed a block.
			if (exist_block)
			{
				yield return new WaitForSeconds(1f);
			}
			yield break;
		}

		private bool WaveBlockParty(Party party)
		{
			bool result = false;
			Character[] characters = party.characters;
			for (int i = 0; i < characters.Length; i++)
			{
				Character character = characters[i];
				// A living, valid character whose CheckBlock returns a positive value gets a block
				// effect and a wave-block object, 50 units above it at different depths.
				if (character.is_valid && character.is_alive && character.CheckBlock() > 0)
				{
					result = true;
					EffectObject effectObject = this.effect_pool_.SpawnEffect("com_def_block_00");
					effectObject.transform.position = character.this_transform.position + new Vector3(0f, 50f, -0.5f);
					this.SpawnWaveBlockObject(character.this_transform.position + new Vector3(0f, 50f, -3f), character.direction);
				}
			}
			return result;
		}

		public DamageNumber SpawnDamageNumber(Vector3 position, int damage, Color color, bool critical, bool grappler)
		{
			Transform spawned = this.prefab_pool_.Spawn(this.damage_number_prefab_);
			spawned.position = position;
			DamageNumber damage_number = spawned.GetComponent<DamageNumber>();
			// The despawn handler is added on every spawn and removed on despawn, so a pooled
			// instance that is reused never collects duplicate handlers.
			damage_number.on_end += new Action<DamageNumber>(this.DespawnDamageNumber);
			damage_number.Set(damage, color, critical, grappler);
			return damage_number;
		}

		private void DespawnDamageNumber(DamageNumber damage_number)
		{
			this.prefab_pool_.Despawn(damage_number.transform);
			damage_number.on_end -= new Action<DamageNumber>(this.DespawnDamageNumber);
		}

		public TotalDamageNumber SpawnTotalDamageNumber(Vector3 position)
		{
			Transform spawned = this.prefab_pool_.Spawn(this.total_damage_number_prefab_);
			spawned.position = position;
			TotalDamageNumber total_damage_number = spawned.GetComponent<TotalDamageNumber>();
			total_damage_number.on_end += new Action<TotalDamageNumber>(this.DespawnTotalDamageNumber);
			total_damage_number.ResetNumber();
			return total_damage_number;
		}

		private void DespawnTotalDamageNumber(TotalDamageNumber total_damage_number)
		{
			// A locked total stays spawned and keeps its handler until an on_end arrives while it
			// is unlocked.
			if (!total_damage_number.locked)
			{
				this.prefab_pool_.Despawn(total_damage_number.transform);
				total_damage_number.on_end -= new Action<TotalDamageNumber>(this.DespawnTotalDamageNumber);
			}
		}

		public void CriticalHit(Vector3 position)
		{
			// Spawned by name, which works because InitializePrefabPool already put the prefab
			// into the pool.
			Transform spawned = this.prefab_pool_.Spawn("CriticalObject");
			spawned.position = position;
			CriticalObject critical_object = spawned.GetComponent<CriticalObject>();
			critical_object.on_end += new Action<CriticalObject>(this.DespawnCriticalObject);
			this.Flash(0.5f);
			this.PlaySe("battle_criticalhit");
		}

		private void DespawnCriticalObject(CriticalObject critical_object)
		{
			this.prefab_pool_.Despawn(critical_object.transform);
			critical_object.on_end -= new Action<CriticalObject>(this.DespawnCriticalObject);
		}

		public void Flash(float alpha)
		{
			// A white overlay starts at the given alpha and fades to transparent over 0.3 seconds.
			// CriticalHit uses 0.5.
			this.critical_fade_.SetColor(new Color(1f, 1f, 1f, alpha));
			this.critical_fade_.FadeAlphaTo(0f, 0.3f);
		}

		public void CooperationAttackHit(Vector3 position, bool level_up)
		{
			Transform spawned = this.prefab_pool_.Spawn("CooperationAttackObject");
			this.PlaySe("battle_cooperation");
			spawned.position = position;
			CooperationAttackObject cooperation_attack_object = spawned.GetComponent<CooperationAttackObject>();
			cooperation_attack_object.SetLevelUpActive(level_up);
			cooperation_attack_object.on_end += new Action<CooperationAttackObject>(this.DespawnCooperationAttackObject);
		}

		private void DespawnCooperationAttackObject(CooperationAttackObject cooperation_attack_object)
		{
			this.prefab_pool_.Despawn(cooperation_attack_object.transform);
			cooperation_attack_object.on_end -= new Action<CooperationAttackObject>(this.DespawnCooperationAttackObject);
		}

		public void SpawnBlockObject(Vector3 position)
		{
			Transform spawned = this.prefab_pool_.Spawn("BlockObject");
			spawned.position = position;
			BlockObject block_object = spawned.GetComponent<BlockObject>();
			block_object.on_end += new Action<BlockObject>(this.DespawnBlockObject);
		}

		private void DespawnBlockObject(BlockObject block_object)
		{
			this.prefab_pool_.Despawn(block_object.transform);
			block_object.on_end -= new Action<BlockObject>(this.DespawnBlockObject);
		}

		public void SpawnWaveBlockObject(Vector3 position, CharacterVisualObject.Direction direction)
		{
			Transform spawned = this.prefab_pool_.Spawn("WaveBlockObject");
			spawned.position = position;
			WaveBlockObject wave_block_object = spawned.GetComponent<WaveBlockObject>();
			wave_block_object.SetDirection(direction);
			wave_block_object.on_end += new Action<WaveBlockObject>(this.DespawnWaveBlockObject);
		}

		private void DespawnWaveBlockObject(WaveBlockObject wave_block_object)
		{
			this.prefab_pool_.Despawn(wave_block_object.transform);
			wave_block_object.on_end -= new Action<WaveBlockObject>(this.DespawnWaveBlockObject);
		}

		public void PlayBgm(string name)
		{
			this.PlayBgm(this.GetBgmClip(name));
		}

		public void PlayBgm(AudioClip clip)
		{
			// Missing clips are ignored. A clip whose name is already playing is not restarted, so
			// calling again with the same BGM does nothing.
			if (clip == null)
			{
				return;
			}
			AudioSystem audio_system = GameSystem.instance.audio_system;
			if (audio_system.IsPlayingBgm(clip.name))
			{
				return;
			}
			audio_system.StopBgm();
			audio_system.PlayBgm(clip);
		}

		public void StopBgm()
		{
			GameSystem.instance.audio_system.StopBgm();
		}

		public void PlaySe(string name)
		{
			AudioClip seClip = this.GetSeClip(name);
			if (seClip != null)
			{
				GameSystem.instance.audio_system.PlaySe(seClip);
			}
		}

		public void PlayJingleSe(string name)
		{
			AudioClip seClip = this.GetSeClip(name);
			if (seClip != null)
			{
				GameSystem.instance.audio_system.PlayJingleSe(seClip);
			}
		}

		public void PlayVoice(string name)
		{
			AudioClip voiceClip = this.GetVoiceClip(name);
			if (voiceClip != null)
			{
				GameSystem.instance.audio_system.PlayVoice(voiceClip);
			}
		}

		public AudioClip GetBgmClip(string name)
		{
			// BGM names and loaded clips share indices (normal, boss and so on), so the first
			// matching name picks the clip at the same index.
			for (int i = 0; i < this.background_music_names_.names_.Length; i++)
			{
				if (this.background_music_names_.names_[i] == name)
				{
					return this.background_music_[i];
				}
			}
			return null;
		}

		public AudioClip GetSeClip(string name)
		{
			// Linear search by clip name. Null is returned when nothing matches, and the Play
			// helpers then do nothing.
			return Array.Find<AudioClip>(this.se_clip_list_.clips_, (AudioClip clip) => clip.name == name);
		}

		public AudioClip GetVoiceClip(string name)
		{
			return Array.Find<AudioClip>(this.voice_clip_list_.clips_, (AudioClip clip) => clip.name == name);
		}

		public bool IsPlayerPartyCharacter(Character character)
		{
			return character.party == this.player_party_;
		}

		public bool IsUserParty(Party party)
		{
			// In strongest playoff both parties count as user parties, so user-side effects such
			// as orbs apply to each side.
			return party == this.player_party_ || this.rule_data_.strongest_playoff_;
		}

		public bool IsUserPartyCharacter(Character character)
		{
			return this.IsUserParty(character.party);
		}

		/// <summary>
		/// Every character except the given one on both sides gets its wait flag set.
		/// ReleaseWaitCharacer clears the flags for all of them.
		/// </summary>
		public void WaitOtherCharacer(Character character)
		{
			BattleScene.WaitOtherCharacer(character, this.player_party_.characters);
			BattleScene.WaitOtherCharacer(character, this.enemy_party_.characters);
		}

		private static void WaitOtherCharacer(Character character, Character[] characters)
		{
			for (int i = 0; i < characters.Length; i++)
			{
				if (characters[i] != character)
				{
					characters[i].wait = true;
				}
			}
		}

		public void ReleaseWaitCharacer()
		{
			BattleScene.ReleaseWaitCharacer(this.player_party_.characters);
			BattleScene.ReleaseWaitCharacer(this.enemy_party_.characters);
		}

		private static void ReleaseWaitCharacer(Character[] characters)
		{
			for (int i = 0; i < characters.Length; i++)
			{
				characters[i].wait = false;
			}
		}

		public CharacterVisualObject CreateCharacterVisualObject(UnityEngine.Object prefab)
		{
			GameObject created = UnityEngine.Object.Instantiate(this.character_visual_object_prefab_) as GameObject;
			CharacterVisualObject visual_object = created.GetComponent<CharacterVisualObject>();
			visual_object.Initialize();
			visual_object.SetPrefab(prefab);
			return visual_object;
		}

		private void InitializePrefabPool()
		{
			// Creates the shared pool, then spawns one instance of each listed prefab and hides
			// it. This puts every prefab into the pool so name-based Spawn calls elsewhere can
			// find it.
			this.prefab_pool_ = PathologicalGames.PoolManager.Pools.Create("PrefabPool");
			this.prefab_pool_.transform.parent = this.prefab_pool_object_.transform;
			for (int i = 0; i < this.prefabs_.Length; i++)
			{
				Transform prefab = this.prefabs_[i];
				this.prefab_pool_.Spawn(prefab).gameObject.SetActive(false);
			}
		}

		public void SpawnJyaraJyaraObject(Character agent, Character target, int kind, bool fencer)
		{
			// No orbs and no guts are gained while the party's caltavan chain is running.
			if (agent.party.caltavan_chain > 0)
			{
				return;
			}
			int[] guts_recover_ = this.settings_.guts_recover_;
			// Guts gains are banked in next_guts_recover and added to the party only when
			// SpawnGutsRecoverObject's object arrives. Kinds beyond the table add nothing here.
			if (kind < guts_recover_.Length)
			{
				agent.party.next_guts_recover += guts_recover_[kind];
			}
			// The non-user side creates no orb objects at all, except when a Healer produces kind
			// 2.
			if (!this.IsUserPartyCharacter(agent))
			{
				if (agent.data.character_class_ != CharacterClass.kHealer || kind != 2)
				{
					return;
				}
			}
			Transform spawned = this.prefab_pool_.Spawn(this.jyara_jyara_object_prefab_);
			if (spawned != null)
			{
				JyaraJyaraObject jyara_jyara_object = spawned.GetComponent<JyaraJyaraObject>();
				this.jyara_list_.AddLast(jyara_jyara_object.node);
				this.manual_updater_.RegisterObject(jyara_jyara_object);
				// Kinds inside the guts table fly to the party's guts gauge. A fencer shifts the
				// kind by 3 for the visual, so kind 1 becomes 4.
				if (kind < guts_recover_.Length)
				{
					if (fencer)
					{
						kind += 3;
					}
					jyara_jyara_object.kind = (JyaraJyaraObject.Kind)kind;
					jyara_jyara_object.startJyara(this.GetJyaraJyaraTarget(agent.party), target.this_transform.position, delegate
					{
						this.JyaraJyaraObjectOnEnd(jyara_jyara_object);
					});
				}
				else
				{
					// Kinds beyond the guts table are heal orbs. They go to a random living
					// injured ally, or back to the agent when nobody is hurt, and on arrival heal
					// recovery / recover_base_.
					Character recover_target = agent;
					Character[] characters = recover_target.party.characters;
					List<Character> injured_allies = new List<Character>();
					for (int i = 0; i < characters.Length; i++)
					{
						Character character = characters[i];
						if (character.is_alive && character.hp < character.max_hp)
						{
							injured_allies.Add(character);
						}
					}
					if (injured_allies.Count > 0)
					{
						recover_target = injured_allies[this.random.Range(0, injured_allies.Count)];
					}
					jyara_jyara_object.kind = (JyaraJyaraObject.Kind)kind;
					jyara_jyara_object.startJyara(recover_target.this_transform, target.this_transform.position, delegate
					{
						recover_target.Recover(recover_target.recovery / this.settings_.recover_base_);
						EffectObject effectObject = this.effect_pool_.SpawnEffect("com_heal_00");
						effectObject.transform.position = recover_target.this_transform.position + new Vector3(0f, 50f, -1f);
						this.JyaraJyaraObjectOnEnd(jyara_jyara_object);
					});
				}
			}
		}

		private void JyaraJyaraObjectOnEnd(JyaraJyaraObject jyara_jyara_object)
		{
			this.jyara_list_.Remove(jyara_jyara_object.node);
			this.manual_updater_.UnregisterObject(jyara_jyara_object);
			Transform jyara_transform = jyara_jyara_object.transform;
			// The orb is moved back under the pool before despawning, since it may have been
			// reparented while flying.
			jyara_transform.transform.parent = this.prefab_pool_.transform;
			this.prefab_pool_.Despawn(jyara_transform);
		}

		public void ReleaseJyaraJyaraObjectFromWaitHealOnly()
		{
			for (LinkedListNode<JyaraJyaraObject> linkedListNode = this.jyara_list_.First; linkedListNode != null; linkedListNode = linkedListNode.Next)
			{
				if (linkedListNode.Value.kind == JyaraJyaraObject.Kind.kHeal)
				{
					linkedListNode.Value.releaseWait();
				}
			}
		}

		public void SetJyaraJyaraObjectsActive(bool active)
		{
			for (LinkedListNode<JyaraJyaraObject> linkedListNode = this.jyara_list_.First; linkedListNode != null; linkedListNode = linkedListNode.Next)
			{
				linkedListNode.Value.gameObject.SetActive(active);
			}
		}

		public void SpawnGutsRecoverObject(Party party)
		{
			// Only pending guts produce an object; it carries the whole banked amount.
			if (party.next_guts_recover <= 0)
			{
				return;
			}
			// The object starts 50 units above the centre of the bounding box of the opponent
			// party's characters. This reads characters[0], so the opponent party must have at
			// least one slot.
			Character[] characters = party.opponent_party.characters;
			Vector3 position = characters[0].this_transform.position;
			Vector3 min = position;
			Vector3 max = position;
			for (int i = 1; i < characters.Length; i++)
			{
				position = characters[i].this_transform.position;
				if (min.x > position.x)
				{
					min.x = position.x;
				}
				else if (max.x < position.x)
				{
					max.x = position.x;
				}
				if (min.y > position.y)
				{
					min.y = position.y;
				}
				else if (max.y < position.y)
				{
					max.y = position.y;
				}
				if (min.z > position.z)
				{
					min.z = position.z;
				}
				else if (max.z < position.z)
				{
					max.z = position.z;
				}
			}
			// The jyara list is passed in as well. When the object arrives, the banked guts are
			// added to the party and the bank is reset to zero.
			this.guts_recover_object_.Set(this.jyara_list_, (min + max) * 0.5f + new Vector3(0f, 50f, 0f), this.GetJyaraJyaraTarget(party).position, delegate
			{
				this.GutsRecoverObjectCallback(party);
			}, null);
		}

		private Transform GetJyaraJyaraTarget(Party agent_party)
		{
			Transform result = null;
			// Orbs outside strongest playoff always fly to the player gauge. In strongest playoff
			// they fly to the left or right gauge of the acting side.
			if (!this.rule_data_.strongest_playoff_)
			{
				result = this.player_party_information_window_.guts_gauge.jyara_jyara_target;
			}
			else if (agent_party == this.player_party_)
			{
				result = this.strongest_playoff_left_party_information_window_.guts_gauge.jyara_jyara_target;
			}
			else
			{
				result = this.strongest_playoff_right_party_information_window_.guts_gauge.jyara_jyara_target;
			}
			return result;
		}

		private void GutsRecoverObjectCallback(Party party)
		{
			party.guts += party.next_guts_recover;
			party.next_guts_recover = 0;
		}

		public bool GutsRecoverObjectIsActive()
		{
			return this.guts_recover_object_.gameObject.activeSelf;
		}

		public void SpawnDropItemObject(Vector3 position, int kind)
		{
			Transform prefab = this.prefab_pool_.Spawn(this.drop_item_object_prefab_);
			if (prefab != null)
			{
				DropItemObject drop_item_object = prefab.GetComponent<DropItemObject>();
				this.drop_item_list_.AddLast(drop_item_object.node);
				drop_item_object.gameObject.SetActive(true);
				drop_item_object.Drop(position);
				Action on_get_drop_item = null;
				// The handler removes itself, records the card kind, updates the card count and
				// the item menu, and returns the object to the pool. Each drop therefore counts
				// once.
				on_get_drop_item = delegate()
				{
					drop_item_object.on_finish -= on_get_drop_item;
					this.player_data_.card_drop_type_.Add(kind);
					this.player_information_window_.SetCardNumber(this.player_data_.card_drop_type_.Count);
					this.menu_.item_menu.AddItemIcon(kind);
					drop_item_object.gameObject.SetActive(false);
					this.drop_item_list_.Remove(drop_item_object.node);
					prefab.transform.parent = this.prefab_pool_.transform;
					this.prefab_pool_.Despawn(prefab);
				};
				drop_item_object.on_finish += on_get_drop_item;
				// The item's sprite is a child of the pooled object and is destroyed on the same
				// finish event, so a reused object does not keep an old sprite.
				tk2dSprite tk2dSprite = this.CreateDropItemSprite(kind);
				if (tk2dSprite != null)
				{
					GameObject sprite_obj = tk2dSprite.gameObject;
					sprite_obj.layer = prefab.gameObject.layer;
					sprite_obj.transform.parent = prefab;
					sprite_obj.transform.localPosition = Vector3.zero;
					sprite_obj.transform.localScale = Vector3.one;
					Action on_finish = null;
					on_finish = delegate()
					{
						drop_item_object.on_finish -= on_finish;
						UnityEngine.Object.Destroy(sprite_obj);
					};
					drop_item_object.on_finish += on_finish;
				}
			}
		}

		public tk2dSprite CreateDropItemSprite(int kind)
		{
			tk2dSprite result = null;
			int sprite_id = 0;
			if (this.drop_item_sprite_ids_.TryGetValue(kind, out sprite_id))
			{
				GameObject sprite_object = new GameObject("Sprite");
				result = tk2dSprite.AddComponent(sprite_object, this.drop_item_sprite_collection_data_, sprite_id);
			}
			return result;
		}

		public void DropItemObjectGet()
		{
			// Every drop still on the field flies to the card counter's destination. Each one's
			// finish handler then records and despawns it.
			for (LinkedListNode<DropItemObject> linkedListNode = this.drop_item_list_.First; linkedListNode != null; linkedListNode = linkedListNode.Next)
			{
				linkedListNode.Value.Get(this.player_information_window_.drop_item_object_destination.position);
			}
		}

		public bool IsDropItemCoroutineRunning()
		{
			for (LinkedListNode<DropItemObject> linkedListNode = this.drop_item_list_.First; linkedListNode != null; linkedListNode = linkedListNode.Next)
			{
				if (linkedListNode.Value.coroutine_running)
				{
					return true;
				}
			}
			return false;
		}

		public void SetDropItemObjectsActive(bool active)
		{
			for (LinkedListNode<DropItemObject> linkedListNode = this.drop_item_list_.First; linkedListNode != null; linkedListNode = linkedListNode.Next)
			{
				linkedListNode.Value.gameObject.SetActive(active);
			}
		}

		public void AddGuren(int guren)
		{
			this.player_data_.coin_ += guren;
			this.player_information_window_.SetCoinNumber(this.player_data_.coin_);
		}

		public bool StartBattlePieceActionAutoTarget(Party party, BattlePieceData battle_piece_data, params object[] arguments)
		{
			Character playerTargetCharacter = null;
			// Outside strongest playoff, the player's chosen target wins. Otherwise, or when there
			// is none, the opponent with the lowest pending HP is chosen. With no target the piece
			// does not start and false is returned.
			if (!this.rule_data.strongest_playoff_)
			{
				playerTargetCharacter = this.GetPlayerTargetCharacter();
			}
			if (playerTargetCharacter == null)
			{
				playerTargetCharacter = this.GetNextTargetCharacter(party.opponent_party);
			}
			return playerTargetCharacter != null && this.StartBattlePieceAction(party, battle_piece_data, playerTargetCharacter, arguments);
		}

		public bool StartBattlePieceAction(Party party, BattlePieceData battle_piece_data, Character target, params object[] arguments)
		{
			UniLuaHelper.LuaThread luaThread = new UniLuaHelper.LuaThread(this.lua_.lua_state);
			this.lua_.lua_state.Pop(1);
			ILuaState lua_state = luaThread.lua_state;
			// The thread's stack becomes [Battle, BattlePieceActionCoroutine, actions table,
			// action for this id]. A missing action returns false, so pieces whose script failed
			// to load are refused.
			lua_state.GetGlobal("Battle");
			lua_state.GetField(-1, "BattlePieceActionCoroutine");
			lua_state.GetField(-2, "battle_piece_actions_");
			lua_state.PushInteger(battle_piece_data.id_);
			lua_state.GetTable(-2);
			bool result;
			if (lua_state.IsNil(-1))
			{
				result = false;
			}
			else
			{
				// Removing the actions table and then Battle leaves [coroutine, action]. The piece
				// wrapper, party, target and extra arguments are pushed after them.
				lua_state.Remove(-2);
				lua_state.Remove(-3);
				UniLuaHelper.Utility.PushInstance(lua_state, "ellania.Battle.Lua.BattlePieceData", new ellania.Battle.Lua.BattlePieceData(battle_piece_data));
				party.PushLuaTable(lua_state);
				target.PushLuaTable(lua_state);
				for (int i = 0; i < arguments.Length; i++)
				{
					UniLuaHelper.Utility.PushObject(lua_state, arguments[i]);
				}
				object[] results;
				// The coroutine receives 4 + extra arguments. With no extras that is 4: the
				// action, the data, the party and the target. A yield means the action continues
				// and is resumed from Update; a coroutine that finishes at once is simply not
				// kept.
				ThreadStatus threadStatus = luaThread.ResumeFromStack(out results, 0, 4 + arguments.Length);
				if (threadStatus == ThreadStatus.LUA_YIELD)
				{
					this.battle_piece_threads_.AddLast(luaThread);
				}
				result = true;
			}
			return result;
		}

		public void CheckBossWaveBattlePiece()
		{
			if (this.IsBossWave())
			{
				// The interval grows by one per check and stops at 10, which raises the spawn odds
				// the longer no energy appears.
				if (this.boss_wave_battle_piece_interval_ < 10)
				{
					this.boss_wave_battle_piece_interval_++;
				}
				int total_max_hp = 0;
				int total_hp = 0;
				Character[] characters = this.enemy_party_.characters;
				for (int i = 0; i < characters.Length; i++)
				{
					Character character = characters[i];
					if (character.is_valid)
					{
						total_max_hp += character.max_hp;
						total_hp += character.hp;
					}
				}
				// The cap grows with the damage dealt to the boss wave: 2 + floor((1 − hp/max) ×
				// 5), at most 5. At 50% HP that is 2 + 2 = 4, and at 0% it is 7, capped to 5.
				float hp_ratio = (float)total_hp / total_max_hp;
				int spawn_limit = 2 + Mathf.FloorToInt((1f - hp_ratio) * 5f);
				if (spawn_limit > 5)
				{
					spawn_limit = 5;
				}
				// A spawn counts only when the party actually produced energy. Only then does the
				// count rise and the interval reset.
				if (this.boss_wave_battle_piece_count_ < spawn_limit && this.random.Range(0, 10) < this.boss_wave_battle_piece_interval_)
				{
					if (this.player_party_.SpawnBattlePieceEnergyByAppli())
					{
						this.boss_wave_battle_piece_count_++;
						this.boss_wave_battle_piece_interval_ = 0;
					}
				}
			}
		}

		private void CheckBattlePieceButtonActive()
		{
			// This only ever switches the button off. Turning it back on is done elsewhere.
			if (!this.can_use_battle_piece)
			{
				this.player_party_information_window_.SetBattlePieceButtonActive(false);
			}
		}

		public void InitializeCharacter(Character character, CharacterData character_data, Party party)
		{
			character.transform.parent = party.transform;
			character.transform.localPosition = Vector3.zero;
			character.party = party;
			character.Initialize(this.lua_.lua_state);
			character.direction = party.direction;
			character.gameObject.SetActive(true);
			tk2dSpriteCollectionData sprite_collection_data = null;
			// The cut-in is optional and stays null for characters without one, such as enemies.
			// The character bundle must exist, and the indexer throws when Load did not request
			// that asset id.
			int key = character_data.character_id_;
			this.cutin_sprite_collection_data_.TryGetValue(key, out sprite_collection_data);
			character.SetData(character_data, this.character_asset_bundles_[character_data.asset_id_], sprite_collection_data);
		}

		public void SetAutoMode(bool auto_mode)
		{
			this.auto_mode_ = auto_mode;
			this.player_information_window_.SetAutoButtonActive(this.auto_mode_);
			this.player_information_window_.reset_auto_button.gameObject.SetActive(this.auto_mode_);
		}

		public void SetSpeedBoost(bool boost)
		{
			this.game_speed_boost_ = boost;
			this.player_information_window_.SetBoostButtonActive(this.game_speed_boost_);
			// Time.timeScale changes only when slow motion is not running. Otherwise the choice is
			// stored and applied when SetSlow(0) ends the slow period.
			if (this.game_speed_slow_time_ <= 0f)
			{
				Time.timeScale = ((!this.game_speed_boost_) ? 1f : 3f);
			}
		}

		public void SetSlow(float time)
		{
			this.game_speed_slow_time_ = time;
			// A positive time switches to the slow scale. Zero or less restores the normal scale,
			// or 3 when boost is on.
			if (this.game_speed_slow_time_ > 0f)
			{
				Time.timeScale = this.settings_.slow_time_scale_;
			}
			else
			{
				this.SetSpeedBoost(this.game_speed_boost_);
			}
		}

		public void Retire()
		{
			// Sets the flag and locks every input: menu, auto, boost, character buttons and the
			// guts icon. The FSM then gets the "RETIRE" event.
			this.retired_ = true;
			this.SetMenuEnabled(false);
			this.menu_.Close();
			this.SetAutoButtonEnabled(false);
			this.SetBoostButtonEnabled(false);
			PlayerCharacterInformationWindow[] characters = this.player_party_information_window_.characters;
			for (int i = 0; i < characters.Length; i++)
			{
				characters[i].SetButtonEnable(false);
			}
			this.player_party_information_window_.guts_gauge.SetIconActive(false);
			this.fsm_.SendEvent("RETIRE");
		}

		public void SetPvPResultData()
		{
			PvPResultData[] pvp_result_data_ = GameSystem.instance.game_data.pvp_result_data_;
			// Index 0 holds the player result and index 1 the enemy result. The retire flag is
			// copied back so the PvP flow can see it.
			this.player_party_.SetPvPResultData(pvp_result_data_[0]);
			this.enemy_party_.SetPvPResultData(pvp_result_data_[1]);
			GameSystem.instance.game_data.pvp_battle_retire = this.retired;
		}

		private void InitializeColliderMask()
		{
			this.collider_mask_ = new GameObject("ColliderMask");
			this.collider_mask_.SetActive(false);
			Transform mask_transform = this.collider_mask_.transform;
			mask_transform.parent = base.transform;
			mask_transform.localPosition = Vector3.zero;
			// One 10000×10000 box collider is placed on each of the two layers. The object stays
			// inactive until a dialog opens; then it sits at the fade's position so taps hit it
			// rather than what lies behind.
			string[] layer_names = new string[]
			{
				"Default",
				"UI"
			};
			for (int i = 0; i < layer_names.Length; i++)
			{
				string name = layer_names[i];
				GameObject layer_object = new GameObject(name);
				layer_object.layer = LayerMask.NameToLayer(name);
				Transform child_transform = layer_object.transform;
				child_transform.parent = mask_transform;
				child_transform.localPosition = Vector3.zero;
				BoxCollider2D boxCollider2D = layer_object.AddComponent<BoxCollider2D>();
				boxCollider2D.center = Vector2.zero;
				boxCollider2D.size = new Vector2(10000f, 10000f);
			}
		}

		private RuleData GetBattleInformationRuleData(BattleInformation battle_information)
		{
			RuleData ruleData = RuleData.New();
			ruleData.turn_limit_ = battle_information.rule_timelimit;
			// Any non-zero value counts as true.
			ruleData.initial_gauge_max_ = (battle_information.is_init_skill_gauge_full != 0);
			return ruleData;
		}

		private PartyData GetBattleInformationPartyData(BattleCharacterData[] battle_character_data, MasterStorage master_storage)
		{
			PartyData partyData = PartyData.New();
			// A party always has 6 slots. position_idx is clamped to 0–5, so 7 lands in slot 5, a
			// later character at the same slot replaces an earlier one, and unfilled slots stay
			// null.
			partyData.characters_ = new CharacterData[6];
			CharacterData[] characters = partyData.characters_;
			bool boss_flag = false;
			for (int i = 0; i < battle_character_data.Length; i++)
			{
				int slot = Mathf.Clamp(battle_character_data[i].position_idx, 0, 5);
				CharacterData characterData = this.GetBattleInformationCharacterData(battle_character_data[i], master_storage);
				// The party counts as a boss wave when any member is a boss.
				boss_flag |= characterData.boss_flag_;
				characters[slot] = characterData;
			}
			partyData.boss_flag_ = boss_flag;
			return partyData;
		}

		private CharacterData GetBattleInformationCharacterData(BattleCharacterData battle_character_data, MasterStorage master_storage)
		{
			CharacterData characterData = CharacterData.New();
			characterData.character_id_ = battle_character_data.base_id;
			characterData.asset_id_ = battle_character_data.sd_chara_id;
			characterData.character_name_ = battle_character_data.name;
			characterData.character_class_ = (CharacterClass)battle_character_data.style;
			characterData.sex_ = (CharacterSex)battle_character_data.gender;
			characterData.group_ = (CharacterGroup)battle_character_data.legion;
			characterData.hp_ = battle_character_data.hp;
			characterData.attack_ = battle_character_data.atk;
			characterData.defense_ = battle_character_data.def;
			characterData.recover_ = battle_character_data.rec;
			characterData.guts_ = battle_character_data.guts;
			SkillBase skill = master_storage.getSkill(battle_character_data.skill_id);
			// Skill fields stay at their defaults when the skill id is not in master storage.
			if (skill != null)
			{
				characterData.ParseSkillName(skill.name);
				characterData.source_skill_name_ = skill.name;
				characterData.skill_cost_ = skill.skill_cost;
				characterData.skill_description_ = skill.text;
			}
			characterData.skill_level_ = battle_character_data.skill_lv;
			if (battle_character_data.ability_list != null)
			{
				// The array keeps the source length. Null entries, and abilities missing from
				// master storage, leave null slots.
				characterData.abilitys_ = new AbilityData[battle_character_data.ability_list.Length];
				for (int i = 0; i < battle_character_data.ability_list.Length; i++)
				{
					if (battle_character_data.ability_list[i] != null)
					{
						characterData.abilitys_[i] = this.GetBattleInformationAbilityData(master_storage, battle_character_data.ability_list[i].ability_id, battle_character_data.ability_list[i].ability_level);
					}
				}
			}
			// Sizes below 1 are raised to 1; for example, 0 becomes 1.
			characterData.size_x_ = Mathf.Max(battle_character_data.size_x, 1);
			characterData.size_y_ = Mathf.Max(battle_character_data.size_y, 1);
			characterData.rarity_ = 0;
			characterData.friendship_level_ = 0;
			if (battle_character_data.drop_type != null)
			{
				characterData.drop_type_ = new int[battle_character_data.drop_type.Length];
				for (int j = 0; j < battle_character_data.drop_type.Length; j++)
				{
					characterData.drop_type_[j] = battle_character_data.drop_type[j];
				}
			}
			characterData.guren_ = battle_character_data.gold;
			characterData.boss_flag_ = (battle_character_data.boss != 0);
			characterData.ai_name_ = battle_character_data.ai_name;
			return characterData;
		}

		private AbilityData GetBattleInformationAbilityData(MasterStorage master_storage, int ability_id, int ability_level)
		{
			AbilityData result = null;
			AbilityBase ability = master_storage.getAbility(ability_id);
			if (ability != null)
			{
				result = AbilityData.New();
				result.condition_type_ = (AbilityData.ConditionType)ability.trigger_type;
				result.condition_parameter_ = ability.trigger_condition;
				// Only as many effects as both the fixed effects_ array and the master data
				// provide are filled.
				int effect_count = Mathf.Min(result.effects_.Length, ability.effect.Length);
				for (int i = 0; i < effect_count; i++)
				{
					AbilityData.Effect effect = new AbilityData.Effect();
					AbilityEffectBase abilityEffectBase = ability.effect[i];
					if (abilityEffectBase.level_data.Length > 0)
					{
						// Ability levels start at 1 and are clamped to the table. Level 0 uses
						// entry 0, and level 9 with 5 entries uses entry 4. Effects without level
						// data are stored with default values.
						AbilityEffectLevelData abilityEffectLevelData = abilityEffectBase.level_data[Mathf.Clamp(ability_level - 1, 0, abilityEffectBase.level_data.Length - 1)];
						effect.trigger_probability_ = abilityEffectLevelData.probability;
						effect.type_ = (AbilityData.EffectType)abilityEffectBase.effect_type;
						int parameter_count = Mathf.Min(effect.parameters_.Length, abilityEffectLevelData.param.Length);
						for (int j = 0; j < parameter_count; j++)
						{
							effect.parameters_[j] = abilityEffectLevelData.param[j];
						}
					}
					result.effects_[i] = effect;
				}
			}
			return result;
		}

		private WaveData GetBattleInformationWaveData(EnemyWave[] enemy_wave, MasterStorage master_storage)
		{
			WaveData waveData = WaveData.New();
			waveData.partys_ = new PartyData[enemy_wave.Length];
			for (int i = 0; i < enemy_wave.Length; i++)
			{
				waveData.partys_[i] = this.GetBattleInformationPartyData(enemy_wave[i].enemy, master_storage);
			}
			return waveData;
		}

		private BattlePieceData GetBattleInformationBattlePieceData(MasterStorage master_storage, BattlepieceBattleData battle_piece_battle_data)
		{
			BattlePieceData result = null;
			// Null is returned when the id is unknown to master storage, so battle-piece arrays
			// can hold null entries. AddBattlePieceId skips those.
			BattlepieceBase battlepiece = master_storage.getBattlepiece(battle_piece_battle_data.battlepiece_id);
			if (battlepiece != null)
			{
				result = BattlePieceData.New();
				result.id_ = battle_piece_battle_data.battlepiece_id;
				result.icon_type_ = battlepiece.icon_type;
				result.name_ = battlepiece.name;
				result.level_ = battle_piece_battle_data.level;
				result.description_ = battlepiece.text;
				result.probability_ = battlepiece.rate;
				result.effect_value_ = battle_piece_battle_data.param;
				result.usage_ = battlepiece.effect_timing;
			}
			return result;
		}

		private RuleData GetTournamentBattleInformationRuleData(TournamentBattleInformation tournament_battle_information)
		{
			RuleData ruleData = RuleData.New();
			ruleData.turn_limit_ = tournament_battle_information.rule_timelimit;
			// The tournament supplies its own seed, so Initialize does not replace it with the
			// tick count.
			ruleData.random_seed_override_ = true;
			ruleData.random_seed_ = tournament_battle_information.rand_seed;
			return ruleData;
		}

		private PartyData GetTournamentBattleInformationParty(TournamentEntryData entry_data, MasterStorage master_storage)
		{
			PartyData partyData = PartyData.New();
			CharacterData[] characters = new CharacterData[6];
			for (int i = 0; i < entry_data.party.Length; i++)
			{
				BattleCharacterData battle_character_data = entry_data.party[i];
				CharacterData characterData = this.GetBattleInformationCharacterData(battle_character_data, master_storage);
				// attack_order is read at the same index as party, so the two arrays must be in
				// step.
				characterData.action_order_ = entry_data.attack_order[i];
				int target_method = 0;
				// A numeric ai_name is used as the target method. Any other value gives the enum's
				// default.
				bool is_number = int.TryParse(characterData.ai_name_, out target_method);
				characterData.target_method_ = ((!is_number) ? default(CharacterData.TargetMethod) : ((CharacterData.TargetMethod)target_method));
				int slot = Mathf.Clamp(battle_character_data.position_idx, 0, 5);
				characters[slot] = characterData;
			}
			partyData.characters_ = characters;
			BattlePieceData[] battle_pieces = new BattlePieceData[entry_data.battlepiece.Length];
			for (int j = 0; j < battle_pieces.Length; j++)
			{
				battle_pieces[j] = this.GetBattleInformationBattlePieceData(master_storage, entry_data.battlepiece[j]);
			}
			partyData.battle_piece_data_ = battle_pieces;
			partyData.use_skill_guts_ = entry_data.connect_limit;
			return partyData;
		}

		private void LoadBackgroundAssetBundle(int id)
		{
			this.background_asset_bundle_ = AssetBundleLoader2.Load("battle/backgrounds/battle_background_" + id + ".png");
		}

		private void LoadBackgroundMusicAssetBundles()
		{
			this.background_music_asset_bundles_ = new AssetBundleInterface[this.background_music_names_.names_.Length];
			for (int i = 0; i < this.background_music_names_.names_.Length; i++)
			{
				if (!string.IsNullOrEmpty(this.background_music_names_.names_[i]))
				{
					this.background_music_asset_bundles_[i] = AssetBundleLoader2.Load("bgm/" + this.background_music_names_.names_[i] + ".mp3");
				}
			}
		}

		private void LoadCharacterAssetBundles(int[] ids)
		{
			this.character_asset_bundles_ = new Dictionary<int, AssetBundleInterface>();
			foreach (int id in ids)
			{
				this.LoadCharacterAssetBundle(id);
			}
		}

		private void LoadCharacterAssetBundle(int id)
		{
			this.character_asset_bundles_.Add(id, AssetBundleLoader2.Load("battle/characters/" + CharacterData.GetAssetIdString(id)));
		}

		private void LoadCharacterCutinAssetBundles(int[] ids)
		{
			this.character_cutin_asset_bundles_ = new Dictionary<int, AssetBundleInterface>();
			foreach (int id in ids)
			{
				this.LoadCharacterCutinAssetBundle(id);
			}
		}

		private void LoadCharacterCutinAssetBundle(int id)
		{
			this.character_cutin_asset_bundles_.Add(id, AssetBundleLoader2.Load("adv/characters/adv" + CharacterData.GetCharacterIdString(id) + ".pvr"));
		}

		private void LoadIconAssetBundle()
		{
			this.icon_asset_bundle_ = AssetBundleLoader2.Load("icons.pack");
			AssetBundleHolder2 assetBundleHolder = this.icon_asset_bundle_ as AssetBundleHolder2;
			if (assetBundleHolder != null)
			{
				assetBundleHolder.root_path = "Assets/Bundles/icon/Icon Data/";
			}
		}

		private void LoadBattlePieceAssetBundles(int[] ids)
		{
			this.battle_piece_asset_bundles_ = new Dictionary<int, AssetBundleInterface>();
			foreach (int id in ids)
			{
				this.LoadBattlePieceAssetBundle(id);
			}
		}

		private void LoadBattlePieceAssetBundle(int id)
		{
			this.battle_piece_asset_bundles_.Add(id, AssetBundleLoader2.Load("battle/battlepiece/battlepiece_" + id));
		}

		private void UnloadAssetBundles()
		{
			// Every field is null-checked and nulled after disposal, so a second call disposes
			// nothing.
			if (this.background_asset_bundle_ != null)
			{
				this.background_asset_bundle_.Dispose();
				this.background_asset_bundle_ = null;
			}
			if (this.background_music_asset_bundles_ != null)
			{
				for (int i = 0; i < this.background_music_asset_bundles_.Length; i++)
				{
					if (this.background_music_asset_bundles_[i] != null)
					{
						this.background_music_asset_bundles_[i].Dispose();
						this.background_music_asset_bundles_[i] = null;
					}
				}
				this.background_music_asset_bundles_ = null;
			}
			if (this.character_asset_bundles_ != null)
			{
				foreach (AssetBundleInterface assetBundleInterface in this.character_asset_bundles_.Values)
				{
					if (assetBundleInterface != null)
					{
						assetBundleInterface.Dispose();
					}
				}
				this.character_asset_bundles_ = null;
			}
			if (this.character_cutin_asset_bundles_ != null)
			{
				foreach (AssetBundleInterface assetBundleInterface in this.character_cutin_asset_bundles_.Values)
				{
					if (assetBundleInterface != null)
					{
						assetBundleInterface.Dispose();
					}
				}
				this.character_cutin_asset_bundles_ = null;
			}
			if (this.icon_asset_bundle_ != null)
			{
				this.icon_asset_bundle_.Dispose();
				this.icon_asset_bundle_ = null;
			}
			if (this.battle_piece_asset_bundles_ != null)
			{
				foreach (AssetBundleInterface assetBundleInterface in this.battle_piece_asset_bundles_.Values)
				{
					if (assetBundleInterface != null)
					{
						assetBundleInterface.Dispose();
					}
				}
				this.battle_piece_asset_bundles_ = null;
			}
		}

		private void SetupBackground()
		{
			Transform background_transform = this.background_object_.transform;
			// Builds a sprite collection from the whole texture at one pixel per unit with a
			// centred anchor, then shows it as sprite 0 under the background object.
			Texture2D texture2D = this.background_asset_bundle_.mainAsset as Texture2D;
			tk2dSpriteCollectionData tk2dSpriteCollectionData = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(texture2D, tk2dSpriteCollectionSize.PixelsPerMeter(1f), new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(texture2D.width * 0.5f, texture2D.height * 0.5f));
			Transform collection_transform = tk2dSpriteCollectionData.transform;
			collection_transform.parent = background_transform;
			collection_transform.localPosition = Vector3.zero;
			GameObject sprite_object = new GameObject("Sprite");
			Transform sprite_transform = sprite_object.transform;
			sprite_transform.parent = background_transform;
			sprite_transform.localPosition = Vector3.zero;
			this.background_sprite_ = tk2dSprite.AddComponent(sprite_object, tk2dSpriteCollectionData, 0);
			// The bundle is released once the sprite has been built from the texture.
			if (this.background_asset_bundle_ != null)
			{
				this.background_asset_bundle_.Dispose();
				this.background_asset_bundle_ = null;
			}
		}

		private void SetupBackgroundMusic()
		{
			this.background_music_ = new AudioClip[this.background_music_asset_bundles_.Length];
			for (int i = 0; i < this.background_music_asset_bundles_.Length; i++)
			{
				// Clips keep their name indices. Empty names leave null clips, which PlayBgm
				// ignores.
				if (this.background_music_asset_bundles_[i] != null)
				{
					this.background_music_[i] = (this.background_music_asset_bundles_[i].mainAsset as AudioClip);
					this.background_music_asset_bundles_[i].Dispose();
					this.background_music_asset_bundles_[i] = null;
				}
			}
		}

		private void SetupCharacterCutin()
		{
			this.cutin_sprite_collection_data_root_ = new GameObject("CutinSpriteCollectionDataRoot");
			Transform root_transform = this.cutin_sprite_collection_data_root_.transform;
			root_transform.parent = base.transform;
			root_transform.localPosition = Vector3.zero;
			this.cutin_sprite_collection_data_ = new Dictionary<int, tk2dSpriteCollectionData>();
			// Cut-ins are keyed by character id. Bundles without a texture get no entry, and
			// InitializeCharacter then passes null for them.
			foreach (KeyValuePair<int, AssetBundleInterface> keyValuePair in this.character_cutin_asset_bundles_)
			{
				Texture2D texture2D = keyValuePair.Value.mainAsset as Texture2D;
				if (texture2D != null)
				{
					tk2dSpriteCollectionData sprite_collection = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(texture2D, tk2dSpriteCollectionSize.PixelsPerMeter(1f), new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(texture2D.width * 0.5f, texture2D.height * 0.5f));
					sprite_collection.transform.parent = root_transform;
					this.cutin_sprite_collection_data_.Add(keyValuePair.Key, sprite_collection);
				}
			}
		}

		private void SetupIcon()
		{
			// The icon collection comes from the "Icon" prefab in the bundle. The bundle is
			// disposed right after and the collection reference is kept.
			this.icon_sprite_collection_data_ = (this.icon_asset_bundle_.Load("Icon") as GameObject).GetComponent<tk2dSpriteCollectionData>();
			if (this.icon_asset_bundle_ != null)
			{
				this.icon_asset_bundle_.Dispose();
				this.icon_asset_bundle_ = null;
			}
		}

		private void SetupBattlePiece()
		{
			this.SetupBattlePieceLuaFunction();
		}

		private void SetupBattlePieceLuaFunction()
		{
			string name_with_ext = "action.lua";
			List<int> script_ids = new List<int>();
			ILuaState lua_state = this.lua_.lua_state;
			// Stack plan: Battle and a new table are pushed. Each good script adds table[id] =
			// function, and the table is stored as Battle.battle_piece_actions_. SetTop(top) then
			// removes Battle, so the stack ends at its starting height.
			int top = lua_state.GetTop();
			lua_state.GetGlobal("Battle");
			lua_state.NewTable();
			foreach (KeyValuePair<int, AssetBundleInterface> keyValuePair in this.battle_piece_asset_bundles_)
			{
				string chunkname = keyValuePair.Key.ToString() + "/" + name_with_ext;
				TextAsset textAsset = keyValuePair.Value.Load(name_with_ext) as TextAsset;
				if (textAsset != null && textAsset.text != null)
				{
					int piece_top = lua_state.GetTop();
					lua_state.PushInteger(keyValuePair.Key);
					// On success the id and the loaded function sit on top, and SetTable(-3)
					// stores them in the table. On failure SetTop discards whatever was pushed for
					// this piece and the id is left out of the valid list.
					string error_message = ActionScriptUtility.LoadLuaFunctionWithNewEnvTable(lua_state, textAsset.text, chunkname);
					if (error_message != null)
					{
                        Debug.LogError("SetupBattlePieceLuaFunction() error: " + error_message);
						lua_state.SetTop(piece_top);
					}
					else
					{
						lua_state.SetTable(-3);
						script_ids.Add(keyValuePair.Key);
					}
				}
				else
				{
                    Debug.LogWarning("SetupBattlePieceLuaFunction() error: Can't file open." + chunkname);
				}
			}
			lua_state.SetField(-2, "battle_piece_actions_");
			lua_state.SetTop(top);
			this.valid_battle_piece_script_ids_ = script_ids.ToArray();
		}

		private void SetupEffect()
		{
			// Effect prefab lists from every character and battle-piece bundle are added to the
			// effect pool. Bundles without an "effect" list are skipped.
			foreach (AssetBundleInterface assetBundleInterface in this.character_asset_bundles_.Values)
			{
				this.SetupEffect(assetBundleInterface.Load("effect", typeof(EffectPrefabList)) as EffectPrefabList);
			}
			foreach (AssetBundleInterface assetBundleInterface in this.battle_piece_asset_bundles_.Values)
			{
				this.SetupEffect(assetBundleInterface.Load("effect", typeof(EffectPrefabList)) as EffectPrefabList);
			}
		}

		private void SetupEffect(EffectPrefabList effect_prefab_list)
		{
			if (effect_prefab_list != null)
			{
				GameObject[] effects = effect_prefab_list.effects_;
				for (int i = 0; i < effects.Length; i++)
				{
					GameObject effect_prefab = effects[i];
					this.effect_pool_.AddEffectPrefab(effect_prefab);
				}
			}
		}

		private void UpdateBattlePiece(float delta_time)
		{
			// The next node is read before resuming, so a finished thread can be removed without
			// breaking the walk. Each thread receives the step length as its resume argument.
			LinkedListNode<UniLuaHelper.LuaThread> node = this.battle_piece_threads_.First;
			while (node != null)
			{
				LinkedListNode<UniLuaHelper.LuaThread> current = node;
				node = node.Next;
				UniLuaHelper.LuaThread thread = current.Value;
				thread.Resume(new object[]
				{
					delta_time
				});
				if (!thread.is_running)
				{
					this.battle_piece_threads_.Remove(current);
				}
			}
		}

		private void ApplyPartyData()
		{
			// Uses the bundles and cut-ins loaded earlier and the script ids from
			// SetupBattlePiece. The player party gets its start-of-battle hook once; the enemy
			// party gets one per wave in SetWave.
			this.player_party_.SetData(this.player_party_data_, this.character_asset_bundles_, this.cutin_sprite_collection_data_);
			this.player_party_.SetValidBattlePieceIndices(this.valid_battle_piece_script_ids_);
			this.player_party_.OnStartOfBattle();
		}

		private void SetWave(int wave_index)
		{
			this.enemy_wave_index_ = wave_index;
			this.enemy_party_.SetData(this.enemy_wave_data_.partys_[this.enemy_wave_index_], this.character_asset_bundles_, this.cutin_sprite_collection_data_);
			this.enemy_party_.SetValidBattlePieceIndices(this.valid_battle_piece_script_ids_);
			// The boss track plays on boss waves. PlayBgm skips a clip that is already playing, so
			// consecutive waves with the same music do not restart it.
			this.PlayBgm(this.background_music_[(!this.IsBossWave()) ? (int)BgmIndex.kNormal : (int)BgmIndex.kBoss]);
			// The displayed wave number is 1-based: index 0 of 3 shows as 1/3.
			int wave_number = 1 + this.enemy_wave_index_;
			int wave_count = this.enemy_wave_data_.partys_.Length;
			this.player_information_window_.SetWaveNumber(wave_number, wave_count);
			this.enemy_party_.OnStartOfBattle();
			// Boss battle-piece counters start over on every wave.
			this.boss_wave_battle_piece_count_ = 0;
			this.boss_wave_battle_piece_interval_ = 0;
			this.SetRaidBossHp();
		}

		private void SetRaidBossHp()
		{
			// Only the last wave of a raid battle is changed. Each boss there takes its HP from
			// the raid boss data passed as the scene parameter.
			if (!this.IsLastWave())
			{
				return;
			}
			if (!this.rule_data_.raid_)
			{
				return;
			}
			Character[] characters = this.enemy_party.characters;
			for (int i = 0; i < characters.Length; i++)
			{
				Character character = characters[i];
				if (!(character.data == null))
				{
					if (character.data.boss_flag_)
					{
						ellania.RaidBoss.CustomRaidBossData customRaidBossData = (ellania.RaidBoss.CustomRaidBossData)GameSystem.scene_manager.getParameter();
						character.hp = customRaidBossData.raid_boss_data_.raid_boss_hp;
					}
				}
			}
		}

		private void CheckStrongestPlayoffFirstParty()
		{
			int player_guts = BattleScene.GetTotalCharacterGuts(this.player_party_);
			int enemy_guts = BattleScene.GetTotalCharacterGuts(this.enemy_party_);
			// Each side's total is the sum of its valid characters' guts. The side with more moves
			// first, and a tie goes to the player.
			this.first_party_left_ = (player_guts >= enemy_guts);
		}

		private static int GetTotalCharacterGuts(Party party)
		{
			int total_guts = 0;
			Character[] characters = party.characters;
			for (int i = 0; i < characters.Length; i++)
			{
				Character character = characters[i];
				if (character.is_valid)
				{
					total_guts += character.guts;
				}
			}
			return total_guts;
		}

		private void Update()
		{
			// Game logic advances in fixed steps. deltaTime is scaled by Time.timeScale, so boost
			// runs more steps per real second. If one_frame_time_ were 0.02 and 0.05 had built up,
			// two steps would run and 0.01 would carry over.
			this.update_timer_ += Time.deltaTime;
			float step = this.settings_.one_frame_time_;
			if (this.game_speed_slow_time_ > 0f)
			{
				// During slow motion each step is shortened by the slow scale as well. A step of
				// zero or less falls back to 1 so the loop always ends.
				step *= this.settings_.slow_time_scale_;
			}
			if (step <= 0f)
			{
				step = 1f;
			}
			while (this.update_timer_ >= step)
			{
				this.update_timer_ -= step;
				this.player_party_.OnUpdate(step);
				if (this.pursuit_character_ != null)
				{
					this.pursuit_character_.OnUpdate(step);
				}
				this.enemy_party_.OnUpdate(step);
				this.UpdateBattlePiece(step);
				this.manual_updater_.Update(step);
			}
			// The slow period counts down in real time, because timeScale is itself lowered. When
			// it runs out, SetSlow(0) restores normal speed or boost.
			if (this.game_speed_slow_time_ > 0f)
			{
				this.game_speed_slow_time_ -= Time.unscaledDeltaTime;
				if (this.game_speed_slow_time_ <= 0f)
				{
					this.SetSlow(0f);
				}
			}
		}

		private void OnDestroy()
		{
			this.UnloadAssetBundles();
			// Time.timeScale is global, so it is put back to 1 before leaving. The auto-target
			// choice is saved for the next battle.
			this.SetSlow(0f);
			this.SetSpeedBoost(false);
			GameSystem.instance.game_data.battle_auto_target_ = this.auto_target_;
			if (BattleScene.instance_ == this)
			{
				BattleScene.instance_ = null;
			}
		}

		private void OnClickAutoButton()
		{
			this.PlaySe("select");
			this.SetAutoMode(!this.auto_mode_);
		}

		private void OnClickBoostButton()
		{
			this.PlaySe("select");
			this.SetSpeedBoost(!this.game_speed_boost_);
		}

		private void OnClickMenuButton()
		{
			this.PlaySe("select");
			this.menu_.Open();
		}

		private void OnAndroidBackKey()
		{
			// Back-key priority: the override action first, then the close button of the open
			// dialog, then the menu, but only while the menu button is enabled.
			if (this.back_key_action_override_ != null)
			{
				this.back_key_action_override_();
			}
			else if (this.last_open_window_ != null)
			{
				this.last_open_window_.ButtonClick(this.close_button_index_);
			}
			else if (this.player_information_window_.menu_button.enabled)
			{
				this.menu_.OnAndroidBackKey();
			}
		}

		private void OnDialogWindowOpen()
		{
			// The dimming fade moves to z −20 and goes to half alpha over 0.5 seconds. The
			// collider mask moves to the same place and is switched on.
			this.fade_.transform.localPosition = new Vector3(0f, 0f, -20f);
			this.fade_.FadeAlphaTo(0.5f, 0.5f);
			this.collider_mask_.transform.localPosition = this.fade_.transform.localPosition;
			this.collider_mask_.SetActive(true);
		}

		private void OnDialogWindowClose()
		{
			this.fade_.Fadein(0.5f);
			this.collider_mask_.SetActive(false);
		}

		private void SetLastOpenWindow(ConfirmationWindow window, int close_button_index)
		{
			this.last_open_window_ = window;
			this.close_button_index_ = close_button_index;
		}

		private void ResetLastOpenWindow()
		{
			this.last_open_window_ = null;
			// -1 marks that no window is open. OnAndroidBackKey checks the window, not this index.
			this.close_button_index_ = -1;
		}

		private void OnDeadPlayerTargetCharacter()
		{
			// A revived or still-living target is kept. A dead one is replaced with the living
			// enemy that has the lowest HP, or with null when none is left.
			if (this.player_target_character_ != null && !this.player_target_character_.is_alive)
			{
				this.SetPlayerTargetCharacter(this.GetDefaultPlayerTargetCharacter());
			}
		}

		public static BattleScene instance
		{
			get
			{
				// Looks up the GameObject named "Battle" on first use and caches its BattleScene.
				if (BattleScene.instance_ == null)
				{
					BattleScene.instance_ = (GameObject.Find("Battle").GetComponent<BattleScene>());
				}
				return BattleScene.instance_;
			}
		}

		/// <summary>
		/// Indices into both the BGM name list and the loaded clip array. SetWave uses kNormal and
		/// kBoss.
		/// </summary>
		private enum BgmIndex
		{
			kNormal,
			kBoss,
			kResult,
			kMax
		}
	}
}
