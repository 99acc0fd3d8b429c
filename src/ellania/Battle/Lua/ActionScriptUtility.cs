/*
 * Exposes battle objects to Lua action scripts through thin wrapper classes and helpers.
 * ActionScriptUtility compiles a script into a function that has its own environment table.
 * BattlePieceData, Character and CharacterVisualObject each hold a game object and forward reads,
 * writes and calls to it, casting integers to the game's enums and unwrapping wrapper arguments
 * with GetInstance. The static methods that take an ILuaState read a function table at stack index
 * 1, whose _this field holds the wrapper; they work directly on the stack and return how many
 * results they leave. LuaCharacterUtility provides the stack helpers these methods share.
 */
using UnityEngine;
using System;

namespace ellania.Battle.Lua {
public static class ActionScriptUtility {

  //  アクションスクリプトをコンパイルし、 LUA のクロージャで読み込む。
  //  テーブルを作成し、その環境で動作するようにする。
  //  @param  lua     Lua
  //  @param  source  LUA ソース
  //  @return エラーメッセージを返す。エラーがなければ null を返す。
  public static string LoadLuaFunctionWithNewEnvTable( UniLua.ILuaState lua, string source, string source_name )
  {
    //  スクリプトをコンパイル。
    string error_message = null;

    try
    {
      // On success the compiled chunk is pushed as a function but not run. On failure the error
      // string is pushed and read here but not popped, so it is still on the stack when the method
      // returns.
      UniLua.ThreadStatus load_status = lua.L_LoadBuffer( source, source_name );
      if( load_status != UniLua.ThreadStatus.LUA_OK )
      {
        error_message = lua.ToString( -1 );
      }
    }
    catch( System.Exception e )
    {
      // An exception is turned into the returned message, so callers only need to test the result
      // for null.
      error_message = e.Message;
    }

    if( error_message == null )
    {
      //  スタック状態は [F] 。
      //  結果を格納するテーブルをファンクションの下に入れる。
      lua.NewTable();                   // [F] [T]
      // Insert moves the new table below the function, giving [T] [F].
      lua.Insert( -2 );                 // [T] [F]

      //  環境テーブルを作る。
      lua.NewTable();                   // [T] [F] [env]
      // SetUpvalue consumes this copy, and the original is kept for T.env_. Because env starts
      // empty, any globals the chunk reads or writes go to env rather than to the shared global
      // table.
      lua.PushValue( -1 );              // [T] [F] [env] [env]

      //  ファンクションの Upvalue[ 1 ] （ _ENV ）に env を設定する。
      //  設定できなかった時は値が残るので取り除く。
      if( lua.SetUpvalue( -3, 1 ) == null )
      {
        // SetUpvalue returns the upvalue name and pops the value on success. A null result means
        // nothing was popped, so the copy is removed here to keep the stack as [T] [F] [env].
        lua.Pop( 1 );
      }

      //  T.env_ = env 、 T.func_ = F 。
      lua.SetField( -3, "env_" );

      // SetField(-3) stored env and popped it, so F is now at -1 and T at -2. This call leaves T
      // alone on the stack.
      lua.SetField( -2, "func_" );
    }
    return error_message;
  }
}

} // namespace battle lua

namespace ellania.Battle.Lua {

//  LUA 用の Battle.BattlePieceData 。
[UniLuaBinder.Class( "Battle.BattlePieceData" )]
public class BattlePieceData {

  /// <summary>
  /// All members read this piece data on demand, so their values reflect its current state.
  /// </summary>
  ellania.Battle.BattlePieceData instance_;

  public BattlePieceData( ellania.Battle.BattlePieceData instance )
  {
    instance_ = instance;
  }


  //  局面のレベル。
  public int level
  {
    get { return instance_.level_; }
  }


  //  効果値。範囲外なら 0 。
  public int GetEffectValue( int index )
  {
    // Example: with three effect values, index 2 returns the third one, and indices -1 and 3 both
    // return 0.
    return ( ( index < 0 ) || ( index >= instance_.effect_value_.Length ) ) ? 0 : instance_.effect_value_[ index ];
  }
}

} // namespace battle lua

