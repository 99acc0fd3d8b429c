using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UniLua;
using UniLuaHelper;
using ellania.Battle.Lua;

namespace ellania.Battle
{
	/////////////////////////////////////////////////////////////////////
	// 戦闘中のキャラクタークラス
	/////////////////////////////////////////////////////////////////////
	public partial class Character : CharacterVisualObject
	{
		/////////////////////////////////////////////////////////////////////
		// ダメージ振動時間
		private const float kDamageVibrateTime = 0.3f;

		// ダメージ振動サイズ
		private const float kDamageVibrateSize = 10.0f;

		// ダメージ浮き上がる高さ
		private const float kDamageFloatHeight = 10.0f;

		/////////////////////////////////////////////////////////////////////
		// 所属しているパーティー
		private Party party_ = null;

		// パーティー内での位置
		private int party_position_ = 0;

		// 全体攻撃フラグ
		private int party_area_flag_ = 0;

		// モーション名
		private string idle_animation_name_ = string.Empty;
		/// <summary>
		/// Played by Damage when no script is running, and compared by OnSpriteAnimationComplted to
		/// return to idle; SetData resets both names to "idle" and "damage".
		/// </summary>
		private string damage_animation_name_ = string.Empty;

		// 行動
		protected LuaTable lua_table_ = null;
		/// <summary>
		/// Non-null only while an action coroutine is suspended: StartActionLuaFunction stores it
		/// when the first resume yields, and OnUpdate clears it once the thread stops running.
		/// </summary>
		private LuaThread lua_thread_ = null;

		// UIアイテム
		private tk2dUIItem ui_item_ = null;

		// 長押し
		private UILongTap ui_long_tap_;

		// プレファブのコリジョン
		private BoxCollider2D prefab_collider_ = null;

		// 個人エフェクト
		private EffectPool effect_pool_ = null;

		/////////////////////////////////////////////////////////////////////
		// キャラクターデータ
		protected CharacterData data_;

		// アセットバンドル
		protected AssetBundleInterface asset_bundle_;

		// カットインスプライトコレクション
		private tk2dSpriteCollectionData cutin_sprite_collection_;

		/////////////////////////////////////////////////////////////////////
		// パラメータ
		private int max_hp_;
		/// <summary>
		/// Kept within 0..max_hp_ by SetHp; reaching 0 does not clear is_alive_ by itself, which
		/// only UnlockCheck does during battle.
		/// </summary>
		private int hp_;

		// 攻撃力
		private int power_;

		// 防御力
		private int defense_;

		// スキル回復力
		private int recovery_;

		// 根性
		private int guts_;

		// スキルコスト
		private int skill_cost_;

		// キャラクターエフェクト
		private CharacterEffect character_effect_ = null;

		// バッファーリスト
		private CharacterBuffer[] buffer_list_;

		// バッファー数
		private int buffer_count_;

		// バッファー効果対象キャラクター
		private Character buffer_target_character_ = null;

		// バリアのポイント
		private int armor_point_;

		// 能力
		private CharacterAbility[] abilitys_;

		/////////////////////////////////////////////////////////////////////
		// 生存フラグ
		private bool is_alive_;

		// 死亡コルーチン
		private IEnumerator dead_coroutine_ = null;

		/////////////////////////////////////////////////////////////////////
		// 低ＨＰフラグ
		private bool is_low_hp_;
		/// <summary>
		/// Raised by CheckLowHp on entering the low-HP state and cleared at every end of turn and
		/// in OnDead, so readers see it for at most one turn.
		/// </summary>
		private bool play_low_hp_voice_;

		// 行動フラグ
		private bool acted_;

		// 技フラグ
		private bool wait_;

		// ドロップアイテムを落とし中
		private bool is_droping_;

		// 現在攻撃対象
		private Character current_target_;

		// 前回攻撃対象
		private Character last_target_;

		// 最終攻撃者
		private Character last_attacker_ = null;

		// 合体攻撃時間
		private float cooperation_attack_timer_ = 0.0f;

		// このターンの推定ダメージリスト
		private LinkedList<ImaginaryDamageData> imaginary_damage_data_ = null;
		/// <summary>
		/// Running sum of every damage field in imaginary_damage_data_; every method that edits the
		/// list adjusts this sum in the same step so imaginary_damaged_hp stays consistent.
		/// </summary>
		private int imaginary_damage_ = 0;

		// トータルダメージリスト
		private LinkedList<TotalDamageData> total_damage_data_ = null;
		private Character total_damage_last_source_ = null;

		// ✕✕連目のげんこつ
		private int caltavan_chain_ = 0;

		// ノックアウト確立
		private CharacterKnockoutFactor knockout_factor_;

		// ロックカウント
		private int lock_count_ = 0;

		// ロックリスト
		private List<Character> lock_list_;

		// ダメージ振動用タイマー
		private float damage_vibrate_timer_ = 0f;

		// ダメージ振動方向
		private bool damage_vibrate_direction_ = false;

		// 特徴の色
		private Color characteristic_color_ = Color.white; 

		// 生成したキャラクタービジュアルオブジェクトリスト
		private LinkedList<CharacterVisualObject> created_character_visual_list_;

		// ボスエフェクト
		private EffectObject[] boss_effects_ = null;
		
		/////////////////////////////////////////////////////////////////////
		// イベント
		public event Action on_change_max_hp;
		/// <summary>
		/// Raised by SetHp only when the clamped value really differs from the old HP.
		/// </summary>
		public event Action on_change_hp;
		public event Action on_change_skill_cost;
		public event Action on_change_buffer;
		/// <summary>
		/// Raised on the attacking character, not the victim, with the damage it just dealt; Damage
		/// calls it through the source's OnAttacked.
		/// </summary>
		public event Action<int> on_attacked;
		/// <summary>
		/// Raised from OnDead after the party is notified; SetBufferTargetCharacter subscribes to
		/// it to drop a forced-target buffer.
		/// </summary>
		public event Action on_dead;
		/// <summary>
		/// Raised from OnUpdate after the Lua thread stops and the visuals it created have been
		/// destroyed.
		/// </summary>
		public event Action on_end_of_script;

		/// <summary>
		/// Plain setter; it must be assigned before party_position, whose setter asks the party for
		/// the 2D position.
		/// </summary>
		public Party party {
			get { return this.party_; }
			set { this.party_ = value; }
		}

		/// <summary>
		/// The setter rebuilds party_area_flag_ and position_2d, so data_ and party must already be
		/// set.
		/// </summary>
		public int party_position {
			get { return this.party_position_; }
			set { SetPartyPosition(value); }
		}

		/// <summary>
		/// Bitmask of grid cells the character covers, built in SetPartyPosition and read by
		/// CheckBlock.
		/// </summary>
		public int party_area_flag {
			get { return this.party_area_flag_; }
		}

		public string idle_animation_name
		{
			set { this.idle_animation_name_ = value; }
		}

		public string damage_animation_name
		{
			set { this.damage_animation_name_ = value; }
		}

		public CharacterData data
		{
			get { return this.data_; }
		}

		public tk2dSpriteCollectionData cutin_sprite_collection
		{
			get { return this.cutin_sprite_collection_; }
		}

		/// <summary>
		/// True while an action script is suspended between frames; Damage checks it to avoid
		/// overriding the script's animation.
		/// </summary>
		public bool is_script_running {
			get { return this.lua_thread_ != null; }
		}

		public virtual int max_hp {
			get { return (this.max_hp_); }
		}

		/// <summary>
		/// Writes go through SetHp, so the stored value is clamped to 0..max_hp_ and change events
		/// fire only on a real change.
		/// </summary>
		public virtual int hp {
			get { return (this.hp_); }
			set { SetHp(value); }
		}

		public int power {
			get { return (this.power_); }
		}
		
		public int defense {
			get { return (this.defense_); }
		}
		
		public int recovery {
			get { return (this.recovery_); }
		}

		public int guts {
			get { return (this.guts_); }
		}

		public int skill_cost {
			get { return (this.skill_cost_); }
		}

		public CharacterEffect character_effect {
			get { return (this.character_effect_); }
		}

		/// <summary>
		/// These getters read the current value of modifiers held in character_effect_, which
		/// exists only after Initialize.
		/// </summary>
		public float send_damage_rate {
			get { return (this.character_effect_.send_damage_rate.value); }
		}
		
		public float receive_damage_rate {
			get { return (this.character_effect_.receive_damage_rate.value); }
		}

		public float receive_recover_rate {
			get { return (this.character_effect.receive_recover_rate.value); }
		}
		
		public float critical_probability_fixed {
			get { return (this.character_effect_.critical_probability_fixed.value); }
		}
		
		public float critical_probability_rate {
			get { return (this.character_effect_.critical_probability_rate.value); }
		}

		public bool ignore_block {
			get { return (this.character_effect_.ignore_block.value); }
		}

		public bool cant_block {
			get { return (this.character_effect_.cant_block.value); }
		}

		public bool cant_cooperation {
			get { return (this.character_effect_.cant_cooperation.value); }
		}

		public float cooperation_time_bonus {
			get { return (this.character_effect_.cooperation_time_bonus.value); }
		}

		public bool cant_resurrection {
			get { return (this.character_effect_.cant_resurrection.value); }
		}

		public float damage_reflection_rate {
			get { return (this.character_effect_.damage_reflection_rate.value); }
		}

		public float hp_takeover_rate {
			get { return (this.character_effect_.hp_takeover_rate.value); }
		}

		/// <summary>
		/// The effect stores the area as a number; it is cast back to Party.AttackArea here.
		/// </summary>
		public Party.AttackArea normal_attack_area {
			get { return ((Party.AttackArea)this.character_effect_.normal_attack_area.value); }
		}

		public CharacterBuffer[] buffer_list {
			get { return (this.buffer_list_); }
		}

		public int buffer_count {
			get { return (this.buffer_count_); }
		}

		public Character buffer_target_character {
			get { return this.buffer_target_character_; }
			set { SetBufferTargetCharacter(value); }
		}

