/*
 * Runs one side of a battle: six character slots, a guts gauge, hit count, linked level, damage
 * totals and battle-piece energy pickups. Initialize must run before SetData, because it creates
 * the PartyEffect that SetData's reset clears, and it builds or repairs the character children
 * that SetData fills. The turn hooks called from Lua forward to each valid character and keep the
 * party counters up to date. The private setters raise their change events only when the stored
 * value really changes. Attack targets come from a two-column, three-row slot grid held as
 * bitmasks, and only one battle-piece energy animation can run at a time.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Battle {

public class Party : MonoBehaviour {

    /// <summary>
    /// GetAttackTargets has no branch for kDefault, so like any other unmatched value it leaves the
    /// mask at zero and returns an empty array.
    /// </summary>
    public enum AttackArea {
        kDefault = -1,
        kPoint,
        kHorizontalLine,
        kVerticalLine,
        kAll,
        kAdjacent,
    }

    /// <summary>
    /// SetData raises on_change_max_guts, on_change_guts, on_change_hit_count and
    /// on_change_linked_level every time it loads non-null data. Elsewhere these events fire only
    /// through setters that compare the old and new values first.
    /// </summary>
    public event System.Action on_change_max_guts;
    public event System.Action on_change_guts;
    public event System.Action on_change_linked_level;
    public event System.Action on_change_hit_count;
    public event System.Action on_change_total_damage;
    public event System.Action on_member_knockout;
    public event System.Action on_change_ready_battle_piece_index;

    [SerializeField] private Party opponent_party_ = null;
    [SerializeField] private GameObject character_prefab_ = null;
    /// <summary>
    /// CreateCharacters keeps this serialized array only when it holds exactly six non-null
    /// entries; otherwise it rebuilds the whole set.
    /// </summary>
    [SerializeField] private Character[] characters_ = new Character[0];
    [SerializeField] private PartyData data_ = null;

    private int max_guts_ = 0;
    private int guts_ = 0;
    /// <summary>
    /// Guts that are owed but not yet given: OnEndOfTurn adds them to guts through the clamping
    /// setter and then sets them back to zero.
    /// </summary>
    private int next_guts_recover_ = 0;
    private PartyEffect party_effect_= null;
    /// <summary>
    /// Non-null while an energy animation runs; CanSpawnBattlePieceEnergy refuses new spawns until
    /// the coroutine clears it at its end.
    /// </summary>
    private ManualUpdateCoroutine battle_piece_energy_coroutine_= null;
    /// <summary>
    /// Indices into data_.battle_piece_data_, not piece ids, kept in array order; spawning picks
    /// one of them at random.
    /// </summary>
    private int[] valid_battle_piece_data_indices_ = new int[0];
    /// <summary>
    /// A negative value means no piece is ready. A new energy can spawn only then, and the first
    /// energy to land sets this index.
    /// </summary>
    private int ready_battle_piece_index_ = -1;

    [SerializeField] private CharacterVisualObject.Direction direction_ =
        CharacterVisualObject.Direction.kLeft;
    [SerializeField] private Vector2 charactar_position_random_size_ = Vector2.zero;
    /// <summary>
    /// Indexed by party position, so it needs at least as many entries as the highest slot that
    /// CalculatePosition2D can reach.
    /// </summary>
    [SerializeField] private Vector2[] character_positions_ = new Vector2[0];
 
    private bool own_turn_ = false;
    private int hit_count_ = 0;
    /// <summary>
    /// Reset to zero at the start of this party's own turn and by ResetCaltavanChain.
    /// </summary>
    private int caltavan_chain_ = 0;
    /// <summary>
    /// Held between 0 and 9 by SetLinkedLevel and AddLinkedLevel.
    /// </summary>
    private int linked_level_ = 0;
    private bool skill_super_cooperation_ = false;
    /// <summary>
    /// Counts knockouts so far and stops at int.MaxValue; each valid member gets the updated count.
    /// </summary>
    private int knockout_count_ = 0;
    /// <summary>
    /// turn_total_damage_ resets at the start of this party's own turn, while total_damage_ keeps
    /// growing and feeds SetPvPResultData. Both stop at int.MaxValue.
    /// </summary>
    private int turn_total_damage_ = 0;
    private int total_damage_ = 0;
    private Character[] action_order_ = null;
    private Character last_target_ = null;

    public PartyData data { get { return data_; } }
    public Character[] characters { get { return characters_; } }
    public int max_guts { get { return max_guts_; } }
    /// <summary>
    /// Writes go through SetGuts, so any value is clamped to 0..max_guts_ and the event fires only
    /// on a real change.
    /// </summary>
    public int guts { get { return guts_; } set { SetGuts( value ); } }
    public int next_guts_recover { get { return next_guts_recover_; } set { next_guts_recover_ = value; } }
    public PartyEffect party_effect { get { return party_effect_; } }
    public int[] valid_battle_piece_data_indices { get { return valid_battle_piece_data_indices_; } }
    public int ready_battle_piece_index { get { return ready_battle_piece_index_; } set { SetReadyBattlePieceIndex( value ); } }
    public bool own_turn { get { return own_turn_; } }
    public int hit_count { get { return hit_count_; } }
    public int caltavan_chain { get { return caltavan_chain_; } set { caltavan_chain_ = value; } }
    public int linked_level { get { return linked_level_; } set { SetLinkedLevel( value ); } }
    public bool skill_super_cooperation { get { return skill_super_cooperation_; } set { skill_super_cooperation_ = value; } }
    public int turn_total_damage { get { return turn_total_damage_; } }
    public Party opponent_party { get { return opponent_party_; } }
    public GameObject character_prefab { get { return character_prefab_; } }
    public CharacterVisualObject.Direction direction { get { return direction_; } }

    public Character[] action_order { get { return action_order_; } }
    public Character last_target { get { return last_target_; } set { last_target_ = value; } }

    // lua用変数
    protected UniLuaHelper.LuaTable lua_table_ = null;

    // luaの初期化
    public void Initialize( UniLua.ILuaState lua ) {
        // Pushes a Lua wrapper around this party, then pulls it off the stack as a LuaTable
        // handle. PushLuaTable and OnDestroy use that handle later.
        UniLuaHelper.Utility.PushInstance( lua, "ellania.Battle.Lua.Party", new ellania.Battle.Lua.Party( this ) );
        lua_table_ = UniLuaHelper.LuaTable.Pull( lua );

        // Must run before SetData, because ResetParameter calls RemoveAll on the object created
        // here.
        InitializePartyEffect();

        // キャラクター生成
        CreateCharacters();

        // Each character gets its party back-reference before its own Initialize runs, and its
        // facing is copied from this party.
        for ( int i = 0; i < characters_.Length; ++ i ) {
            characters_[ i ].party = this;
            characters_[ i ].Initialize( lua );
            characters_[ i ].direction = direction_;
        }
    }

    /// <summary>
    /// Loads party data into the slots. asset_bundles is indexed directly, so the asset_id_ of
    /// every non-null character must be a key in it. A missing cut-in collection just passes null.
    /// With null data only ResetParameter runs: the gauges go to zero, no events fire and the
    /// characters are left as they were.
    /// </summary>
    public void SetData( PartyData data,  Dictionary<int, AssetBundleInterface> asset_bundles ,Dictionary<int, tk2dSpriteCollectionData> cutin_sprite_collections) {
        ResetParameter();

        data_ = data;

        if ( data_ != null )
        {
            // Takes the base value with no party-effect bonus, since ResetParameter has just
            // removed every effect node.
            max_guts_ = data_.guts_;
            if ( on_change_max_guts != null )
            { on_change_max_guts(); }

            guts_ = 0;
            if ( on_change_guts != null )
            { on_change_guts(); }

            next_guts_recover_ = 0;
            hit_count_ = 0;
            if ( on_change_hit_count != null )
            { on_change_hit_count(); }

            caltavan_chain_ = 0;
            linked_level_ = 0;
            if ( on_change_linked_level != null )
            { on_change_linked_level(); }

            skill_super_cooperation_ = false;
            knockout_count_ = 0;

            turn_total_damage_ = 0;
            total_damage_ = 0;

            action_order_ = null;
            last_target_ = null;

            for ( int i = 0; i < characters_.Length; ++ i )
            {
                // Slots past the end of data_.characters_, or with null data, are cleared and
                // deactivated.
                CharacterData character_data = i < data_.characters_.Length ? data_.characters_[i] : null;

                if ( character_data != null )
                {
                    // キャラクター有効
                    characters_[i].gameObject.SetActive( true );
                    tk2dSpriteCollectionData cutin_sprite_collection = null;
                    int character_id = character_data.character_id_;
                    cutin_sprite_collections.TryGetValue( character_id ,out cutin_sprite_collection);
                    characters_[ i ].SetData( character_data,asset_bundles[character_data.asset_id_],cutin_sprite_collection );
                    characters_[i].party_position = i;
                }
                else
                {
                    // キャラクター無効
                    characters_[i].SetData( null, null, null );
                    characters_[i].gameObject.SetActive( false );
                }
            }
        }
    }

    /// <summary>
    /// Keeps the index of each non-null piece whose id appears in valid_script_ids; the break stops
    /// a repeated id from adding an index twice. For example, ids [10, null, 20, 30] with valid ids
    /// [30, 10] give [0, 3].
    /// </summary>
    public void SetValidBattlePieceIndices( int[] valid_script_ids ) {
        var indices = new List<int>();
        for ( int i = 0; i < data_.battle_piece_data_.Length; ++ i ) {
            var data = data_.battle_piece_data_[ i ];
            if ( data != null ) {
                int id = data.id_;
                for ( int j = 0; j < valid_script_ids.Length; ++ j ) {
                    if ( valid_script_ids[ j ] == id ) {
                        indices.Add( i );
                        break;
                    }
                }
            }
        }

        valid_battle_piece_data_indices_ = indices.ToArray();
    }

    public void SetActionOrder() {
		// Only valid characters join the order. They are sorted by their stored action_order_,
		// with ties broken by party position, and then renumbered 0..n-1. For example, orders 5,
		// 2, 5 at positions 0, 1, 2 become position 1 = 0, position 0 = 1, position 2 = 2.
		action_order_ = GetCharacterArray( CharacterIsValid );
		System.Array.Sort( action_order_, ActionOrderSortFunc );

		for ( int i = 0; i < action_order_.Length; ++ i ) {
			action_order_[ i ].data.action_order_ = i;
		}
    }

    private int ActionOrderSortFunc( Character lhs, Character rhs ) {
		int result = lhs.data.action_order_ - rhs.data.action_order_;
		if ( result == 0 ) {
			result = lhs.party_position - rhs.party_position;
		}
		return result;
    }

    /// <summary>
    /// Checks is_alive on every slot with no is_valid filter, and returns true at the first living
    /// one.
    /// </summary>
    public bool IsAlive() {
        for ( int i = 0; i < characters_.Length; ++ i ) {
            if ( characters_[ i ].is_alive ) { return true; }
        }
        return false;
    }

    /// <summary>
    /// True when no character that CanAction still has acted unset; a party with no slots also
    /// counts as acted.
    /// </summary>
    public bool Acted() {
        for ( int i = 0; i < characters_.Length; ++ i ) {
            Character character = characters_[ i ];
            if ( character.CanAction() && ! character.acted ) {
                return false;
            }
        }
        return true;
    }

    // lua呼出
    public void OnUpdate( float delta_time ) {
        for ( int i = 0; i < characters_.Length; ++ i ) {
            Character character = characters[ i ];
            // Invalid characters and characters flagged wait get no update this frame.
            if ( character.is_valid && ! character.wait ) {
                character.OnUpdate( delta_time );
            }
        }
    }

    // lua呼出
    public void OnStartOfBattle() {
        for ( int i = 0; i < characters_.Length; ++ i ) {
            Character character = characters_[ i ];
            if ( character.is_valid ) {
                character.OnStartOfBattle();
            }
        }

        // ステータスを初期化
        for ( int i = 0; i < characters_.Length; ++ i ) {
            Character character = characters_[ i ];
            if ( character.is_valid ) {
                character.hp = character.max_hp;
            }
        }
    }

    // lua呼出
    public void OnStartOfWave() {
        // Goes through the property, so listeners hear about it when the level was above zero.
        linked_level = 0;
        last_target_ = null;

        for ( int i = 0; i < characters_.Length; ++ i ) {
            if ( characters_[ i ].is_valid ) {
                characters_[ i ].OnStartOfWave();
            }
        }
    }

    // lua呼出
    public void OnStartOfTurn( bool own ) {
        // Only this party's own turn sets own_turn_ and clears the chain and turn damage;
        // characters are notified for either side's turn.
        if ( own ) {
            own_turn_ = true;
            caltavan_chain_ = 0;
            turn_total_damage_ = 0;
        }

        for ( int i = 0; i < characters_.Length; ++ i ) {
            if ( characters_[ i ].is_valid ) {
                characters_[ i ].OnStartOfTurn( own );
            }
        }
    }

    // lua呼出
    public void OnEndOfTurn( bool own ) {
        // Cleared at the end of either side's turn.
        own_turn_ = false;

        if ( own ) {
            SetHitCount( 0 );
            // Added through the clamping setter, so any surplus is lost. With max 10, guts 8 and 5
            // pending, guts becomes 10.
            guts += next_guts_recover;
            next_guts_recover = 0;
        }

        for ( int i = 0; i < characters_.Length; ++ i ) {
            if ( characters_[ i ].is_valid ) {
                characters_[ i ].OnEndOfTurn( own );
            }
        }
    }

    // Kill時に呼ばれる
    public void OnMemberKnockout() {
        if ( knockout_count_ < int.MaxValue ) {
            ++ knockout_count_;
        }

        if ( on_member_knockout != null ) {
            on_member_knockout();
        }
        
        for ( int i = 0; i < characters_.Length; ++ i ) {
            if ( characters_[ i ].is_valid ) {
                // Characters get the running count, not a flag for this one knockout.
                characters_[ i ].OnFriendKonckout( knockout_count_ );
            }
        }
    }

    public void AddHitCount() {
        // +1
        if ( hit_count_ < int.MaxValue ) {
            SetHitCount( hit_count_ + 1 );
        }
    }

    public bool AddLinkedLevel() {
        bool result = false;
        // Returns false and changes nothing when the level is already at the cap of 9; otherwise
        // it steps the level up through the property so the event fires.
        if ( linked_level_ < 9 ) {
            ++ linked_level;
            result = true;
        }
        return result;
    }

    public void Restore() {
        for ( int i = 0; i < characters.Length; ++ i ) {
            characters[ i ].Restore();
        }
        // Refills guts through the setter so on_change_guts fires if the value moves.
        guts = max_guts;
    }

    public void ResetCaltavanChain() {
        // Clears the party chain, each character's chain and the super-cooperation flag together.
        caltavan_chain_ = 0;
        for ( int i = 0; i < characters.Length; ++ i ) {
            characters[ i ].caltavan_chain = 0;
        }
        skill_super_cooperation_ = false;
    }

    public void AddTotalDamage( int damage ) {
        // Zero or negative damage is ignored. If a sum wraps negative it is replaced by
        // int.MaxValue: for example 2,147,483,000 + 1,000 wraps, so the total becomes
        // int.MaxValue.
        if ( damage > 0 ) {
            int total_damage = turn_total_damage_ + damage;
            if ( total_damage < 0 ) { total_damage = int.MaxValue; }

            if ( turn_total_damage_ != total_damage ) {
                turn_total_damage_ = total_damage;
            }
            
            total_damage = total_damage_ + damage;
            if ( total_damage < 0 ) { total_damage = int.MaxValue; }
            
            // Only the battle-long total raises on_change_total_damage; the per-turn total changes
            // without an event.
            if ( total_damage_ != total_damage ) {
                total_damage_ = total_damage;
                if ( on_change_total_damage != null ) {
                    on_change_total_damage();
                }
            }
        }
    }

    public Vector2 CalculatePosition2D( int position, int size_x, int size_y ) {
        // A one-slot character stands on its own slot's position plus random jitter.
        if ( size_x <= 1 && size_y <= 1 ) {
            return character_positions_[ position ] + RandomPostion2D();
        }

        // Moves the base down by size_y-1 rows, with two slots per row, and then takes the
        // midpoint between that slot and the slot size_x-1 along. For example, position 0 at size
        // 2×2 uses slots 2 and 3.
        position += ( size_y - 1 ) * 2;

        return ( character_positions_[ position ] + character_positions_[ position + ( size_x - 1 ) ] ) * 0.5f + RandomPostion2D();
    }

    private Vector2 RandomPostion2D() {
        // Uses the battle scene's shared random source, so this jitter uses draws from the same
        // sequence as the rest of the battle logic.
        var random = BattleScene.instance.random;
        return new Vector2( random.Range( - charactar_position_random_size_.x, charactar_position_random_size_.x ), random.Range( - charactar_position_random_size_.y, charactar_position_random_size_.y ) );
    }

    private void SetGuts( int guts ) {
        // max_guts_ is read at call time, so calling this after max guts drops also pulls the
        // current guts down.
        guts = Mathf.Clamp( guts, 0, max_guts_ );
        if ( guts_ != guts ) {
            guts_ = guts;
            if ( on_change_guts != null ) { on_change_guts(); }
        }
    }

    private void SetReadyBattlePieceIndex( int index ) {
        if ( ready_battle_piece_index_ != index ) {
            ready_battle_piece_index_ = index;
            if ( on_change_ready_battle_piece_index != null ) {
                on_change_ready_battle_piece_index();
            }
        }
    }

    private void SetLinkedLevel( int linked_level ) {
        // Clamps to 0..9, the same cap that AddLinkedLevel checks.
        linked_level = Mathf.Clamp( linked_level, 0, 9 );
        if ( linked_level_ != linked_level ) {
            linked_level_ = linked_level;
            if ( on_change_linked_level != null ) { on_change_linked_level(); }
        }
    }

    private void SetHitCount( int hit_count ) {
        // No clamping here; callers keep the count in range.
        if ( hit_count_ != hit_count ) {
            hit_count_ = hit_count;
            if ( on_change_hit_count != null ) { on_change_hit_count(); }
        }
    }


    // Characterを生成
    private void CreateCharacters() {

        bool create = false;
        // Triggers a rebuild when the serialized array is missing, is not six long, or holds any
        // null.
        if ( characters_ == null || characters_.Length != 6 ) {
            create = true;
        } else {
            for ( int i = 0; i < characters_.Length; ++ i ) {
                if ( characters_[i] == null ) {
                    create = true;
                }
            }
        }

        if ( create ) {

			// シリアライズ出来てないときは、自分でキャラクタを削除してから、再度生成。
            var list = new List< Transform >();
            // Children are copied to a list first and then destroyed in a second loop, so the
            // transform's child list is not changed while it is being enumerated.
            foreach ( Transform child in this.transform ) {
                list.Add( child );
            }
            foreach ( var l in list ) {
                ScriptHelper.DestroyComponentGameObject( l );
            }

			// 親子関係とパラメータの初期化
			characters_ = new Character[ 6 ];
			for ( int i = 0; i < characters_.Length; ++ i ) {
				// Each copy is named after the prefab plus its slot index and placed at the
				// party's local origin.
				var prefab_instance = ScriptHelper.InstantiatePrefab( character_prefab_ ) as GameObject;
				prefab_instance.name = character_prefab_.name + i;
				prefab_instance.transform.parent = this.transform;
				prefab_instance.transform.localPosition = Vector3.zero;
				characters_[i] = prefab_instance.GetComponent<Character>();
			}
        }
    }

    // 有効なキャラクター列挙用指定
    public Character[] GetCharacterArray( System.Func< Character, bool > func ) {
        // Keeps slot order and includes only characters that are valid and pass func.
        var list = new List< Character >();
        for ( int i = 0; i < characters_.Length; ++ i ) {
            var character = characters_[ i ];
            if ( character.is_valid && func( character ) ) {
                list.Add( character );
            }
        }
        
        return list.ToArray();
    }

    // 攻撃対象にするキャラクターを取得する
    public Character[] GetAttackTargets( Character target, AttackArea area, System.Func< Character, bool > func ) {
        
        // kPoint returns the target alone, without checking it against func or is_valid.
        if ( area == AttackArea.kPoint ) {
            return new Character[] { target };

        } else if ( area == AttackArea.kAll ) {
            return GetCharacterArray( func );

        } else {
            // Bit n of the mask stands for slot n, where n = column + row × 2; the column is
            // position % 2 and the row is position / 2.
            int attack_area = 0;

            if ( area == AttackArea.kHorizontalLine ) {
                // line
                int verticalIndex = target.party_position / 2;

                // A three-row-tall target is treated as being in the middle row.
                if ( target.data.size_y_ == 3 ) { verticalIndex = 1; }

                // Row r covers bits 2r and 2r+1. For example, r = 1 gives (1<<4) - (1<<2) = 16 - 4
                // = 12, which is bits 2 and 3.
                attack_area = ( 1 << ( verticalIndex + 1 ) * 2 ) - ( 1 << verticalIndex * 2 );

            } else if ( area == AttackArea.kVerticalLine ) {
                // Column c covers bits c, c+2 and c+4. For example, c = 1 gives 2 | 8 | 32 = 42.
                int horizontalIndex = target.party_position % 2;
                int index = horizontalIndex;
                for ( int i = 0; i < 3; ++ i ) {
                    attack_area |= 1 << ( index & 0x1f );
                    index += 2;
                }
            } else if ( area == AttackArea.kAdjacent ) {
                // Marks the target cell and its orthogonal neighbours inside the 2×3 grid. For
                // example, position 2 (column 0, row 1) marks bits 2, 3, 4 and 0, which gives 29.
                int verticalIndex = target.party_position / 2;
                if ( target.data.size_y_ == 3 ) { verticalIndex = 1; }
                int horizontalIndex = target.party_position % 2;
                attack_area |= 1 << ( ( horizontalIndex + ( verticalIndex * 2 ) ) & 0x1f );
                if ( horizontalIndex + 1 < 2 ) {
                    attack_area |= 1 << ( ( horizontalIndex + 1 + ( verticalIndex * 2 ) ) & 0x1f );
                }
                if ( horizontalIndex - 1 >= 0 ) {
                    attack_area |= 1 << ( ( horizontalIndex - 1 + ( verticalIndex * 2 ) ) & 0x1f );
                }
                if ( verticalIndex + 1 < 3 ) {
                    attack_area |= 1 << ( ( horizontalIndex + ( ( verticalIndex + 1 ) * 2 ) ) & 0x1f );
                }
                if ( verticalIndex - 1 >= 0 ) {
                    attack_area |= 1 << ( ( horizontalIndex + ( ( verticalIndex - 1 ) * 2 ) ) & 0x1f );
                }
            }

            if ( attack_area != 0 ) {
                var list = new List<Character>();

                for ( int i = 0; i < characters_.Length; ++ i ) {
                    var character = characters_[ i ];
                    // A character matches when any bit of its party_area_flag overlaps the mask
                    // and it passes func.
                    if ( character.is_valid && ( character.party_area_flag & attack_area ) != 0 && func( character ) ) {
                        list.Add( character );
                    }
                }

                return list.ToArray();
            }

            return new Character[0];
        }
    }

    public void SpawnBattlePieceEnergy( Vector3 position ) {
        // Returns quietly while an energy animation runs, while a piece is already ready, or when
        // no piece index is valid.
        if ( ! CanSpawnBattlePieceEnergy() ) { return; }

        if ( valid_battle_piece_data_indices_.Length <= 0 ) { return; }

        var scene = BattleScene.instance;
        // Picks one valid piece at random, using the scene's shared random source.
        int index = valid_battle_piece_data_indices_[ scene.random.Range( 0, valid_battle_piece_data_indices_.Length ) ];

        var battle_piece_object = GetBattlePieceObject( scene, index );
        battle_piece_energy_coroutine_ = scene.manual_updater.StartCoroutine( BattlePieceEnergyCoroutine( scene, battle_piece_object, position ) );
    }

    public bool SpawnBattlePieceEnergyByAppli() {
        // Fails without drawing a random number when there is no valid piece.
        if ( valid_battle_piece_data_indices_.Length <= 0 ) { return false; }

        var scene = BattleScene.instance;
        int index = valid_battle_piece_data_indices_[ scene.random.Range( 0, valid_battle_piece_data_indices_.Length ) ];
        return SpawnBattlePieceEnergyByAppli( index );
    }

    public bool SpawnBattlePieceEnergyByAppli( int index ) {
        var scene = BattleScene.instance;
        var appli = scene.appli;
        // Refuses when the appli object is already showing or a spawn is blocked; the coroutine
        // switches appli off again when it finishes.
        if ( appli.gameObject.activeSelf || ! CanSpawnBattlePieceEnergy() ) { return false; }

        var battle_piece_object = GetBattlePieceObject( scene, index );

        appli.gameObject.SetActive( true );
        battle_piece_energy_coroutine_ = scene.manual_updater.StartCoroutine( BattlePieceEnergyAppliCoroutine( scene, battle_piece_object, appli ) );

        return true;
    }

    private bool CanSpawnBattlePieceEnergy() {
        return battle_piece_energy_coroutine_ == null && ready_battle_piece_index < 0;
    }

    private BattlePieceObject GetBattlePieceObject( BattleScene scene, int index ) {
        BattlePieceObject result = null;

        // Outside playoff mode only the player party has a window, so any other party gets null
        // here.
        if ( ! scene.rule_data.strongest_playoff_ ) {
            if ( this == scene.player_party ) {
                result = scene.player_party_information_window.battle_piece_objects[ index ];
            }
        } else {
            if ( this == scene.player_party ) {
                result = scene.strongest_playoff_left_party_information_window.battle_piece_objects[ index ];
            } else {
                result = scene.strongest_playoff_right_party_information_window.battle_piece_objects[ index ];
            }
        }
        return result;
    }

    private void SetBattlePieceEnergy( BattleScene scene, BattlePieceObject battle_piece_object ) {
        string name = null;
        // The first energy to land marks its piece as ready and plays the slot effect. If a piece
        // is already ready, only the overflow effect plays and the ready index stays as it is.
        if ( ready_battle_piece_index_ < 0 ) {
            ready_battle_piece_index = battle_piece_object.index;
            name = "btp_slot_00";
        } else {
            name = "btp_getover_00";
        }

        var effect = scene.effect_pool.SpawnEffect( name );
        var effect_transform = effect.transform;
        effect_transform.gameObject.layer = battle_piece_object.gameObject.layer;
        effect_transform.SetLayerAllChildren();
        // The effect uses the piece's layer and sits slightly nearer the camera on z so it shows
        // in front of the piece.
        effect_transform.position = battle_piece_object.transform.position + new Vector3( 0.0f, 0.0f, -0.5f );
    }

    private System.Collections.IEnumerator BattlePieceEnergyCoroutine( BattleScene scene, BattlePieceObject battle_piece_object, Vector3 position ) {
        var effect = scene.effect_pool.SpawnEffect( "btp_get_00" );
        effect.gameObject.layer = battle_piece_object.gameObject.layer;
        var effect_transform = effect.transform;
        effect_transform.SetLayerAllChildren();

        scene.PlaySe("battle_battlepeaceget");

        Vector3 from = position + new Vector3( 0.0f, 0.0f, -0.1f );
        Vector3 to = battle_piece_object.transform.position + new Vector3( 0.0f, 0.0f, -2.0f );
        effect_transform.position = from;
        // The sign of from.x picks which way the arc bends, so effects from either half of the
        // screen curve differently.
        Vector3 normal = new Vector3( 0.0f, 0.0f, ( from.x >= 0.0f ) ? 1.0f : -1.0f );
        Vector3 cross = Vector3.Cross( to - from, normal );
        // The control point is pushed sideways by the full path length. For example, from (0,0) to
        // (2,0) with normal +z, the cross product is (0,-2,0), so the control point is (1,-2).
        Vector3 control_point = ( from + to ) * 0.5f + cross * 1.0f;
        // Moves the effect along the curve for one second with in-out quadratic easing.
        var timer = scene.manual_updater.StartCoroutine( ManualUpdateCoroutineTimer.New(
            1.0f,
            TimeFunc.InOutQuad,
            ( time ) => {
                effect_transform.position = Vector3Utility.QuadraticBezier( from, control_point, to, time );
            }
        ) );
        yield return timer;

        effect.Stop();

        SetBattlePieceEnergy( scene, battle_piece_object );

        // Cleared only after the piece is updated, so no second spawn can start during the flight.
        battle_piece_energy_coroutine_ = null;
    }

    private System.Collections.IEnumerator BattlePieceEnergyAppliCoroutine( BattleScene scene, BattlePieceObject battle_piece_object, tk2dSpriteAnimator appli ) {
        var effect = scene.effect_pool.SpawnEffect( "btp_get_00" );
        effect.gameObject.layer = battle_piece_object.gameObject.layer;
        var effect_transform = effect.transform;
        effect_transform.SetLayerAllChildren();

        scene.PlaySe("battle_battlepeaceget");
        scene.PlayVoice("apli_receive");

        var appli_transform = appli.transform;
        var appli_first_position = appli_transform.position;
        // The effect rides at this fixed offset from appli's position.
        var position_offset = new Vector3( 80.0f, -20.0f, -0.1f );
        effect_transform.position = appli_transform.position + position_offset;

        var destination_position = battle_piece_object.transform.position + new Vector3( 0.0f, 0.0f, -2.0f );
        // The offset is taken off the destination, so the carried effect, not appli itself, ends
        // up on the piece, while appli keeps its own z.
        destination_position -= position_offset;
        destination_position.z = appli_transform.position.z;
        appli.Play( "appli_walk_in" );
        // Flips appli horizontally while it walks in; it is set back before the walk out.
        appli_transform.localScale = new Vector3( -1.0f, 1.0f, 1.0f );
        {
            var timer = scene.manual_updater.StartCoroutine( ManualUpdateCoroutineTimer.New(
                1.0f,
                ( time ) => {
                    appli_transform.position = Vector3.Lerp( appli_first_position, destination_position, time );
                    effect_transform.position = appli_transform.position + position_offset;
                }
            ) );
            yield return timer;
        }
        // Pauses half a second at the piece before the energy is handed over.
        yield return new WaitForSeconds( 0.5f );

        effect.Stop();
        SetBattlePieceEnergy( scene, battle_piece_object );

        appli.Play( "appli_walk_out" );
        appli_transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
        {
            var timer = scene.manual_updater.StartCoroutine( ManualUpdateCoroutineTimer.New(
                1.0f,
                ( time ) => {
                    // Walks back linearly over one second to the position appli started from.
                    appli_transform.position = Vector3.Lerp( destination_position, appli_first_position, time );
                }
            ) );
            yield return timer;
        }

        appli.gameObject.SetActive( false );

        // Clearing the handle here lets the next spawn start.
        battle_piece_energy_coroutine_ = null;
    }

    public void PushLuaTable( UniLua.ILuaState lua ) {
        lua_table_.Push( lua );
    }

    /// <summary>
    /// Hooks CalculateMaxGuts to the guts modifier, so changes to the modifier recompute max guts.
    /// </summary>
    private void InitializePartyEffect() {
        party_effect_ = new PartyEffect();
        party_effect_.Initialize();
        party_effect_.guts_fixed.on_change += CalculateMaxGuts;
    }

    private void CalculateMaxGuts() {
        if ( data_ != null ) {
            // Adds the modifier to the base and clamps the result to 1..999, then re-clamps
            // current guts. For example, base 100 with a modifier of -150 gives 1, and guts of 50
            // drop to 1.
            int max_guts = data.guts_ + party_effect_.guts_fixed.value;
            max_guts = Mathf.Clamp( max_guts, 1, 999 );
            if ( max_guts_ != max_guts ) {
                max_guts_ = max_guts;
                SetGuts( guts_ );

                if ( on_change_max_guts != null ) { on_change_max_guts(); }
            }
        }
    }

    /// <summary>
    /// Clears effect nodes and gauges without raising any change events itself.
    /// </summary>
    private void ResetParameter() {
        party_effect_.RemoveAll();

        max_guts_ = 0;
        guts_ = 0;
        next_guts_recover_ = 0;
    }

    public static bool CharacterIsValid( Character character ) {
        return  character.is_valid;
    }

    public static bool CharacterIsAlive( Character character ) {
        return  character.is_alive;
    }

    public static bool CharacterIsDead( Character character ) {
        return ! character.is_alive;
    }

    public void SetPvPResultData( PvPResultData result_data ) {
        // Adds up hp over valid slots, dead ones included, counts survivors among valid living
        // slots, and reports the battle-long damage total.
        int all_hp = 0;
        int survivor_count = 0;

        for ( int i = 0; i < characters.Length; ++ i ) {
            var character = characters_[ i ];
            if ( character.is_valid ) {
                all_hp += character.hp;

                if ( character.is_alive ) {
                    ++ survivor_count;
                }
            }
        }

        result_data.all_hp_ = all_hp;
        result_data.survivor_ = survivor_count;
        result_data.add_damage_ = total_damage_;
    }

    void OnDestroy() {
        // Removes the table's _this field and then releases the handle; nulling the field makes
        // this run once only.
        if ( lua_table_ != null ) {
            var lua = lua_table_.lua;
            lua_table_.Push( lua );
            lua.PushNil();  // nil作る
            lua.SetField( -2, "_this" );    // _thisに突っ込む
            lua.Pop( 1 );       // table捨てる
            lua_table_.Dispose();   // LuaTable解放
            lua_table_ = null;
        }
    }
}

}