namespace ellania.Battle.Lua {

//  LUA 用の Battle.Character 。
[UniLuaBinder.Class( "Battle.Character" )]
public class Character : CharacterVisualObject {

  /// <summary>
  /// This is the same object as the base class's instance_, kept here with its more specific type.
  /// </summary>
  ellania.Battle.Character instance_;

  public Character( ellania.Battle.Character instance ) : base( instance )
  {
    instance_ = instance;
  }


  //  アイドリングアニメ名。
  public string idle_animation_name
  {
    // Write-only: Lua can set this value but cannot read it back.
    set { instance_.idle_animation_name = value; }
  }

  //  被ダメージ演出用アニメ名。
  public string damage_animation_name
  {
    set { instance_.damage_animation_name = value; }
  }

  //  キャラクタ名。
  public string name { get { return instance_.data.character_name_; } }

  //  最大 HP 。
  public int max_hp { get { return instance_.max_hp; } }

  //  現在の HP 。
  public int hp { get { return instance_.hp; } }

  //  攻撃力。
  public int power { get { return instance_.power; } }

  //  防御力。
  public int defense { get { return instance_.defense; } }

  //  回復力。
  public int recovery { get { return instance_.recovery; } }

  //  根性値。
  public int guts { get { return instance_.guts; } }

  //  スキルレベル。
  public int skill_level { get { return instance_.data.skill_level_; } }

  //  キャラクタ種類。
  [UniLuaBinder.Property( "class" )]
  public int character_class { get { return (int)instance_.data.character_class_; } }

  //  性別。
  public int sex { get { return (int)instance_.data.sex_; } }

  //  チーム。
  public int group { get { return (int)instance_.data.group_; } }

  //  与ダメージ増減率。
  public float send_damage_rate { get { return instance_.send_damage_rate; } }

  //  被ダメージ増減率。
  public float receive_damage_rate { get { return instance_.receive_damage_rate; } }

  //  クリティカル確率（％）。
  public float critical_probability_fixed { get { return instance_.critical_probability_fixed; } }

  //  クリティカル確率の当たり易さ（％）。
  public float critical_probability_rate { get { return instance_.critical_probability_rate; } }

  //  防御封印。
  public bool ignore_block { get { return instance_.ignore_block; } }

  //  防御不能。
  public bool cant_block { get { return instance_.cant_block; } }

  //  連携発動不可。
  public bool cant_cooperation { get { return instance_.cant_cooperation; } }

  //  連携時間ボーナス。
  public float cooperation_time_bonus { get { return instance_.cooperation_time_bonus; } }

  //  ダメージ反射率。
  public float damage_reflection_rate { get { return instance_.damage_reflection_rate; } }

  //  HP 吸収率。
  public float hp_takeover_rate { get { return instance_.hp_takeover_rate; } }

  //  通常攻撃の対象エリア。（ CharacterData.AttackArea int ）。
  public int normal_attack_area { get { return (int)instance_.normal_attack_area; } }

  //  無敵か。
  public bool invincible { get { return instance_.invincible; } }


  //  アーマー値（アーマーの種類じゃない！）。
  public int armor_point
  {
    get { return instance_.armor_point; }
    set
    {
      // Zero or a negative value is not stored as a count. Instead the kArmor buffer is removed;
      // for example, setting 0 drops the armor buffer, and armor_point then returns whatever the
      // game character reports.
      if( value > 0 )
      {
        instance_.armor_point = value;
      }
      else
      {
        instance_.RemoveBufferKind( CharacterBuffer.Kind.kArmor );
      }
    }
  }


  //  生きているか？ 。
  public bool is_alive { get { return instance_.is_alive; } }


  //  スキル名。
  public string skill_name { get { return instance_.data.skill_name_; } }

  //  パーティのヒット数。
  public int hit_count { get { return instance_.party.hit_count; } }

  //  連携レベル。
  public int caltavan_chain { get { return instance_.caltavan_chain; } }

  //  パーティの連携レベル。
  public int party_caltavan_chain { get { return instance_.party.caltavan_chain; } }