		public int armor_point {
			get { return (this.armor_point_); }
			set { this.armor_point_ = value; }
		}

		/// <summary>
		/// Invincibility is nothing more than an occupied kInvincible slot.
		/// </summary>
		public bool invincible {
			get { return this.buffer_list_[(int)CharacterBuffer.Kind.kInvincible] != null; }
		}

		public bool is_valid {
			get { return this.data_ != null; }
		}

		public bool is_alive {
			get { return (this.is_alive_); }
		}

		public bool is_low_hp {
			get { return (this.is_low_hp_); }
		}

		public bool is_dieing {
			get { return (this.dead_coroutine_ != null); }
		}

		public bool is_droping {
			get { return (this.is_droping_); }
		}

		public bool play_low_hp_voice {
			get { return (this.play_low_hp_voice_); }
		}

		/// <summary>
		/// HP left after this turn's estimated damage, floored at 0; for example hp 50 with 70
		/// estimated gives 0.
		/// </summary>
		public int imaginary_damaged_hp {
			get { return Mathf.Max(this.hp_ - this.imaginary_damage_, 0); }
		}

		public CharacterKnockoutFactor knockout_factor {
			get { return (this.knockout_factor_); }
		}

		public bool acted {
			get { return (this.acted_); }
			set { this.acted_ = value; }
		}

		public bool wait {
			get { return (this.wait_); }
			set { this.wait_ = value; }
		}

		public Character last_target {
			get { return (this.last_target_); }
		}

		public int caltavan_chain {
			get { return (this.caltavan_chain_); }
			set { SetCaltavanChain(value); }
		}

		public tk2dUIItem ui_item {
			get { return (this.ui_item_); }
		}
		
		public UILongTap ui_long_tap {
			get { return (this.ui_long_tap_); }
		}

		public BoxCollider2D prefab_collider {
			get { return prefab_collider_; }
		}

		// 前衛かどうか
		public bool IsFrontRow()
		{
			// Even positions form the front column; a character wider than one column counts as
			// both front and back row, so position 3 is back row unless size_x_ is 2 or more.
			return (this.party_position_ & 1) == 0 || this.data_.size_x_ > 1;
		}

		// 後衛かどうか
		public bool IsBackRow()
		{
			// Mirror of IsFrontRow: odd positions, or any character wider than one column.
			return (this.party_position_ & 1) != 0 || this.data_.size_x_ > 1;
		}

		// 特徴の色
		public Color characteristic_color {
			get { return characteristic_color_; }
			set { SetCharacteristicColor(value); }
		}

		// 初期化
		public void Initialize(ILuaState lua) {
			// 親処理
			Initialize();

			// インスタンスをプッシュ
			UniLuaHelper.Utility.PushInstance(lua, "ellania.Battle.Lua.Character", (object)new ellania.Battle.Lua.Character(this));

			// Luaテーブル取得
			this.lua_table_ = LuaTable.Pull(lua);

			// キャラクターエフェクト初期化
			InitializeCharacterEffect();

			// バッファーリスト初期化
			this.buffer_list_ = new CharacterBuffer[(int)CharacterBuffer.Kind.kMax];
			// buffer_list_ has one slot per Kind and buffer_count_ tracks how many slots are
			// filled; AddBuffer and RemoveBuffer keep the two in step.
			this.buffer_count_ = 0;

			// 推定ダメージリスト初期化
			this.imaginary_damage_data_ = new LinkedList<ImaginaryDamageData>();

			// トータルダメージリスト初期化
			this.total_damage_data_ = new LinkedList<TotalDamageData>();

			// ノックアウト確立初期化
			this.knockout_factor_ = new CharacterKnockoutFactor();

			// ロックリスト初期化
			this.lock_list_ = new List<Character>();

			// 生成したキャラクタービジュアルオブジェクトリスト
			this.created_character_visual_list_ = new LinkedList<CharacterVisualObject>();
		}

		// データを設定
		public virtual void SetData(CharacterData data, AssetBundleInterface asset_bundle, tk2dSpriteCollectionData cutin_sprite_collection)
		{
			// プレファブ破棄
			SetPrefab(null);

			// tk2dUIItem初期化
			this.ui_item_ = null;

			// 長押し初期化
			this.ui_long_tap_ = null;

			// モーション名初期化
			this.idle_animation_name_ = "idle";
			// Defaults restored on every SetData; anything assigning the name properties must do
			// so after this call.
			this.damage_animation_name_ = "damage";

			// ノックアウト確立初期化
			this.knockout_factor_.Reset();

			// パラメータ初期化
			ResetParameter();

			// 個人エフェクト破棄
			if (this.effect_pool_ != null) {
				// DestroyImmediate removes the pool's object within this call instead of at the
				// end of the frame.
				DestroyImmediate(this.effect_pool_.gameObject);
				this.effect_pool_ = null;
			}

			// 残像リセット
			ResetAfterimage();
			
			// 生成したキャラクタービジュアルオブジェクトを破棄
			DestroyAllCreatedCharacterVisualObject();

			// ボスエフェクト消去
			DespawnBossEffect();

			// キャラクターデータ
			this.data_ = data;
			// With null data the stats stay at the zeros ResetParameter wrote, so SetHp below
			// leaves hp 0 and is_alive_ false.
			if (this.data_ != null)
			{
				// 最大ＨＰ
				this.max_hp_ = data_.hp_;

				// 攻撃力
				this.power_ = data_.attack_;

				// Base stats are copied unmodified; effect modifiers are only applied when a
				// Calculate method runs, through CalculateParameter or an effect change callback.
				this.defense_ = data.defense_;

				// スキル回復
				this.recovery_ = data.recover_;

				// 根性
				this.guts_ = data.guts_;

				// スキルコスト
				this.skill_cost_ = data.skill_cost_;

				// アビリティ
				List<CharacterAbility> abilitys = new List<CharacterAbility>();
				// Null ability entries are skipped, so abilitys_ can be shorter than
				// data.abilitys_; each kept ability is bound to this character.
				if (this.data_.abilitys_ != null) {
					for (int i = 0; i < data.abilitys_.Length; ++i) {
						AbilityData ability_data = data.abilitys_[i];
						if (ability_data != null) {
							CharacterAbility ability = new CharacterAbility();
							ability.SetData(this, ability_data);
							abilitys.Add(ability);
						}
					}
				}
				this.abilitys_ = abilitys.ToArray();
			}

			// ＨＰを最大値
			SetHp(this.max_hp_);

			// 生存フラグ
			this.is_alive_ = hp_ > 0;

			// データ設定
			this.data_ = data;
			this.asset_bundle_ = asset_bundle;
			this.cutin_sprite_collection_ = cutin_sprite_collection;
			// Without an asset bundle no prefab, action table or action scripts are set up.
			if (this.asset_bundle_ != null)
			{
				// プレファブ
				UnityEngine.Object obj = this.asset_bundle_.Load("prefab");
				if (obj != null)
				{
					// プレファブ設定
					SetPrefab(obj);

					if (this.sprite_animator_ != null)
					{
						// Lets OnSpriteAnimationComplted switch back to idle after a damage clip.
						this.sprite_animator_.AnimationCompleted = OnSpriteAnimationComplted;

						// アイドルアニメーション再生
						tk2dSpriteAnimationClip clip = this.sprite_animator_.GetClipByName(this.idle_animation_name_);
						if (clip != null) {
							if (clip.frames.Length > 1) {
								// A multi-frame idle clip starts on a random frame, so identical
								// characters do not move in lockstep; a one-frame clip is simply
								// played.
								this.sprite_animator_.PlayFromFrame(clip, BattleScene.instance.random.Range(0, clip.frames.Length));
							} else {
								this.sprite_animator_.Play(clip);
							}
						} else {
							Debug.LogError(this.idle_animation_name_ + " clip is not exist. id=" + data.asset_id_);
						}
					}
					else
					{
						Debug.LogError("sprite animator is null. id=" + data.asset_id_);
					}

					// UIアイテム設定
					this.ui_item_ = this.prefab_.GetComponent<tk2dUIItem>();
					// The prefab must not carry its own tk2dUIItem; if it does, SetData throws
					// here, after the prefab is set but before the long tap, collider and action
					// scripts are set up.
					if (this.ui_item_ == null)
					{
						this.ui_item_ = this.prefab_.AddComponent<tk2dUIItem>() as tk2dUIItem;
					}
					else
					{
						Debug.LogWarning("tk2dUIItem is exists. id=" + data.asset_id_);
						throw new Exception("tk2dUIItem exists exception. id=" + data.asset_id_);
					}

					// 長押し追加
					this.ui_long_tap_ = this.prefab_.AddComponent<UILongTap>() as UILongTap;

					// コリジョン
					this.prefab_collider_ = this.prefab_.GetComponent<BoxCollider2D>();
				}
				else
				{
					Debug.LogError("prefab is null. id=" + data.asset_id_);
				}

				// アクションテーブル初期化
				InitializeActionTable();
				
				// アクションスクリプト読み込み
				LoadActionLuaFunction("attack");
				// Only "attack" and "skill" are loaded from the bundle; other action names are
				// looked up through whatever common_actions_metatable_ provides for actions_.
				LoadActionLuaFunction("skill");

				// 影ActiveOn
				SetShadowActive(data.size_x_ * data.size_y_ < 6);

				// ボスエフェクト
				if (data.boss_flag_ && data.size_x_ * data.size_y_ >= 6) {
					// The aura appears only for bosses covering six or more cells, such as 3x2;
					// the same size test hides the shadow, so a 2x2 boss keeps its shadow and gets
					// no aura.
					SpawnBossEffect();
				}
			}
		}

		// 配置位置を設定
		private void SetPartyPosition(int position) {
			this.party_position_ = position;
			this.party_area_flag_ = 0;
			// The grid is two columns wide, so each row of the footprint starts two indices later;
			// position 1 with size 1x2 sets bits 1 and 3, and position 0 with 2x2 sets bits 0 to
			// 3.
			int p = position;
			for (int y = 0; y < this.data_.size_y_; ++y) {
				for (int x = 0; x < this.data_.size_x_; ++x) {
					// Masking with 31 keeps the shift inside the 32 bits of an int.
					this.party_area_flag_ |= 1 << ((p + x) & 31);
				}
				p += 2;
			}
			// Needs both party and data_; the setter calls this after the flags are rebuilt.
			this.position_2d = this.party.CalculatePosition2D(this.party_position_, this.data_.size_x_, this.data_.size_y_);
		}