  //  必殺スキル中か。
  public bool skill_super_cooperation { get { return instance_.party.skill_super_cooperation; } }

  //  キャラクタ固有の色。
  public UnityEngine.Color characteristic_color
  {
    get { return instance_.characteristic_color; }
    set { instance_.characteristic_color = value; }
  }


  //  パーティのテーブルを返す。
  //  static メソッド。
  //  呼び出し例 party()
  public static int party( UniLua.ILuaState lua )
  {
    //  this is FuncTable
    if( !lua.IsTable( 1 ) ) return lua.L_Error( "party() is not static." );

    // Index 1 is the function table the call came from. Its _this field holds the Character
    // wrapper, which ToObject turns back into the C# object.
    lua.GetField( 1, "_this" );

    Character c = lua.ToObject( -1 ) as Character;
    // The stack is cleared before the party table is pushed, so that table is the single result
    // counted by the return value.
    lua.SetTop( 0 );

    c.GetInstance().party.PushLuaTable( lua );

    return 1;
  }

  //  パーティの攻撃権を持っているか。
  public bool own_turn { get { return instance_.party.own_turn; } }

  //  種類関数。
  public bool IsFencer()
  {
    return instance_.data.character_class_ == CharacterClass.kFencer;
  }

  public bool IsDefender()
  {
    return instance_.data.character_class_ == CharacterClass.kDefender;
  }

  public bool IsGrappler()
  {
    return instance_.data.character_class_ == CharacterClass.kGrappler;
  }

  public bool IsHealer()
  {
    return instance_.data.character_class_ == CharacterClass.kHealer;
  }

  public bool IsSniper()
  {
    return instance_.data.character_class_ == CharacterClass.kSniper;
  }

  public bool IsPsychicer()
  {
    return instance_.data.character_class_ == CharacterClass.kPsychicer;
  }

  public bool IsTransformer()
  {
    return instance_.data.character_class_ == CharacterClass.kTransformer;
  }

  //  性別関数。
  public bool IsMale()
  {
    return instance_.data.sex_ == CharacterSex.kMale;
  }

  public bool IsFemale()
  {
    return instance_.data.sex_ == CharacterSex.kFemale;
  }

  //  チーム関数。
  public bool IsGreenGroup()
  {
    return instance_.data.group_ == CharacterGroup.kGreen;
  }

  public bool IsRedGroup()
  {
    return instance_.data.group_ == CharacterGroup.kRed;
  }

  public bool IsBlueGroup()
  {
    return instance_.data.group_ == CharacterGroup.kBlue;
  }

  public bool IsBlackGroup()
  {
    return instance_.data.group_ == CharacterGroup.kBlack;
  }

  public bool IsWhiteGroup()
  {
    return instance_.data.group_ == CharacterGroup.kWhite;
  }

  public bool IsOtherGroup()
  {
    return instance_.data.group_ == CharacterGroup.kOther;
  }


  //  現在の立ち位置が前列か。
  public bool IsFrontRow()
  {
    return instance_.IsFrontRow();
  }

  //  現在の立ち位置が後列か。
  public bool IsBackRow()
  {
    return instance_.IsBackRow();
  }