		// 自パーティー内からの配置位置を取得
		public int GetPartyIndex() {
			// Returns the index in party.characters, which is looked up separately from
			// party_position_; -1 if this character is not in the array.
			Character[] party_characters = this.party_.characters;
			for(int i = 0; i < party_characters.Length; ++i) {
				if(party_characters[i] == this) {
					return i;
				}
			}
			
			return -1;
		}

		/// <summary>
		/// Buffers are cleared first so a kCantResurrection buffer cannot block the revival; on a
		/// living character Resurrection does nothing, so only the buffers are reset.
		/// </summary>
		public void Restore() {
			ResetBuffer();
			
			// 復活
			Resurrection(max_hp_);
		}

		// パラメータ計算
		public void CalculateParameter() {
			// Recomputes all six stats from data_ and the current effect values; only max HP and
			// skill cost raise change events, and only when they change.
			CalculateMaxHp();
			CalculatePower();
			CalculateDefense();
			CalculateRecovery();
			CalculateGuts();
			CalculateSkillCost();
		}

		// Luaテーブルをプッシュ
		public void PushLuaTable(ILuaState lua) {
			this.lua_table_.Push(lua);
		}

		// アクションスクリプト読み込み
		public void LoadActionLuaFunction(string name)
		{
			// The bundle must be loaded; the script is read as a TextAsset named after the action.
			string file_name = name + ".lua";
			TextAsset text_asset = this.asset_bundle_.Load(file_name) as TextAsset;
			if (text_asset != null && text_asset.text != null)
			{
				ILuaState lua = this.lua_table_.lua;
				int top = lua.GetTop();
				// The chunk name asset_id/name.lua is what Lua error messages will show.
				string error = ActionScriptUtility.LoadLuaFunctionWithNewEnvTable(lua, text_asset.text, this.data.asset_id_ + "/" + file_name);
				if (error != null)
				{
					Debug.LogError("LoadActionLuaFunction(" + name + ") error: " + error);
				}
				else
				{
					// アクションテーブルに登録
					this.lua_table_.Push(lua);
					// With the loaded chunk on top, the self table is pushed, its actions_ field
					// fetched and the self table dropped.
					lua.GetField(-1, "actions_");
					lua.Remove(-2);
					// Moves actions_ below the chunk so SetField(-2, name) stores actions_[name] =
					// chunk and pops the chunk.
					lua.Insert(-2);
					lua.SetField(-2, name);
				}
				// Restores the stack height on both the success and error paths, discarding
				// whatever the loader left behind.
				lua.SetTop(top);
			}
			else
			{
				Debug.LogWarning("LoadActionLuaFunction(" + name + ") error: Can't file open.");
			}
		}

		// アクションスクリプト実行開始
		private void StartActionLuaFunction(string name, Character target, params object[] arguments)
		{
			// スレッド作成
			LuaThread thread = new LuaThread(this.lua_table_.lua);
			// Pops one value from the main state right after creating the thread, keeping that
			// stack balanced.
			this.lua_table_.lua.Pop(1);
			ILuaState action_coroutine_lua = thread.lua_state;
			// Fetches Battle.ActionCoroutine onto the thread's stack and drops the Battle table,
			// leaving the function to be called at the bottom.
			action_coroutine_lua.GetGlobal("Battle");
			action_coroutine_lua.GetField(-1, "ActionCoroutine");
			action_coroutine_lua.Remove(-2);

			// 自分のテーブルをプッシュ
			this.lua_table_.Push(action_coroutine_lua);

			// 関数を取得
			action_coroutine_lua.GetField(-1, "actions_");
			// Stack is now ActionCoroutine, self, actions_, actions_[name]; a nil action means the
			// name is neither loaded nor provided by the metatable.
			action_coroutine_lua.GetField(-1, name);
			if (!action_coroutine_lua.IsNil(-1))
			{
				// Removing actions_ and then inserting the action below self leaves
				// ActionCoroutine, action, self.
				action_coroutine_lua.Remove(-2);
				action_coroutine_lua.Insert(-2);

				// 引数をプッシュ
				target.lua_table_.Push(action_coroutine_lua);
				// After the target's table, each extra argument is pushed in order.
				for (int i = 0; i < arguments.Length; ++i)
				{
					UniLuaHelper.Utility.PushObject(action_coroutine_lua, arguments[i]);
				}

				// 実行
				object[] result;
				// Calls ActionCoroutine(action, self, target, args...), hence 3 + argument count;
				// the thread is kept only if it yielded, so an action that finishes in its first
				// step never sets lua_thread_ and never raises on_end_of_script.
				if (thread.ResumeFromStack(out result, 0, 3 + arguments.Length) == ThreadStatus.LUA_YIELD)
				{
					this.lua_thread_ = thread;
				}
			}
			else
			{
				action_coroutine_lua.Pop(3);
				Debug.LogError("Action \"" + name + "\" is not exist. id=" + this.data.character_id_);
			}
		}

		// アセット読み込み
		public UnityEngine.Object LoadAsset(string name, Type type)
		{
			// Both overloads return null rather than fail when no bundle is assigned.
			if (this.asset_bundle_ == null)
			{
				return null;
			}
			return (this.asset_bundle_.Load(name, type));
		}

		public UnityEngine.Object LoadAsset(string name)
		{
			if (this.asset_bundle_ == null)
			{
				return null;
			}
			return (this.asset_bundle_.Load(name));
		}

		// 実行可能かどうかをチェック
		public bool CanAction()
		{
			// 無効
			if (!this.is_valid)
			{
				return (false);
			}
			
			// 死亡
			if (!this.is_alive)
			{
				return (false);
			}
			
			// 行動不可
			if (this.buffer_list_[(int)CharacterBuffer.Kind.kCantAction] != null)
			{
				// An active kCantAction buffer blocks acting even for a valid, living character.
				return (false);
			}
			
			return (true);
		}
		
		// スキルが使えるかどうかをチェック
		public bool CanUseSkill()
		{
			// Uses the party-wide guts pool, not this character's guts_ stat.
			return (CanUseSkill(this.party_.guts));
		}

		public bool CanUseSkill(int guts)
		{
			// A negative skill cost marks a character without a skill, since CalculateSkillCost
			// leaves negative costs untouched; cost 30 against guts 25 also fails.
			return (this.CanAction() && this.skill_cost_ >= 0 && this.skill_cost_ <= guts);
		}

		// アクション
		public void Action(string name, Character target, params object[] arguments)
		{
			// Both targets are recorded before the script starts, so the party's last_target is
			// already set for kLastActionCharacterTarget lookups during the action.
			this.current_target_ = target;
			this.party_.last_target = target;
			this.StartActionLuaFunction(name, target, arguments);
		}

		// 更新処理
		public void OnUpdate(float delta_time) {
			// 合体攻撃時間カウント
			if (this.last_attacker_ != null) {
				// The cooperation window counts down only while an attacker is recorded and
				// forgets the attacker once time runs out.
				this.cooperation_attack_timer_ -= delta_time;
				if (this.cooperation_attack_timer_ <= 0) {
					this.last_attacker_ = null;
				}
			}

			// スクリプト更新
			if (this.lua_thread_ != null) {
				// Each resume hands the frame time to the Lua coroutine.
				this.lua_thread_.Resume(new object[] { delta_time });
				if (!this.lua_thread_.is_running) {
					// The thread is cleared before the event fires, so handlers already see
					// is_script_running as false.
					this.lua_thread_ = null;
					DestroyAllCreatedCharacterVisualObject();
					if (this.on_end_of_script != null) {
						this.on_end_of_script();
					}
				}
			}

			// アニメーション更新
			UpdateAnimation(delta_time);

			// Visual objects created by scripts are animated in step with the character.
			foreach (CharacterVisualObject cvo in this.created_character_visual_list_) {
				cvo.UpdateAnimation(delta_time);
			}

			// ダメージ振動
			if(this.damage_vibrate_timer_ > 0) {
				this.damage_vibrate_timer_ -= delta_time;
				if(this.damage_vibrate_timer_ <= 0) {
					this.damage_vibrate_timer_ = 0;
				}
				// size falls from 1 to 0 over the shake; at timer 0.3 the sprite sits ±10 sideways
				// and 10 up, at 0.15 it is ±5 and 5 up.
				float size = this.damage_vibrate_timer_ / kDamageVibrateTime; 
				float rad = size * kDamageVibrateSize;
				// The final frame writes an offset of 0 and the plain ground height, putting the
				// sprite back at rest.
				this.prefab_transform_.localPosition = new Vector3(this.damage_vibrate_direction_?rad:-rad, this.height_from_ground_ + (kDamageFloatHeight * size), 0);
				// Flipping sides every frame produces the shake.
				this.damage_vibrate_direction_ = !this.damage_vibrate_direction_;
			}

			// 死亡コルーチン
			if(this.dead_coroutine_ != null) {
				// The death coroutine is stepped by hand with the frame time instead of through
				// Unity's scheduler.
				CallDeadCoroutine(delta_time);
			}
		}

		// バトル開始
		public void OnStartOfBattle() {
			for (int i = 0; i < this.abilitys_.Length; ++i) {
				this.abilitys_[i].OnStartOfBattle();
			}
		}

		// ウェーブ開始
		public void OnStartOfWave() {
			// A new wave forgets both current and previous targets.
			this.current_target_ = null;
			this.last_target_ = null;
			for (int i = 0; i < this.abilitys_.Length; ++i) {
				this.abilitys_[i].OnStartOfWave();
				this.abilitys_[i].ResetActive(AbilityData.ConditionType.kOnStartOfWave);
			}
		}