  //  対象の配列を取得する。
  //  param:  1   射程エリア （ 0 = kRow0 ）。
  //  param:  2   対象条件関数。
  //  return: 1   対象 Character の table 配列。
  //  static メソッド。
  //  呼び出し例 dead_character_array = target:GetAttackTargets( 2, function( character ) return not character:is_alive() end )
  public static int GetAttackTargets( UniLua.ILuaState lua )
  {
    //  this is FuncTable
    if( !lua.IsTable( 1 ) ) return lua.L_Error( "GetAttackTargets() is not static." );

    lua.GetField( 1, "_this" );

    Character c = lua.ToObject( -1 ) as Character;
    // Only the _this value is popped, so arguments 2 and 3 stay at their indices.
    lua.Pop( 1 );

    // The area arrives as a plain integer and is cast without a range check.
    ellania.Battle.Party.AttackArea area = (ellania.Battle.Party.AttackArea)lua.ToInteger( 2 );
    Func<ellania.Battle.Character, bool> check_function 
      = null;
    // A Lua filter is used through CharacterCheck, which calls whatever function is at the top of
    // the stack. SetTop(3) drops anything above argument 3, so the filter is at the top for every
    // check.
    if( lua.IsFunction( 3 ) )
    {
      lua.SetTop( 3 );
      check_function = ( ellania.Battle.Character character )
      =>
      {
        return LuaCharacterUtility.CharacterCheck( lua, character );
      };
    }
    else
    {
      // Otherwise argument 3 may hold a C# delegate of the matching type. If it is absent or of
      // another type, only living characters pass.
      check_function = UniLuaHelper.Utility.GetInstance( lua, 3 ) as Func<ellania.Battle.Character, bool>;
      if( check_function == null )
      {
        check_function = ellania.Battle.Party.CharacterIsAlive;
      }
    }

    ellania.Battle.Character instance = c.GetInstance();
    // The filter runs during this call while the function is still at the top of the stack; the
    // stack is cleared only afterwards.
    ellania.Battle.Character[] targets = instance.party.GetAttackTargets( instance, area, check_function );

    lua.SetTop( 0 );
    // The targets come back as one 1-based table, or as nil if the party returned no array.
    LuaCharacterUtility.PushCharacterArray( lua, targets );

    return 1;
  }


  //  次のターゲットを設定します。
  //  主にスナイパー用。
  //  param:  1   次のターゲット。（ Battle.Character ）。
  public void SetNextTarget( Character lua_target )
  {
    // Only enemy characters keep a next target; for any other character this call does nothing.
    EnemyCharacter e = instance_ as EnemyCharacter;
    if( e != null )
    {
      // A nil argument clears the next target.
      ellania.Battle.Character target = lua_target != null ? lua_target.GetInstance() : null;
      e.next_target = target;
    }
  }


  //  ブロック判定を行う。
  public int CheckBlock()
  {
    return instance_.CheckBlock();
  }


  //  攻撃対象のロックをかける。
  //  param:  1   キャラクタ。 nil なら対象指定なしでロック。
  public void Lock( Character character )
  {
    // nil selects the overload with no argument, which locks without a specific target; Unlock
    // below handles nil the same way.
    if( character != null )
    {
      instance_.Lock( character.GetInstance() );
    }
    else
    {
      instance_.Lock();
    }
  }

  //  攻撃対象のロックを解除する。
  //  param:  1   キャラクタ。
  public void Unlock( Character character )
  {
    if( character != null )
    {
      instance_.Unlock( character.GetInstance() );
    }
    else
    {
      instance_.Unlock();
    }
  }


  //  パーティのヒット数を加算する。
  public void AddHitCount()
  {
    instance_.party.AddHitCount();
  }


  //  連携補正値を計算する。
  //  return: 1       率（非パーセントなので注意）。
  public float CalculateCaltavanChainBonusRate()
  {
    return instance_.CalculateCaltavanChainBonusRate();
  }


  //  ダメージを与える。
  //  param:  1   int ( damage )。
  //  param:  2   Battle.Character ( source )。
  //  param:  3   Battle.DamageNumber.Style ( style ) 。
  //  param:  4   bool ( critical ) 。
  public void Damage( int damage, Character source, int style, bool critical )
  {
    // style is a plain integer cast to DamageNumber.Style, and a nil source is passed on as null.
    instance_.Damage( damage, source != null ? source.GetInstance() : null, (DamageNumber.Style)style, critical );
  }

  //  ダメージをくらう「直前」に、アクションスクリプト中から呼び出して
  //  ダメージを減らすためのもの。 knockout 判定が動くので。
  public void ImaginaryDamage( int damage, Character source )
  {
    // Unlike Damage, source is unwrapped without a null check, so it must not be nil. The same
    // holds for ResetImaginaryDamage, SetCooperationAttack, CheckCooperationAttack, OnStartAttack
    // and OnAttack; only OnDamage accepts nil.
    instance_.ImaginaryDamage( damage, source.GetInstance() );
  }

  //  上記で減った分のダメージを戻すのに使います。
  public void ResetImaginaryDamage( Character source )
  {
    instance_.ResetImaginaryDamage( source.GetInstance() );
  }


  //  ノックアウト要因を設定する。
  //  param:  1   よくあるパラメータテーブル。
  //              key: character    attecker。項目が無くなる時は nil
  //              key: cooperation  連携有効
  //              key: battle_piece 局面効果有効
  public static int SetKnockoutFactor( UniLua.ILuaState lua )
  {
    // Argument 1 is the function table that holds _this, and argument 2 is the parameter table
    // described above.
    if( !lua.IsTable( 1 ) ) return lua.L_Error( "SetKnockoutFactor() is not static." );

    lua.GetField( 1, "_this" );
    Character c = lua.ToObject( -1 ) as Character;
    lua.Pop( 1 );

    var kf = c.GetInstance().knockout_factor;

    lua.GetField( 2, "character" );
    // If the value is not a Character wrapper, ch is null.
    Character ch = UniLuaHelper.Utility.ToObject( lua, -1 ) as Character;
    ellania.Battle.Character attacker = null;
    if( ch != null )
    {
      attacker = ch.GetInstance();
      // character_ is written only when a character is given; a nil character leaves the previous
      // attacker in place.
      kf.character_ = attacker;  
    }
    // Each field read is popped right after use, so index 2 keeps pointing at the parameter table.
    lua.Pop( 1 );

    // cooperation and caltavan_rush_ are updated only when there is an attacker. caltavan_rush_
    // becomes true when the attacker's party has a chain above 0.
    if( attacker != null )
    {
      lua.GetField( 2, "cooperation" );
      kf.cooperation_ = lua.ToBoolean( -1 );
      lua.Pop( 1 );

      kf.caltavan_rush_ = attacker.party.caltavan_chain > 0;
    }

    lua.GetField( 2, "battle_piece" );
    // battle_piece is always written. A missing key reads as false, because only nil and false
    // convert to false.
    kf.battle_piece_ = lua.ToBoolean( -1 );

    // The stack is cleared and no results are returned.
    lua.SetTop( 0 );
    return 0;
  }


  //  体力回復値を計算します。計算式は Character に任せる。
  //  param:  1   回復する値。
  public void Recover( int recover_hp )
  {
    instance_.Recover( recover_hp );
  }

  //  リザレクション。
  //  param:  1   回復する値。
  public void Resurrection( int recover_hp )
  {
    instance_.Resurrection( recover_hp );
  }

  //  連携攻撃を設定する。
  //  param:  1   攻撃者 ( Battle.Character )。
  //  param:  2   連携攻撃時間。秒。
  public void SetCooperationAttack( Character attacker, float time )
  {
    instance_.SetCooperationAttack( attacker.GetInstance(), time );
  }

  //  連携攻撃かチェックする。
  //  param:  1   攻撃者 ( Battle.Character )。
  //  return: 1   連携かどうか。
  public bool CheckCooperationAttack( Character attacker )
  {
    return instance_.CheckCooperationAttack( attacker.GetInstance() );
  }


  //  プレイヤーパーティのキャラなら連携回数を加算する。
  public void AddCooperationCount()
  {
    BattleScene scene = BattleScene.instance;
    // Only characters in the player party are counted; a call for any other character changes
    // nothing.
    if( scene.IsPlayerPartyCharacter( instance_ ) )
    {
      //  オーバーフローしないように上限をチェックする。
      if( scene.player_data.cooperation_count_ < int.MaxValue )
      {
        // Once the count reaches int.MaxValue it stays there instead of wrapping to a negative
        // value.
        ++scene.player_data.cooperation_count_;
      }
    }
  }

  //  パーティの linked_level をインクリメントする。
  public bool AddLinkedLevel()
  {
    return instance_.party.AddLinkedLevel();
  }


  //  攻撃開始前に呼ぶ。
  //  param:  1   対象 Battle.Character 。
  public void OnStartAttack( Character target )
  {
    instance_.OnStartAttack( target.GetInstance() );
  }