		// ターン開始時
		public void OnStartOfTurn(bool own) {
			// Only the side whose turn begins rotates its targets, resets acted and notifies
			// abilities.
			if (own) {
				// 前回攻撃対象を保存
				this.last_target_ = this.current_target_;

				// current_target_ becomes null after being copied to last_target_, so last_target
				// reports the previous turn's choice.
				this.current_target_ = null;

				// 行動フラグリセット
				this.acted_ = false;

				// 最終攻撃者リセット
				last_attacker_ = null;

				for (int i = 0; i < this.abilitys_.Length; ++i) {
					this.abilitys_[i].OnStartOfTurn();
					this.abilitys_[i].ResetActive(AbilityData.ConditionType.kOnStartOfTurn);
				}
			}
		}

		// ターン終了時
		public void OnEndOfTurn(bool own)
		{
			// このターンの推定ダメージのリセット
			ResetImaginaryDamage();

			if (own)
			{
				// ターン経過ダメージ計算
				int damage_over_time = Mathf.FloorToInt(this.max_hp_ * this.character_effect_.damage_over_time_rate.value) + this.character_effect_.damage_over_time_fixed.value;
				if (damage_over_time != 0) {
					if(damage_over_time > 0) {
						int damage = damage_over_time;

						// 防御軽減
						damage -= Mathf.FloorToInt(this.defense * 0.01f + this.guts * 0.1f);
						if(damage < 0) {
							damage = 0;
						}

						// ダメージはキャラクターは瀕死にできず
						if (damage >= this.hp_) {
							// Defense and guts soften it: defense 200 and guts 50 subtract floor(2
							// + 5) = 7, giving 53; with 40 HP left the damage is cut to 39, so
							// turn damage alone never drops HP to 0.
							damage = this.hp_ - 1;
						}

						// No source is passed, so no imaginary or total damage entry, attacker
						// event or record is touched.
						Damage(damage, null, DamageNumber.Style.kDamage, false);
					} else {
						// A negative total heals instead, still scaled by receive_recover_rate
						// inside Recover.
						Recover(-damage_over_time);
					}
				}
			}
			// The low-HP voice request lasts no longer than the turn in which it was raised.
			this.play_low_hp_voice_ = false;


			// バッファー処理
			for (int i = 0; i < this.buffer_list_.Length; ++i)
			{
				CharacterBuffer buffer = this.buffer_list_[i];
				// Buffers with negative turn never expire; this countdown runs on every call,
				// whether own is true or false.
				if (buffer != null && buffer.turn >= 0)
				{
					// ターン短縮
					buffer.turn--;
					
					// A buffer with turn 2 is removed on the second call; one with turn 0 goes on
					// the first.
					if (buffer.turn <= 0)
					{
						// 効果終了
						RemoveBuffer(buffer);
					}
				}
			}
		}

		// ＨＰが変わった時の処理
		public void OnChangeHP() {
			// Called from SetHp after CheckLowHp, so abilities already see the updated low-HP
			// flag.
			for (int i = 0; i < this.abilitys_.Length; ++i) {
				this.abilitys_[i].OnChangeHP();
			}
		}

		// 仲間が倒された時の処理
		public void OnFriendKonckout(int knockout_count) {
			for (int i = 0; i < this.abilitys_.Length; ++i) {
				// Once an ability kills the character, the remaining abilities in the loop are
				// skipped.
				if (this.is_alive_) {	// アビリティ中に死亡したらスルー
					this.abilitys_[i].OnFriendKonckout(knockout_count);
				}
			}
		}

		// 攻撃前の処理
		public void OnStartAttack(Character target) {
			// party.caltavan_chain above 0 means a chained follow-up hit is in progress.
			if (this.party.caltavan_chain <= 0) {	// コンボ中は発動しない
				for (int i = 0; i < this.abilitys_.Length; ++i) {
					this.abilitys_[i].OnStartAttack(target);
				}
			}
		}

		// 攻撃した時の処理
		public void OnAttack(Character target) {
			for (int i = 0; i < this.abilitys_.Length; ++i) {
				this.abilitys_[i].OnAttack(target);
			}
		}

		// ダメージを喰らった時の処理
		public void OnDamage(Character attacker) {
			for (int i = 0; i < this.abilitys_.Length; ++i) {
				this.abilitys_[i].OnDamage(attacker);
			}
		}

		// 合体攻撃時処理
		public void OnCooperationAttack() {
			for (int i = 0; i < this.abilitys_.Length; ++i) {
				this.abilitys_[i].OnCooperationAttack();
			}
		}

		// ✕✕攻撃したときの処理
		public void OnCaltavan() {
			for (int i = 0; i < this.abilitys_.Length; ++i) {
				this.abilitys_[i].OnCaltavan();
			}
		}

		// 倒したとき処理
		public void OnKnockout() {
			for (int i = 0; i < this.abilitys_.Length; ++i) {
				this.abilitys_[i].OnKnockout();
				// Knockout-conditioned abilities are rearmed straight after being notified.
				this.abilitys_[i].ResetActive(AbilityData.ConditionType.kOnKnockout);
			}
		}

		// 必殺攻撃あらゆる時処理
		public void OnCritical() {
			for (int i = 0; i < this.abilitys_.Length; ++i) {
				this.abilitys_[i].OnCritical();
			}
		}

		// 再発動フラグをリセット
		public void ResetAbilityActive(AbilityData.ConditionType type)
		{
			for (int i = 0; i < this.abilitys_.Length; ++i)
			{
				this.abilitys_[i].ResetActive(type);
			}
		}

		//-----------------------------------
		// 庇っているキャラクター数を取得
		public int CheckBlock() {
			// 大型キャラクターと前衛は庇われない
			if (this.data.size_x_ > 1 || this.party_position_ % 2 == 0) {
				// Odd positions are the back column; only one-column back-row characters can be
				// covered.
				return 0;
			}

			// 検出する位置のフラグ
			int flag = this.party_area_flag >> 1;

			// 前にいる防御クラスの数を数える
			int block_count = 0;
			// Shifting the area flag right by one maps each back cell onto the front cell of its
			// row, so position 3 (bit 3) checks bit 2; a wide defender covering that cell counts
			// too.
			foreach (Character character in this.party.characters) {
				// 生存
				if (character.is_valid && character.is_alive) {
					// 防御かつガードされていない
					if (character.data_.character_class_ == CharacterClass.kDefender) {
						// A defender under kCantBlock is skipped even when alive and in front.
						if (character.buffer_list_[(int)CharacterBuffer.Kind.kCantBlock] == null) {
							if ((character.party_area_flag_ & flag) != 0) {
								block_count++;
							}
						}
					}
				}
			}

			return block_count;
		}

		//-----------------------------------
		// ロック
		public void Lock() {
			this.lock_count_++;
		}

		public void Lock(Character character) {
			// Duplicate locks are ignored, so a single Unlock(character) releases that attacker.
			if (!this.lock_list_.Contains(character)) {
				this.lock_list_.Add(character);
			}
		}

		public void Unlock() {
			this.lock_count_--;
			if (this.lock_count_ < 0) {
				Debug.LogError("unlock count error: minus.");
			}
			UnlockCheck();
		}

		public void Unlock(Character character) {
			// Releasing an attacker also lets go of its stacked total-damage number on this
			// character.
			this.lock_list_.Remove(character);
			UnlockTotalDamage(character);
			UnlockCheck();
		}

		public void UnlockCheck() {
			// Death is finalized only when no count lock or locked attacker remains, the character
			// is still marked alive and HP is 0; clearing is_alive_ first stops OnDead from
			// running twice.
			if (this.lock_count_ <= 0 && this.lock_list_.Count <= 0 && this.is_alive_ && this.hp_ <= 0) {
				this.is_alive_ = false;
				OnDead();
			}
		}
		
		//-----------------------------------
		// 攻撃ダメージのげんこつ倍率を計算
		public float CalculateCaltavanChainBonusRate() {
			float rate = 1.0f;
			// Outside a chain the rate stays 1.0.
			if (this.party_.caltavan_chain > 0) {
				Settings settings = BattleScene.instance.settings;
				// The character's own chain step picks the base rate, while the party chain minus
				// one picks the bonus entry, so party chain 1 reads the first bonus; with base 1.5
				// and bonus 1.2 the rate is 1.8.
				rate *= settings.caltavan_chain_rate_[caltavan_chain_];
				if(this.party_.skill_super_cooperation) {
					// The super-cooperation table replaces the normal cooperation table when the
					// party flag is set.
					rate *= settings.skill_super_cooperation_bonus_rate_[this.party_.caltavan_chain - 1];
				} else {
					rate *= settings.skill_cooperation_bonus_rate_[this.party_.caltavan_chain - 1];
				}
			}
			return (rate);
		}
		