  //  攻撃時に呼ぶ。
  //  param:  1   対象 Battle.Character 。
  public void OnAttack( Character target )
  {
    instance_.OnAttack( target.GetInstance() );
  }

  //  ダメージ時に呼ぶ。
  //  param:  1   攻撃者 Battle.Character 。
  public void OnDamage( Character attacker )
  {
    instance_.OnDamage( attacker != null ? attacker.GetInstance() : null );
  }

  //  連携攻撃時に呼ぶ。
  public void OnCooperationAttack()
  {
    instance_.OnCooperationAttack();
  }

  //  KO 時に呼ぶ。
  public void OnKnockout()
  {
    instance_.OnKnockout();
  }

  //  クリティカル時に呼ぶ。
  public void OnCritical()
  {
    instance_.OnCritical();
  }


  //  キャラクタ能力をリセットして、バフをかける準備。
  //  param:  1   AbilityData.ConditionType 。
  public void ResetAbilityActive( AbilityData.ConditionType type )
  {
    instance_.ResetAbilityActive( type );
  }


  //  パーティ内の番号を返す。
  public int GetPartyIndex()
  {
    return instance_.GetPartyIndex();
  }


  //  バフを付加。一律に LUA func から呼ばれる。
  //  param:  バフのパラメータ。
  public void AddBuffer( params object[] parameter )
  {
    // All Lua arguments arrive as one array, which is handed to the CharacterBuffer constructor to
    // interpret.
    instance_.AddBuffer( new CharacterBuffer( parameter ) );
  }


  //  バフを消す。
  //  param:  1   種類。
  public void RemoveBufferKind( int kind )
  {
    // kind and side are cast to the CharacterBuffer enums without a range check; the same applies
    // to the other buffer members below.
    instance_.RemoveBufferKind( (CharacterBuffer.Kind)kind );
  }

  //  バフを消す。陣営指定付き。
  //  param:  1   種類。
  //  param:  2   陣営。
  public void RemoveBufferKindSide( int kind, int side )
  {
    instance_.RemoveBufferKindSide( (CharacterBuffer.Kind)kind, (CharacterBuffer.Side)side );
  }

  //  全バフを消す。
  public void RemoveAllBuffer()
  {
    instance_.RemoveAllBuffer();
  }

  //  全バフを消す。陣営指定付き。
  //  param:  1   陣営。
  public void RemoveAllBufferSide( int side )
  {
    instance_.RemoveAllBufferSide( (CharacterBuffer.Side)side );
  }


  //  バフを持っていますか？。
  //  param:  1   kind 。
  //  return: boolean。
  public bool HaveBufferKind( int kind )
  {
    return instance_.HaveBufferKind( (CharacterBuffer.Kind)kind );
  }

  //  バフを持っていますか？。陣営指定付き。
  //  param:  1   kind 。
  //  param:  2   陣営 。
  //  return: boolean。
  public bool HaveBufferKindSide( int kind, int side )
  {
    return instance_.HaveBufferKindSide( (CharacterBuffer.Kind)kind, (CharacterBuffer.Side)side );
  }

  //  バフを持っていますか？。陣営指定付き。
  //  param:  1   陣営 。
  //  return: boolean。
  public bool HaveBufferSide( int side )
  {
    return instance_.HaveBufferSide( (CharacterBuffer.Side)side );
  }


  //  AudioClip オブジェクトを返す。
  //  param:  1   名前。
  //  return: 1   AudioClip オブジェ。
  public UnityEngine.AudioClip GetAudioClip( string name )
  {
    // The asset is loaded by name through the game character. A result that is not an AudioClip
    // comes back as null.
    return instance_.LoadAsset( name, typeof( UnityEngine.AudioClip ) ) as UnityEngine.AudioClip;
  }


  //  アクションスクリプトをロードします。
  //  param:  1   名前。
  public void LoadAction( string name )
  {
    instance_.LoadActionLuaFunction( name );
  }


  //  ビジュオブジェを複製する。
  //  return: 1   CharacterVisualObject。
  public CharacterVisualObject DuplicateVisual()
  {
    // The copy is wrapped in the base CharacterVisualObject wrapper, not in Character, so Lua gets
    // only the visual members for it.
    return new CharacterVisualObject( instance_.CreateCharacterVisualObject() );
  }


  //  instance を取得する。
  public ellania.Battle.Character GetInstance() { return instance_; }
}

} // namespace battle lua

namespace ellania.Battle.Lua {

/// <summary>
/// Stack helpers for the static Character methods. The callers decide when to clear the stack
/// around these calls.
/// </summary>
public static class LuaCharacterUtility { 

  //  スタック上の Lua 関数に character を渡して呼び出し、
  //  その戻り値を bool で返す。
  public static bool CharacterCheck( UniLua.ILuaState lua, ellania.Battle.Character character )
  {
    //  LuaFunction の複製を作る。
    lua.PushValue( -1 );

    // Precondition: the filter function is at the top of the stack. The PushValue above duplicated
    // it, so Call consumes the copy and the original stays in place for the next character.
    character.PushLuaTable( lua );

    // The call takes one argument and returns one result, which replaces both the function copy
    // and the argument.
    lua.Call( 1, 1 );

    // ToBoolean treats nil and false as false and any other value as true. Popping the result
    // leaves the stack exactly as it was on entry.
    bool result = lua.ToBoolean( -1 );
    lua.Pop( 1 );

    return result;
  }


  //  character 配列を Lua のテーブル配列に格納する。
  //  lua stack top には push 後の character table。
  //  呼び出し側で SetTop(0) する。
  public static int PushCharacterArray( UniLua.ILuaState lua, ellania.Battle.Character[] character_array )
  {
    // A null array pushes nil, while an empty array pushes an empty table.
    if( character_array != null )
    {
      lua.NewTable();

      for( int i = 0; i < character_array.Length; ++i )
      {
        // Keys start at 1 to match Lua arrays, so element 0 is stored under key 1.
        lua.PushInteger( 1 + i );
        character_array[ i ].PushLuaTable( lua );
        // With the stack [table] [key] [value], SetTable(-3) stores the pair in the table and pops
        // the key and value. This leaves the table on top for the next pass.
        lua.SetTable( -3 );
      }
    }
    else
    {
      lua.PushNil();
    }

    // Exactly one value has been pushed in either case.
    return 1;
  }
}

} // namespace battle lua

namespace ellania.Battle.Lua {

//  LUA 用の Battle.CharacterVisualObject 。
[UniLuaBinder.Class( "Battle.CharacterVisualObject" )]
public class CharacterVisualObject : GetTransformInterface {

  ellania.Battle.CharacterVisualObject instance_;

  public CharacterVisualObject( ellania.Battle.CharacterVisualObject instance ) : base()
  {
    instance_ = instance;
  }


  //  ローカル位置操作。
  public UnityEngine.Vector3 local_position 
  { 
    // The transform members read and write the wrapped object's this_transform directly, without
    // going through any method of it.
    get { return instance_.this_transform.localPosition; } 
    set { instance_.this_transform.localPosition = value; } 
  } 

  //  グローバル位置操作。
  public UnityEngine.Vector3 position
  {
    get { return instance_.this_transform.position; }
    set { instance_.this_transform.position = value; }
  }

  //  2D 位置操作 XZ平面からXY平面に変更。
  public UnityEngine.Vector2 position_2d
  {
    get { return instance_.position_2d; }
    set { instance_.position_2d = value; }
  }

  //  2D 位置操作 XZ平面からXY平面に変更するときに変動する z 値。
  public float position_2d_z_offset
  {
    get { return instance_.position_2d_z_offset; }
    set { instance_.position_2d_z_offset = value; }
  }

  //  ローカル回転操作。
  public UnityEngine.Quaternion local_rotation
  {
    get { return instance_.this_transform.localRotation; }
    set { instance_.this_transform.localRotation = value; }
  }