		//-----------------------------------
		// ダメージ
		public void Damage(int damage, Character source, DamageNumber.Style damage_number_style, bool critical) {
			// Dead characters take no damage and show no number.
			if (this.is_alive_) {
				// SEを再生
				BattleScene battle_scene = BattleScene.instance;
				battle_scene.PlaySe("damage");

				// ダメージ数字スタイル色
				Color damage_color = battle_scene.settings.damage_number_style_color_[(int)damage_number_style];
				// The popup number uses the style colour darkened to 75 percent with alpha kept;
				// the total-damage number receives the plain colour.
				Color damage_shadow_color = damage_color;
				damage_shadow_color.r *= 0.75f;
				damage_shadow_color.g *= 0.75f;
				damage_shadow_color.b *= 0.75f;

				// ダメージ表示座標のランダム範囲
				Vector2 damage_random_size = battle_scene.settings.damage_number_position_random_size_;

				// ダメージ数字を生成
				battle_scene.SpawnDamageNumber(this.transform.position + new Vector3(0f + battle_scene.random.Range(-damage_random_size.x, damage_random_size.x), 50f + battle_scene.random.Range(-damage_random_size.y, damage_random_size.y), -2f), damage, damage_shadow_color, critical, source != null ? (source.data_.character_class_ == CharacterClass.kGrappler) : false);

				// まだ生きている場合
				if (hp > 0) {
					// The setter clamps at 0 and does not kill; death waits for UnlockCheck.
					hp -= damage;

					// プロテクト
					if (hp <= 0 && this.buffer_list_[(int)CharacterBuffer.Kind.kPersistence] != null) {
						// kPersistence holds the character at 1 HP: 30 HP hit for 50 clamps to 0
						// and is set back to 1.
						hp = 1;
					}
				}

				// 推定ダメージの管理
				if (source != null) {
					// Real damage consumes this attacker's estimate: an estimate of 100 hit for 40
					// leaves 60.
					for (LinkedListNode<ImaginaryDamageData> node = this.imaginary_damage_data_.First; node != null; node = node.Next) {
						if (node.Value.source == source) {
							// A hit of 120 against an estimate of 100 removes the entry and lowers
							// the sum by only 100.
							if(node.Value.damage > damage) {
								// ダメージが上回っている場合
								this.imaginary_damage_ -= damage;
								node.Value.damage -= damage;
							} else {
								// 推定ダメージを使い切った場合
								this.imaginary_damage_ -= node.Value.damage;
								this.imaginary_damage_data_.Remove(node);
							}
							break;
						}
					}
				}

				// Attacker-side bookkeeping runs only for damage with a source.
				if (source != null) {
					source.OnAttacked(damage);
					source.party_.AddTotalDamage(damage);
					AddTotalDamage(damage, source, damage_color);

					// 最大ダメージ記録
					if (battle_scene.IsPlayerPartyCharacter(source) && battle_scene.player_data.max_damage_ < damage) {
						// Tracks the highest single hit dealt by a player-party character.
						battle_scene.player_data.max_damage_ = damage;
					}
				}

				// A running script owns the animation, so the damage motion is skipped.
				if (!this.is_script_running) {	// スクリプト動作中じゃなければダメージのモーションをさせる
					this.PlaySpriteAnimation(damage_animation_name_);
				}

				// ダメージ振動
				this.damage_vibrate_timer_ = kDamageVibrateTime;
			}
		}

		// 推定ダメージを追加する
		public void ImaginaryDamage(int damage, Character source) {
			// このターンの推定ダメージ追加
			LinkedListNode<ImaginaryDamageData> node = this.imaginary_damage_data_.First;
			// Estimates are kept one entry per attacker; repeated calls add to the same entry.
			ImaginaryDamageData imaginary_damage_data = null;
			for (; node != null; node = node.Next) {
				if (node.Value.source == source) {
					imaginary_damage_data = node.Value;
					break;
				}
			}
			// A new attacker gets an entry appended using the node the data object owns.
			if (imaginary_damage_data == null) {
				imaginary_damage_data = new ImaginaryDamageData(source);
				this.imaginary_damage_data_.AddLast(imaginary_damage_data.node);
			}
			imaginary_damage_data.damage += damage;
			this.imaginary_damage_ += damage;
		}

		// 推定ダメージをリセットする
		public void ResetImaginaryDamage(Character source) {
			// Removes only this attacker's estimate and subtracts it from the sum; an unknown
			// source changes nothing.
			for (LinkedListNode<ImaginaryDamageData> node = this.imaginary_damage_data_.First; node != null; node = node.Next) {
				if (node.Value.source == source) {
					this.imaginary_damage_ -= node.Value.damage;
					this.imaginary_damage_data_.Remove(node);
					break;
				}
			}
			return;
		}

		// 推定ダメージをリセットする
		public void ResetImaginaryDamage() {
			// Drops every estimate at once; OnEndOfTurn calls this so estimates never carry past a
			// turn.
			this.imaginary_damage_data_.Clear();
			this.imaginary_damage_ = 0;
		}

		// 攻撃された時のイベント
		private void OnAttacked(int damage) {
			// Runs on the attacker, from the victim's Damage.
			if (this.on_attacked != null) {
				this.on_attacked(damage);
			}
		}

		// トータルダメージを追加する
		private void AddTotalDamage(int damage, Character source, Color color) {
			// One stacked number per attacker; further hits only raise its total.
			TotalDamageData total_damage_data = null;
			for (LinkedListNode<TotalDamageData> node = this.total_damage_data_.First; node != null; node = node.Next) {
				if (node.Value.source == source) {
					total_damage_data = node.Value;
					break;
				}
			}
			if (total_damage_data == null) {
				total_damage_data = new TotalDamageData(source);
				// A new number takes the bottom slot, 30 units above the character.
				total_damage_data.position = 0;
				total_damage_data.number.SetColor(color);
				Vector3 position = this.this_transform_.position + new Vector3(0.0f, 30.0f, -3.0f);
				total_damage_data.number.transform.localPosition = position;

				LinkedListNode<TotalDamageData> current_node = total_damage_data.node;
				// Only the unbroken run of slots above is pushed up one step of 24 units: existing
				// slots 0, 1, 3 become 1, 2, 3, and the loop stops at the first gap.
				for (LinkedListNode<TotalDamageData> node = this.total_damage_data_.First; node != null; node = node.Next) {
					if (current_node.Value.position < node.Value.position) {
						break;
					}
					node.Value.position++;
					position += new Vector3(0.0f, 24.0f, -0.1f);
					node.Value.number.MoveTo(position, 0.2f);
					current_node = node;
				}

				// The new entry goes to the front, matching its slot 0.
				this.total_damage_data_.AddFirst(total_damage_data.node);
			}
			total_damage_data.damage += damage;
		}

		// トータルダメージのロックを解除する
		private void UnlockTotalDamage(Character source) {
			for (LinkedListNode<TotalDamageData> node = this.total_damage_data_.First; node != null; node = node.Next) {
				if (node.Value.source == source) {	// 攻撃者が一緒なら集計
					this.total_damage_data_.Remove(node);

					// ダメージ数字を解除
					TotalDamageData total_damage_data = node.Value;
					// The entry leaves the list and its number's locked flag is cleared.
					total_damage_data.Unlock();
					break;
				}
			}
		}

		//-----------------------------------
		// 回復
		public void Recover(int recover_hp) {	// 瀕死には回復できない
			// Characters at 0 HP cannot be healed, even if not yet marked dead.
			if (this.is_alive_ && this.hp_ > 0) {
				// 回復量補正
				recover_hp = Mathf.FloorToInt(recover_hp * character_effect_.receive_recover_rate.value);

				BattleScene battle_scene = BattleScene.instance;
				// The popup shows the scaled amount (100 at rate 0.5 shows 50), while the hp
				// setter may add less near max HP.
				battle_scene.SpawnDamageNumber(this.transform.position + new Vector3(0, 50, -2), recover_hp, battle_scene.settings.damage_number_style_color_[(int)DamageNumber.Style.kRecover], false, false);
				this.hp += recover_hp;
			}
		}

		// 復活
		public void Resurrection(int recover_hp) {
			// Needs data, a dead state and no kCantResurrection buffer, which OnDead deliberately
			// keeps.
			if (this.is_valid && !this.is_alive_ && this.buffer_list_[(int)CharacterBuffer.Kind.kCantResurrection] == null) {
				this.hp = recover_hp;
				// A revive amount of 0 leaves the character dead and skips the rest.
				this.is_alive_ = (this.hp_ > 0);
				if (this.is_alive_) {
					// ダメージ数字を設定
					BattleScene battle_scene = BattleScene.instance;
					battle_scene.SpawnDamageNumber(this.transform.position + new Vector3(0, 50, -2), recover_hp, battle_scene.settings.damage_number_style_color_[(int)DamageNumber.Style.kRecover], false, false);

					// ノックアウト確立クリア
					this.knockout_factor_.Reset();

					// 死亡コルーチン解除
					this.dead_coroutine_ = null;

					// フェードバック
					this.sprite_.color = Color.white;

					// アクティブ化
					PlaySpriteAnimation(this.idle_animation_name_);
					// The object may have been deactivated at the end of the death coroutine, so
					// it is reactivated here.
					this.gameObject.SetActive(true);

					// SE再生
					battle_scene.PlaySe("battle_recovery");
				}
			}
		}

		// 合体攻撃のチームを設定
		public void SetCooperationAttack(Character attacker, float time) {
			// Starts or restarts the cooperation window for the given attacker.
			this.last_attacker_ = attacker;
			this.cooperation_attack_timer_ = time;
		}

		// 合体攻撃のチームをチェック
		public bool CheckCooperationAttack(Character attacker) {
			// A different attacker hitting inside the window qualifies; if A hits with a 1.0
			// window, B qualifies within that second, while A again does not.
			return this.last_attacker_ != null && this.last_attacker_ != attacker && this.cooperation_attack_timer_ > 0;
		}

		//----------------------------------------------
		//バッファー操作系
		//----------------------------------------------

		// バッファー追加
		public void AddBuffer(CharacterBuffer buffer)
		{
			int kind = (int)buffer.kind;

			// 行動不可は既にあったらあったほうだけ残す
			if (buffer.kind == CharacterBuffer.Kind.kCantAction && HaveBufferKind(CharacterBuffer.Kind.kCantAction))
			{
				// An existing action block is kept and the new one is dropped, not replaced.
				return;
			}

			if (buffer.side == CharacterBuffer.Side.kDebuffer) {
				// General and kind-specific resistances combine as independent chances: 0.2 and
				// 0.5 give 1 - 0.8 * 0.5 = 0.6, a 60 percent chance to reject the debuffer.
				float rate = 1.0f - (1.0f- Mathf.Clamp01(this.character_effect_.anti_debuffer_all.value)) * (1.0f- Mathf.Clamp01(this.character_effect_.anti_debuffer[kind].value));
				if (BattleScene.instance.random.value < rate) {
					return;
				}
			}

			// 同じ種類があったら先に消す
			if (this.buffer_list_[kind] != null)
			{
				// The old buffer is removed with its disable event before the new one fills the
				// slot, so buffer_count_ stays correct.
				this.RemoveBuffer(this.buffer_list_[kind]);
			}

			// バッファー設定
			this.buffer_list_[kind] = buffer;
			// Enable runs only after the slot is filled, so the buffer sees itself as present.
			this.buffer_count_++;

			// バッファー設定
			buffer.OnEvent(this, CharacterBuffer.Event.kEnable);

			// Raised after the enable event has been applied.
			if (this.on_change_buffer != null) {
				on_change_buffer();
			}
		}

		// バッファー削除
		public void RemoveBuffer(CharacterBuffer buffer)
		{
			if (buffer != null)
			{
				int kind = (int)buffer.kind;
				// Only the buffer currently in its slot is removed; a stale reference to a
				// replaced buffer is ignored.
				if (this.buffer_list_[kind] == buffer)
				{
					// バッファー解除
					this.buffer_list_[kind] = null;
					this.buffer_count_--;

					// バッファー解除
					buffer.OnEvent(this, CharacterBuffer.Event.kDisable);

					if (this.on_change_buffer != null) {
						on_change_buffer();
					}
				}
			}
		}

		// 指定種類のバッファーを削除
		public void RemoveBufferKind(CharacterBuffer.Kind kind)
		{
			RemoveBuffer(this.buffer_list_[(int)kind]);
		}

		// 指定種類サイドのバッファーを削除
		public void RemoveBufferKindSide(CharacterBuffer.Kind kind, CharacterBuffer.Side side)
		{
			// Removes the kind only when its side matches, leaving e.g. a buff of the same kind in
			// place.
			CharacterBuffer buffer = this.buffer_list_[(int)kind];
			if (buffer != null && buffer.side == side)
			{
				RemoveBuffer(buffer);
			}
		}

		// 全バッファー削除
		public void RemoveAllBuffer()
		{
			// Each removal goes through RemoveBuffer, so every buffer gets its disable event and
			// change notification.
			for (int i = 0; i < this.buffer_list_.Length; ++i)
			{
				RemoveBuffer(this.buffer_list_[i]);
			}
		}

		// 指定サイドのバッファーを全て削除
		public void RemoveAllBufferSide(CharacterBuffer.Side side)
		{
			for (int i = 0; i < this.buffer_list_.Length; ++i)
			{
				CharacterBuffer buffer = this.buffer_list_[i];
				if (buffer != null && buffer.side == side)
				{
					RemoveBuffer(buffer);
				}
			}
		}

		// 指定種類のバッファーを持っているかチェック
		public bool HaveBufferKind(CharacterBuffer.Kind kind)
		{
			return (this.buffer_list_[(int)kind] != null);
		}

		// 指定種類サイドのバッファーを持っているかチェック
		public bool HaveBufferKindSide(CharacterBuffer.Kind kind, CharacterBuffer.Side side)
		{
			CharacterBuffer buffer = this.buffer_list_[(int)kind];
			return (buffer != null && buffer.side == side);
		}

		// 指定サイドのバッファーを持っているかチェック
		public bool HaveBufferSide(CharacterBuffer.Side side)
		{
			// Stops at the first buffer on the requested side.
			for (int i = 0; i < this.buffer_list_.Length; ++i)
			{
				CharacterBuffer buffer = this.buffer_list_[i];
				if (buffer != null && buffer.side == side)
				{
					return (true);
				}
			}
			return (false);
		}

		//-----------------------------------
		// バッファー効果対象キャラクターを取得
		public Character GetBufferTargetCharacter() {
			Character target_character = null;
			// Without kTarget there is no forced target and null is returned.
			if (this.buffer_list_[(int)CharacterBuffer.Kind.kTarget] != null) {
				target_character = this.buffer_target_character_;
				if (target_character == null) {
					// With no stored target a random living opponent is chosen, or null if none is
					// left.
					Character[] characters = this.party_.opponent_party.GetCharacterArray(Party.CharacterIsAlive);
					if (characters.Length > 0) {
						target_character = characters[BattleScene.instance.random.Range(0, characters.Length)];
					}
				}
			}
			return target_character;
		}
		
		//-----------------------------------
		public Character GetTargetUseTargetMethod(Character[] characters, CharacterData.TargetMethod method) {
			Character target_character = null;
			switch(method) {
			// 相性
			case CharacterData.TargetMethod.kClassRate:
				{
					// Starting at 1.0 means only an advantageous class rate picks a target, and
					// ties keep the earlier character; with none above 1.0 the random fallback is
					// used.
					float rate = 1.0f;
					for (int i = 0; i < characters.Length; ++i) {
						Character character = characters[i];
						float class_rate = BattleScene.GetClassRate(this.data_.character_class_, character.data_.character_class_);
						if (rate < class_rate) {
							rate = class_rate;
							target_character = character;
						}
					}
				}
				break;
				
				// ＨＰが低い
			case CharacterData.TargetMethod.kLowestHP:
				for (int i = 0; i < characters.Length; ++i) {
					Character character = characters[i];
					// Strict comparisons keep the first of several characters with equal HP.
					if (target_character == null || target_character.hp > character.hp) {
						target_character = character;
					}
				}
				break;
				
				// ＨＰが高い
			case CharacterData.TargetMethod.kHiestHP:
				for (int i = 0; i < characters.Length; ++i) {
					Character character = characters[i];
					if (target_character == null || target_character.hp < character.hp) {
						target_character = character;
					}
				}
				break;
				
				// パラメータが低い
			case CharacterData.TargetMethod.kLowestParameter:
				{
					int parameter = 0;
					for (int i = 0; i < characters.Length; ++i) {
						Character character = characters[i];
						int character_parameter = character.CalculateTotalParameter();
						// The first character is always taken, then only a strictly smaller total
						// replaces it.
						if (target_character == null || parameter > character_parameter) {
							target_character = character;
							parameter = character_parameter;
						}
					}
				}
				break;
				
				// パラメータが高い
			case CharacterData.TargetMethod.kHiestParameter:
				{
					int parameter = 0;
					for (int i = 0; i < characters.Length; ++i) {
						Character character = characters[i];
						int character_parameter = character.CalculateTotalParameter();
						if (target_character == null || parameter < character_parameter) {
							target_character = character;
							parameter = character_parameter;
						}
					}
				}
				break;

				// 直前の攻撃対象
			case CharacterData.TargetMethod.kLastActionCharacterTarget:
				// The party's last target is used only while alive; otherwise the random fallback
				// applies.
				target_character = this.party_.last_target;
				if (target_character != null && !target_character.is_alive_) {
					target_character = null;
				}
				break;
			}
			
			// ターゲットがいない場合はどこか攻撃する
			if (target_character == null) {
				// characters must be non-empty here, or indexing throws.
				target_character = characters[BattleScene.instance.random.Range(0, characters.Length)];
			}

			return target_character;
		}

		// 総合パラメータを算出
		private int CalculateTotalParameter() {
			// Sum of the four current modified stats; HP is not included.
			return this.power + this.defense + this.recovery + this.guts;
		}

		//--------------------
		// キャラクタービジュアルオブジェクトの生成
		public CharacterVisualObject CreateCharacterVisualObject() {
			// A fresh copy of this character's prefab, placed under the same parent with the same
			// position and facing.
			CharacterVisualObject cvo = BattleScene.instance.CreateCharacterVisualObject(this.asset_bundle_.Load("prefab"));
			cvo.this_transform.parent = this.this_transform.parent;
			cvo.position_2d = this.position_2d;
			cvo.direction = this.direction;
			this.created_character_visual_list_.AddLast(cvo.node);
			return cvo;
		}
		
		// 生成したキャラクタービジュアルオブジェクトのすべて破棄
		public void DestroyAllCreatedCharacterVisualObject() {
			foreach (CharacterVisualObject cvo in created_character_visual_list_) {
				// Destroy takes effect at the end of the frame, while the list is emptied at once.
				Destroy(cvo.gameObject);
			}
			created_character_visual_list_.Clear();
		}

		// スクリプトからのdestroy処理
		public override void DestroyFromLua ()
		{
			// Scripts cannot remove a character; the call only logs a warning.
			Debug.LogWarning("Can't destroy Character.");
		}
		
		/////////////////////////////////////////////////////////////////////
		// ボスエフェクトを出す
		private void
		SpawnBossEffect()
		{
			// Guarded so a second call never spawns a second aura pair.
			if (this.boss_effects_ == null) {
				BattleScene battle_scene = BattleScene.instance;
				string[] effect_names = { "boss_ora_01", "boss_ora_01_back" };
				this.boss_effects_ = new EffectObject[effect_names.Length];
				for (int i = 0; i < boss_effects_.Length; ++i) {
					EffectObject effect = battle_scene.effect_pool.SpawnEffect(effect_names[i]);
					effect.transform.parent = this.this_transform_;
					// The aura takes the characteristic colour; SetCharacteristicColor and the
					// death fade update it later.
					effect.color_mul_original = true;
					effect.color = this.characteristic_color_;
					this.boss_effects_[i] = effect;
				}
				RepositionBossEffect();
			}
		}

		private void
		DespawnBossEffect()
		{
			if (this.boss_effects_ != null) {
				for (int i = 0; i < boss_effects_.Length; ++i) {
					// The effects are stopped and the references dropped; they are not destroyed
					// here.
					boss_effects_[i].Stop();
				}
				this.boss_effects_ = null;
			}
		}