  //  グローバル回転操作。
  public UnityEngine.Quaternion rotation
  {
    get { return instance_.this_transform.rotation; }
    set { instance_.this_transform.rotation = value; }
  }

  //  ローカルスケール操作。
  public UnityEngine.Vector3 local_scale
  {
    get { return instance_.this_transform.localScale; }
    set { instance_.this_transform.localScale = value; }
  }

  //  右向きなら true 。
  public bool is_direction_right
  {
    get { return instance_.direction == Battle.CharacterVisualObject.Direction.kRight; }
  }

  //  左向きなら true 。
  public bool is_direction_left
  {
    get { return instance_.direction == Battle.CharacterVisualObject.Direction.kLeft; }
  }

  //  向き （ enum Direction ）。
  public int direction
  {
    // The enum is passed as its integer value, and the setter casts it without a range check.
    get { return (int)instance_.direction; }
    set { instance_.direction = (Battle.CharacterVisualObject.Direction)value; }
  }


  //  向きを反転する処理。
  public void FlipDirection()
  {
    // The result is the complement of the lowest bit, so 0 becomes 1 and 1 becomes 0. Any other
    // value also ends up as 0 or 1; for example, 2 becomes 1.
    instance_.direction = (Battle.CharacterVisualObject.Direction)( ~(int)( instance_.direction ) & 1 );
  }


  //  地面から浮かしている高さ。
  public float height_from_ground
  {
    set { instance_.height_from_ground = value; }
    get { return instance_.height_from_ground; }
  }


  //  ビジュアルオブジェの調整済み座標を返す。
  public UnityEngine.Vector3 visual_position
  {
    get { return instance_.prefab_position; }
  }


  //  ビジュアルオブジェクトの色合いを変えます。
  public UnityEngine.Color color 
  {
    get { return instance_.color; }
    set { instance_.color = value; }
  }


  //  スプライトアニメーション操作。
  //  param:  1   アニメ名。
  public void PlaySpriteAnimation( string name )
  {
    instance_.PlaySpriteAnimation( name );
  }

  //  スプライトアニメーション取得。
  //  戻り値： アニメ中なら true 。
  public bool IsPlayingSpriteAnimation()
  {
    return instance_.IsPlayingSpriteAnimation();
  }

  //  ループしない現在再生中のスプライトアニメが完了してるかチェック。
  public bool IsPlayingNotLoopSpriteAnimation()
  {
    return instance_.IsPlayingNotLoopSpriteAnimation();
  }


  //  UnityEngine.Animation 操作。
  //  param:  1   アニメ名。
  public void PlayAnimation( string name )
  {
    instance_.PlayAnimation( name );
  }

  //  戻り値： アニメ中なら true 。
  public bool IsPlayingAnimation()
  {
    return instance_.IsPlayingAnimation();
  }

  //  影の有効・無効を設定する。
  //  param:  1   bool active
  public void SetShadowActive( bool active )
  {
    instance_.SetShadowActive( active );
  }

  //  残像セットアップ。
  public void SetAfterimage( int count, float interval, UnityEngine.Color color_from, UnityEngine.Color color_to, float fade_time )
  {
    instance_.SetAfterimage( count, interval, color_from, color_to, fade_time );
  }

  //  残像リセット。
  public void ResetAfterimage()
  {
    instance_.ResetAfterimage(); 
  }

  //  オブジェクト破棄。 lua ファンクション用。
  public void Destroy()
  {
    instance_.DestroyFromLua();
  }


  //  Y座標でソートする用の Z座標を計算する。
  //  param:  1   Y座標。
  //  return: 1   Z座標。
  public static float CalculatePositionZByY( float y )
  {
    // Being static, this can be called from Lua without a wrapper; it forwards to the game class's
    // method of the same name.
    return ellania.Battle.CharacterVisualObject.CalculatePositionZByY( y );
  }


  //  GetTransformInterface
  [UniLuaBinder.NotBind]
  public UnityEngine.Transform GetTransform() { return instance_.this_transform; }

  //  instance を取得する。
  public ellania.Battle.CharacterVisualObject GetInstance() { return instance_; }
}

} // namespace battle lua