		private void
		RepositionBossEffect()
		{
			if (this.boss_effects_ != null) {
				Vector3[] offsets = {
					new Vector3(0.0f, 200.0f, 0.0f),
					new Vector3(0.0f, 200.0f, 14.0f)
				};

				for (int i = 0; i < this.boss_effects_.Length; ++i) {
					// Both sit 200 units above the character at its x and y; depth is reset to 0
					// and 14, so a character at (100, 50, 3) puts them at (100, 250, 0) and (100,
					// 250, 14).
					this.boss_effects_[i].transform.position = new Vector3(this.this_transform_.position.x , this.this_transform_.position.y, 0.0f) + offsets[i];
				}
			}
		}

		
		/////////////////////////////////////////////////////////////////////
		// キャラクターエフェクト初期化
		private void InitializeCharacterEffect() {
			this.character_effect_ = new CharacterEffect();
			this.character_effect_.Initialize();
			// Every fixed and rate modifier is wired to its stat's Calculate method, so any effect
			// change updates the stat immediately.
			this.character_effect_.hp_fixed.on_change += CalculateMaxHp;
			this.character_effect_.hp_rate.on_change += CalculateMaxHp;
			this.character_effect_.power_fixed.on_change += CalculatePower;
			this.character_effect_.power_rate.on_change += CalculatePower;
			this.character_effect_.defense_fixed.on_change += CalculateDefense;
			this.character_effect_.defense_rate.on_change += CalculateDefense;
			this.character_effect_.recovery_fixed.on_change += CalculateRecovery;
			this.character_effect_.recovery_rate.on_change += CalculateRecovery;
			this.character_effect_.guts_fixed.on_change += CalculateGuts;
			this.character_effect_.guts_rate.on_change += CalculateGuts;
			this.character_effect_.skill_cost_fixed.on_change += CalculateSkillCost;
			this.character_effect_.skill_cost_rate.on_change += CalculateSkillCost;
		}

		// 最大Ｈｐを計算
		private void CalculateMaxHp() {
			if (this.data_ != null) {
				// Rate scales the base, then the fixed part is added: base 1200, rate 1.1 and
				// fixed 50 give 1320 + 50 = 1370.
				int max_hp = Mathf.FloorToInt(this.data_.hp_ * this.character_effect_.hp_rate.value) + this.character_effect_.hp_fixed.value;
				// Max HP never falls below 1, so CheckLowHp never divides by zero after this
				// point.
				max_hp = Mathf.Clamp(max_hp, 1, 9999);
				if (this.max_hp_ != max_hp) {
					this.max_hp_ = max_hp;

					// 今の体力が最大値を超えないように再設定
					SetHp(this.hp_);

					// 瀕死状態かチェック
					CheckLowHp();

					if (this.on_change_max_hp != null) {
						this.on_change_max_hp();
					}
				}
			}
		}
		
		// 攻撃力を計算
		private void CalculatePower() {
			if (this.data_ != null) {
				// Same rate-then-fixed rule as max HP, floored at 0: attack 300, rate 1.25 and
				// fixed -20 give 355.
				this.power_ = Mathf.FloorToInt(this.data_.attack_ * this.character_effect_.power_rate.value) + this.character_effect_.power_fixed.value;
				if (this.power_ < 0) {
					this.power_ = 0;
				}
			}
		}

		// 守備力を計算
		private void CalculateDefense() {
			if (this.data_ != null) {
				this.defense_ = Mathf.FloorToInt(this.data_.defense_ * this.character_effect_.defense_rate.value) + this.character_effect_.defense_fixed.value;
				if (this.defense_ < 0) {
					this.defense_ = 0;
				}
			}
		}

		// スキル回復を計算
		private void CalculateRecovery() {
			if (this.data_ != null) {
				this.recovery_ = Mathf.FloorToInt(this.data_.recover_ * this.character_effect_.recovery_rate.value) + this.character_effect_.recovery_fixed.value;
				if (this.recovery_ < 0) {
					this.recovery_ = 0;
				}
			}
		}
		
		// 根性を計算
		private void CalculateGuts() {
			if (this.data_ != null) {
				this.guts_ = Mathf.FloorToInt(this.data_.guts_ * this.character_effect_.guts_rate.value) + this.character_effect_.guts_fixed.value;
				if (this.guts_ < 0) {
					this.guts_ = 0;
				}
			}
		}

		// スキルコストを計算
		private void CalculateSkillCost() {
			if (this.data_ != null) {
				int skill_cost = this.data_.skill_cost_;
				// Negative base costs skip modifiers and stay negative, which CanUseSkill treats
				// as no skill.
				if (skill_cost >= 0) {
					// Base 20, rate 0.5 and fixed -15 give 10 - 15 = -5, raised to 1 below.
					skill_cost = Mathf.FloorToInt(skill_cost * this.character_effect_.skill_cost_rate.value) + this.character_effect_.skill_cost_fixed.value;

					// スキルコストは0以下にならない
					if (skill_cost <= 0) {
						skill_cost = 1;
					}
				}
				// Only a real change raises on_change_skill_cost.
				if (this.skill_cost_ != skill_cost) {
					this.skill_cost_ = skill_cost;

					if (this.on_change_skill_cost != null) {
						this.on_change_skill_cost();
					}
				}
			}
		}

		// ステータスリセット
		private void ResetParameter() {
			// バッファーリセット
			ResetBuffer();

			// エフェクトリセット
			this.character_effect_.RemoveAll();

			// 推定ダメージのリセット
			ResetImaginaryDamage();

			// Direct writes skip SetHp, so no HP, low-HP or ability events fire during the reset.
			this.max_hp_ = 0;
			this.hp_ = 0;
			this.power_ = 0;
			this.defense_ = 0;
			this.recovery_ = 0;
			this.guts_ = 0;
			this.skill_cost_ = 0;
		}

		// バッフリセット
		private void ResetBuffer() {
			// Each removal goes through RemoveBuffer, giving every buffer its disable event.
			for (int i = 0; i < this.buffer_list_.Length; ++i) {
				RemoveBuffer(this.buffer_list_[i]);
			}
			this.buffer_target_character_ = null;
			this.armor_point_ = 0;
		}
		
		// バッファー効果対象のキャラクターを設定
		private void SetBufferTargetCharacter(Character character) {
			// The on_dead subscription moves from the old target to the new one, so only the
			// current forced target can clear kTarget.
			if (this.buffer_target_character_ != null) {
				this.buffer_target_character_.on_dead -= BufferTargetCharacterOnDead;
			}
			this.buffer_target_character_ = character;
			if (this.buffer_target_character_ != null) {
				this.buffer_target_character_.on_dead += BufferTargetCharacterOnDead;
			}
		}

		private void BufferTargetCharacterOnDead() {
			// When the forced target dies, the kTarget buffer that points at it is removed.
			RemoveBuffer(this.buffer_list_[(int)CharacterBuffer.Kind.kTarget]);
		}
		
		// アクションテーブルを初期化
		private void InitializeActionTable() {
			// Stack trace: self table, then a new table, then Battle.common_actions_metatable_ set
			// as the new table's metatable.
			ILuaState lua = this.lua_table_.lua;
			this.lua_table_.Push();
			lua.NewTable();

			lua.GetGlobal("Battle");
			lua.GetField(-1, "common_actions_metatable_");
			lua.Remove(-2);
			lua.SetMetaTable(-2);

			// Stores the new table as self.actions_, then pops the self table, leaving the stack
			// as it was.
			lua.SetField(-2, "actions_");
			lua.Pop(1);
		}
		
		// 初期化
		private void Awake() {
			// Caches the transform before any other method reads this_transform_.
			this.this_transform_ = this.transform;
		}

		// 破棄
		private void OnDestroy() {
			if (this.lua_table_ != null) {
				ILuaState lua = this.lua_table_.lua;
				this.lua_table_.Push(lua);
				lua.PushNil();
				// Clears _this so the Lua-side table no longer refers to this destroyed instance
				// before the reference is disposed.
				lua.SetField(-2, "_this");
				lua.Pop(1);
				this.lua_table_.Dispose();
				this.lua_table_ = null;
			}
		}

		// ＨＰ設定
		private void SetHp(int value) {
			// The early check skips equal values; the second check catches values that only match
			// after clamping, so setting 150 when at 100 of 100 fires nothing.
			if (this.hp_ != value) {
				// 最大値を超えないようにクランプ
				value = Mathf.Clamp(value, 0, this.max_hp_);

				if (this.hp_ != value) {
					this.hp_ = value;

					// 瀕死状態かチェック
					CheckLowHp();

					// ＨＰが変わった
					OnChangeHP();

					if (this.on_change_hp != null) {
						this.on_change_hp();
					}
				}
			}
		}

		// 瀕死状態かチェック
		private void CheckLowHp() {
			// With max HP 0 the rate stays 0, which counts as low HP.
			float rate = 0.0f;
			if (this.max_hp_ > 0) {
				rate = (float)this.hp_ / (float)this.max_hp_;
			}
			// Max 1000 with a 0.25 border: 250 HP is low, 251 is not.
			bool low_hp = rate <= BattleScene.instance.settings.low_hp_border_;
			if (this.is_low_hp_ != low_hp) {
				// The voice request is raised only on entering low HP and cleared on leaving it.
				this.is_low_hp_ = low_hp;

				// 瀕死の声を再生
				this.play_low_hp_voice_ = this.is_low_hp_;
			}
		}

		// ✕✕連目のげんこつを設定
		private void SetCaltavanChain(int caltavan_chain) {
			if (this.caltavan_chain_ != caltavan_chain) {
				this.caltavan_chain_ = caltavan_chain;
			}
		}

		// 特徴の色を設定
		private void SetCharacteristicColor(Color color) {
			// Live aura effects take the new colour at once.
			this.characteristic_color_ = color;

			// ボスエフェクトの色を変える
			if (this.boss_effects_ != null) {
				for (int i = 0; i < this.boss_effects_.Length; ++i) {
					this.boss_effects_[i].color = color;
				}
			}
		}

	    /////////////////////////////////////////////////////////////////////
		// アニメーションコールバック
		private void OnSpriteAnimationComplted(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
			// ダメージアニメーション
			if (this.hp_ > 0 && string.Compare(clip.name, this.damage_animation_name_) == 0) {
				// After a damage clip a living character returns to idle; at 0 HP the last damage
				// frame stays.
				animator.Play(this.idle_animation_name_);
			}
		}
		
		/////////////////////////////////////////////////////////////////////
	    // 倒れたとき
	    private void OnDead() {
			// 全タイプのバッファーを削除
			for (int i = 0; i < this.buffer_list_.Length; ++i) {
				// kCantResurrection survives death so it can still block Resurrection.
				if (i != (int)CharacterBuffer.Kind.kCantResurrection) {
					this.RemoveBuffer(this.buffer_list_[i]);
				}
			}

			BattleScene battle_scene = BattleScene.instance;

			// 死亡の声を再生
			string die_voice = battle_scene.settings.die_voice_;
			// The death voice comes from this character's own bundle; a missing clip plays
			// nothing.
			AudioClip audio_clip = LoadAsset(die_voice, typeof(AudioClip)) as AudioClip;
			if (audio_clip != null) {
				GameSystem.instance.audio_system.PlayVoice(audio_clip);
			}

			// 瀕死の声を再生フラグをオフ
			this.play_low_hp_voice_ = false;

			// ダウンカウント
			if (battle_scene.IsPlayerPartyCharacter(this) && battle_scene.player_data.knockdown_count_ < Int32.MaxValue) {
				// The knockdown count stops at Int32.MaxValue instead of overflowing.
				battle_scene.player_data.knockdown_count_++;
			}

			// ドロップ・ゲレン生成可能か
			if (!battle_scene.IsUserPartyCharacter(this)) {
				// ドロップ
				if (data.drop_type_ != null) {
					// アイテムドロップ開始
					BattleScene.instance.StartCoroutine(DropItem());
				}

				// ゲレン
				if (data.guren_ > 0) {
					// Enemy deaths grant currency plus a coin effect just in front of the
					// character.
					battle_scene.AddGuren(data.guren_);
					EffectObject effect = battle_scene.effect_pool.SpawnEffect("ui_coin_light_00");
					effect.transform.position = this.this_transform_.position + new Vector3(0, 0, -0.1f);
				}
			}

			// 倒されたことを通知
			this.party.OnMemberKnockout();

			// 死亡コールバック
			if (this.on_dead != null) {
				// Runs after party.OnMemberKnockout, so handlers see the updated party state.
				this.on_dead();
			}

			// 死亡コルーチン開始
			this.dead_coroutine_ = DeadCoroutine();

			// バトルピース発生チェック
			if (battle_scene.IsUserParty(this.party_) && (battle_scene.random.Range(0, 100) < battle_scene.settings.battle_piece_drop_on_player_character_knockdown_probability_)) {
				this.party_.SpawnBattlePieceEnergy(this_transform_.position);
			}
			if (battle_scene.IsUserParty(this.party_.opponent_party) && (battle_scene.random.Range(0, 100) < battle_scene.settings.battle_piece_drop_on_enemy_character_knockdown_probability_)) {
				this.party_.opponent_party.SpawnBattlePieceEnergy(this_transform_.position);
			}

			// 敵全滅でウェーブ終了イベント通知
			if (battle_scene.IsUserParty(this.party_.opponent_party) && !this.party_.IsAlive()) {
				// The wave ends on the enemy side's last knockdown.
				battle_scene.OnWaveLastEmenyKnockdown(this);
			}
	    }
		
		// アイテムドロップ処理
		private IEnumerator DropItem() {
			BattleScene scene = BattleScene.instance;
			// is_droping_ stays true until every item has spawned; the coroutine runs on
			// BattleScene, so it continues after this object is deactivated.
			this.is_droping_ = true;
			{
				// 単体ドロップ
				if (this.data.drop_type_.Length == 1) {
					Vector3 position = this.this_transform_.position;
					position.y += 50;
					position.z += 0.1f;
					// A single drop appears at once, 50 units above the character.
					scene.SpawnDropItemObject(position, this.data.drop_type_[0]);
					scene.PlaySe("battle_itemget");
				} else if (this.data.drop_type_.Length > 1) {	// 複数ドロップ
					// ドロップするまで時間差をつける
					yield return new WaitForSeconds(2.5f);
					// Several drops wait 2.5 seconds, then appear 0.2 seconds apart on a radius-50
					// circle centred 50 units up, each jittered by up to 5 units.
					for (int i = 0; i < data.drop_type_.Length; ++i) {
						Vector3 position = this.this_transform_.position;
						float ang = scene.random.Range(0f, 1f);
						position.x += Mathf.Sin(Mathf.PI * 2 * ang) * 50 + scene.random.Range(-5f, 5f);
						position.y += Mathf.Cos(Mathf.PI * 2 * ang) * 50 + scene.random.Range(-5f, 5f) + 50;
						position.z += 0.1f * i;	// 描画順調整
						scene.SpawnDropItemObject(position, this.data.drop_type_[i]);
						scene.PlaySe("battle_itemget");
						yield return new WaitForSeconds(0.2f);
					}
				}
			}
			this.is_droping_ = false;
		}
		
		// 死亡コルーチン呼び出し
		private void CallDeadCoroutine(float delta_time) {
			// Each MoveNext runs up to the next yield; the yielded setter then receives this
			// frame's time, which the coroutine reads on the following step.
			bool ret = this.dead_coroutine_.MoveNext();
			if (ret) {
				Action<float> setter = this.dead_coroutine_.Current as Action<float>;
				if (setter != null) {
					setter(delta_time);
				}
			} else {
				// A finished coroutine clears the field, so is_dieing turns false.
				this.dead_coroutine_ = null;
			}
		}
		
		// 死亡コルーチン
		private IEnumerator DeadCoroutine() {
			// 実行デルタ時間設定バッファー
			float delta_time = 0;
			// The lambda writes into the coroutine's local, the only way CallDeadCoroutine can
			// hand it the frame time.
			Action<float> delta_time_setter = (float value) => { delta_time = value; };

			// Waitフラグ
			bool effect_wait = false;

			// ボスエフェクト
			if (this.data_.boss_flag_ && this.data_.size_x_ * this.data_.size_y_ >= 6) {
				BattleScene scene = BattleScene.instance;
				EffectObject effect = scene.effect_pool.SpawnEffect("boss_end_00");
				effect.transform.position = this_transform_.position + new Vector3(0.0f, 100.0f, -0.5f);
				effect_wait = true;
				Action<EffectObject> on_end = null;
				// The handler removes itself, so on_end is declared null first to let the lambda
				// refer to it.
				on_end = (EffectObject effect_object) => {
					effect.on_end -= on_end;
					effect_wait = false;
				};
				effect.on_end += on_end;
				effect.Play();
			}

			{	// フェードアウト
				// Frame times of 0.4 give timer steps 0.4, 0.8 and 1.0, so the fade takes three
				// steps.
				const float fade_time = 1.0f;

				// フェード色
				Color from_color = this.sprite_.color;
				Color to_color = Color.clear;

				// フェードタイマー
				float timer = 0;

				// フェード処理
				while (timer < fade_time) {
					// フレーム時間が渡ってくるまで待機
					yield return delta_time_setter;

					// タイマー短縮
					timer += delta_time;
					// Clamping makes the last step land exactly on the transparent colour.
					if (timer >= fade_time) {
						timer = fade_time;
					}
					float timer_rate = timer / fade_time;

					// フェードをかける
					if (this.sprite_ != null) {
						this.sprite_.color = Color.Lerp(from_color, to_color, timer_rate);
					}

					// ボスエフェクトフェード
					if (this.boss_effects_ != null) {
						Color c = this.characteristic_color_;
						// Aura alpha falls with the same ratio as the sprite fade.
						c.a *= 1.0f - timer_rate;
						for (int i = 0; i < this.boss_effects_.Length; ++i) {
							this.boss_effects_[i].color = c;
						}
					}
				}
			}

			// エフェクトが残っている場合
			while (effect_wait) {
				// A big boss stays until its end effect reports completion, even after the fade.
				yield return delta_time_setter;
			}

			// GameObjectを非アクティブにする
			this.gameObject.SetActive(false);
		}

		// このターンの推定ダメージを管理するクラス
		private class ImaginaryDamageData
		{
			// 管理ノード
			private LinkedListNode<ImaginaryDamageData> node_;

			// 攻撃者
			private Character source_;

			// ダメージ
			private int damage_;

			// 初期化
			public ImaginaryDamageData(Character source) {
				// The node holds this object, so the list can remove an entry in constant time
				// through it.
				this.node_ = new LinkedListNode<ImaginaryDamageData>(this);
				this.source_ = source;
				this.damage_ = 0;
			}

			// 管理ノードの取得
			public LinkedListNode<ImaginaryDamageData> node {
				get { return this.node_; }
			}

			// 攻撃者の取得
			public Character source {
				get { return this.source_; }
			}

			// ダメージ
			public int damage {
				get { return this.damage_; }
				set { this.damage_ = value; }
			}
		}

		// トータルダメージを管理するクラス
		private class TotalDamageData
		{
			// 管理ノード
			private LinkedListNode<TotalDamageData> node_;
			
			// 攻撃者
			private Character source_;

			// ダメージ
			private int damage_;

			// ダメージ数字
			private TotalDamageNumber number_;

			// 位置
			private int position_;

			// 初期化
			public TotalDamageData(Character source) {
				// As with estimates, the node carries this entry so the list can unlink it
				// directly.
				this.node_ = new LinkedListNode<TotalDamageData>(this);
				this.source_ = source;
				this.damage_ = 0;
				// The number is spawned at construction and locked; AddTotalDamage then positions
				// and colours it.
				this.number_ = BattleScene.instance.SpawnTotalDamageNumber(Vector3.zero);
				// Stays locked until the attacker is released through UnlockTotalDamage.
				this.number_.locked = true;
			}

			// 管理ノードの取得
			public LinkedListNode<TotalDamageData> node {
				get { return this.node_; }
			}

			// 攻撃者の取得
			public Character source {
				get { return this.source_; }
			}

			// ダメージ
			public int damage {
				get { return this.damage_; }
				set { SetDamage(value); }
			}

			// ダメージ数字
			public TotalDamageNumber number {
				get { return this.number_; }
			}

			// ダメージ数字位置
			public int position {
				get { return this.position_; }
				set { this.position_ = value; }
			}

			// ダメージ数字のロック解除
			public void Unlock() {
				// Clears the lock that was set when the number was spawned.
				this.number_.locked = false;
			}

			// ダメージを反映
			private void SetDamage(int damage) {
				this.damage_ = damage;
				// Every damage update is pushed to the on-screen number straight away.
				this.number_.Set(this.damage_);
			}
		}
	}
}
