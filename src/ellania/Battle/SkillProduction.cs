/*
 * Stages the battle skill presentation. The character row slides aside and back around a skill
 * phase, and a single skill gets a camera close-up with an optional cut-in. A cooperation skill
 * frames all participants, while a super cooperation skill plays a layered slide-in sequence with
 * per-character cut-ins. Every public Start method goes through InnerStartCoroutine, which allows
 * only one sequence at a time through coroutine_, and each coroutine clears that field itself when
 * it ends. PreSkillCoroutine and PostSkillCoroutine move characters_root_ by the same vector in
 * opposite directions, so running one after the other returns the row to where it started.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;

namespace ellania.Battle
{
public class SkillProduction : ManualUpdateMonoBehaviour
{
  /// <summary>
  /// Holds the running sequence and doubles as the busy flag read by is_running. It is set in
  /// InnerStartCoroutine and cleared to null by each coroutine as its last step, so a sequence that
  /// never finishes causes every later Start call to be rejected.
  /// </summary>
  private ManualUpdateCoroutine coroutine_;

  [SerializeField] private Transform characters_root_;
  /// <summary>
  /// Offset added to characters_root_ at the start of a skill phase and subtracted at its end; zero
  /// leaves the row in place.
  /// </summary>
  [SerializeField] private Vector3 characters_root_move_vector_ = Vector3.zero;
  [SerializeField] private float characters_root_move_time_ = 0.3f;
  [SerializeField] private SkillBonusInformation skill_bonus_information_;
  [SerializeField] private Transform skill_cutin_position_;
  [SerializeField] private GameObject skill_cooperation_count_object_;
  [SerializeField] private tk2dSprite skill_cooperation_count_number_;
  [SerializeField] private GameObject skill_super_cooperation_root_;
  /// <summary>
  /// Cut-in anchors for super cooperation; SkillSuperCooperationCoroutine picks among the
  /// line1/line2 and _2/_3 variants by character count.
  /// </summary>
  [SerializeField] private Transform[] skill_super_cooperation_line1_2_positions_;
  [SerializeField] private Transform[] skill_super_cooperation_line1_3_positions_;
  [SerializeField] private Transform[] skill_super_cooperation_line2_2_positions_;
  [SerializeField] private Transform[] skill_super_cooperation_line2_3_positions_;
  [SerializeField] private GameObject skill_super_cooperation_count_object_;
  [SerializeField] private tk2dSprite skill_super_cooperation_count_number_;
  [SerializeField] private GameObject skill_super_cooperation_caltavan_connect_;
  [SerializeField] private Transform[] skill_name_positions_;
  [SerializeField] private Transform L4_;
  [SerializeField] private TextMesh skill_super_cooperation_skill_name_;
  [SerializeField] private Transform skill_super_cooperation_character_skill_name_root_;
  [SerializeField] private TextMesh skill_super_cooperation_character_skill_name_;
  /// <summary>
  /// Parallel to the border array below: a name whose length is at most border[i] gets size[i], and
  /// a name longer than every border gets the last size. The border array needs at least as many
  /// entries as this one.
  /// </summary>
  [SerializeField] private int[] character_skill_name_character_size_
    = new int[]{12, 11, 10,  9,  8};
  [SerializeField] private int[] character_skill_name_character_size_length_border_
    = new int[]{           16, 18, 20, 22, 24};
  [SerializeField] private SkillSuperCooperationSlideAnimation[] skill_super_cooperation_background_animations_;
  [SerializeField] private SkillSuperCooperationSlideAnimation[] skill_super_cooperation_line1_animations_;
  [SerializeField] private SkillSuperCooperationSlideAnimation[] skill_super_cooperation_line2_animations_;
  [SerializeField] private SkillSuperCooperationSlideAnimation[] skill_super_cooperation_front_animations_;
  [SerializeField] private SkillSuperCooperationSlideAnimation[] skill_super_cooperation_last_animations_;
  [SerializeField] private GameObject[] skill_super_cooperation_effects_;
  [SerializeField] private string skill_super_cooperation_character_effect_name_ = string.Empty;
  [SerializeField] private tk2dSprite[] super_cooperation_bars_;
  /// <summary>
  /// Bar color restored for a party without super cooperation; SkillSuperCooperationCoroutine
  /// applies the other color.
  /// </summary>
  [SerializeField] private Color normal_bar_color_ = new Color(0.09411765f, 0f, 0.24705882f);
  [SerializeField] private Color super_cooperation_bar_color_ = new Color(0f, 0.9411765f, 0.9647059f);
  [SerializeField] private GameObject R2_;
  [SerializeField] private GameObject L3_reverse_;
  [SerializeField] private SkillSuperCooperationSlideAnimation L0_animation_;
  [SerializeField] private GameObject L0_;
  [SerializeField] private GameObject skill_combo_damage_background_;

  public SkillProduction()
  { }

  /// <summary>
  /// True while a sequence started here has not yet cleared coroutine_.
  /// </summary>
  public bool is_running { get { return coroutine_ != null; } }

  public SkillBonusInformation skill_bonus_information { get { return skill_bonus_information_; } }

  /// <summary>
  /// Registers this object, on which the sequences' coroutines are started, and passes the same
  /// updater to every slide animation in the five groups.
  /// </summary>
  public void Initialize(ManualUpdater updater)
  {
    updater.RegisterObject(this);
    foreach(var x in skill_super_cooperation_background_animations_)
      x.Initialize(updater);
    foreach(var x in skill_super_cooperation_line1_animations_)
      x.Initialize(updater);
    foreach(var x in skill_super_cooperation_line2_animations_)
      x.Initialize(updater);
    foreach(var x in skill_super_cooperation_front_animations_)
      x.Initialize(updater);
    foreach(var x in skill_super_cooperation_last_animations_)
      x.Initialize(updater);
  }

  /// <summary>
  /// Each Start method wraps its coroutine in InnerStartCoroutine and returns the handle. A null
  /// return means the request was dropped, not queued.
  /// </summary>
  public ManualUpdateCoroutine StartSkillCoroutine(Character character, float zoom)
  { return InnerStartCoroutine(SkillCoroutine(character, zoom)); }
  public ManualUpdateCoroutine StartSkillCooperationCoroutine(Character[] characters, System.Action callback)
  { return InnerStartCoroutine(SkillCooperationCoroutine(characters, callback)); }
  public ManualUpdateCoroutine StartSkillSuperCooperationCoroutine(Character[] characters, System.Action callback)
  { return InnerStartCoroutine(SkillSuperCooperationCoroutine(characters, callback)); }
  public ManualUpdateCoroutine StartPreSkillCoroutine(Party party)
  { return InnerStartCoroutine(PreSkillCoroutine(party)); }
  public ManualUpdateCoroutine StartPreSkillCharacterCoroutine(Character character)
  { return InnerStartCoroutine(PreSkillCharacterCoroutine(character)); }
  public ManualUpdateCoroutine StartPostSkillCoroutine(Party party)
  { return InnerStartCoroutine(PostSkillCoroutine(party)); }

  /// <summary>
  /// Logs an error and returns null while coroutine_ is set; the caller has to retry after
  /// is_running turns false.
  /// </summary>
  private ManualUpdateCoroutine InnerStartCoroutine(IEnumerator enumerator)
  {
    if(coroutine_ != null)
    {
      Debug.LogError("SkillProduction.InnerStartCoroutine() error: coroutine running.");
      return null;
    }

    coroutine_ = StartManualUpdateCoroutine(enumerator);
    return coroutine_;
  }

  /// <summary>
  /// Deactivates every super cooperation element, including skill_bonus_information_ itself and the
  /// effects, to give a blank state. Callers then reactivate only what their step needs, so this
  /// call has to come before their SetActive(true) calls, not after.
  /// </summary>
  private void HideSuperCooperationObject()
  {
    skill_bonus_information_.gameObject.SetActive(false);
    skill_super_cooperation_count_object_.SetActive(false);
    skill_super_cooperation_caltavan_connect_.SetActive(false);
    skill_super_cooperation_character_skill_name_root_.gameObject.SetActive(false);
    R2_.SetActive(false);
    L3_reverse_.SetActive(false);
    foreach(var x in skill_super_cooperation_background_animations_)
      x.gameObject.SetActive(false);
    foreach(var x in skill_super_cooperation_line1_animations_)
      x.gameObject.SetActive(false);
    foreach(var x in skill_super_cooperation_line2_animations_)
      x.gameObject.SetActive(false);
    foreach(var x in skill_super_cooperation_front_animations_)
      x.gameObject.SetActive(false);
    foreach(var x in skill_super_cooperation_last_animations_)
      x.gameObject.SetActive(false);
    foreach(var x in skill_super_cooperation_effects_)
      x.SetActive(false);
  }

  // characters_root_ 移動アニメーション + skill_bonus_information_ 背景アニメーション.
  IEnumerator PreSkillCoroutine(Party party)
  {
    var scene = BattleScene.instance;
    // Shown again only at the end of PostSkillCoroutine, so the combo display stays off across the
    // skill phase.
    scene.combo_information.hide = true;

    // move characters_root_.
    var from_position = characters_root_.localPosition;
    // The target is relative to the current position. PostSkillCoroutine subtracting the same
    // vector returns the row to its start only if nothing else moved it in between.
    var to_position   = from_position + characters_root_move_vector_;
    var character_move = StartManualUpdateCoroutine(ManualUpdateCoroutineTimer.New(
          characters_root_move_time_,
          delegate(float time) {
            // Vector3.Lerp clamps its factor to 0..1, so the row cannot pass to_position.
            characters_root_.localPosition = Vector3.Lerp(from_position, to_position, time);
          }));
    yield return character_move;

    // Runs after the move, so the bonus panel starts from a blank state before StartCount fills it
    // for this party.
    HideSuperCooperationObject();
    skill_bonus_information_.StartCount(party);
    skill_bonus_information_.gameObject.SetActive(true);
    L0_animation_.gameObject.SetActive(true);
    L0_animation_.Set();
    // A super cooperation party gets the layout SkillSuperCooperationCoroutine leaves at its end.
    // Otherwise the bars take the normal color, undoing the super cooperation color from an
    // earlier phase.
    if(party.skill_super_cooperation)
    {
      R2_.SetActive(true);
      skill_super_cooperation_count_object_.SetActive(true);
      foreach(var animation in skill_super_cooperation_line1_animations_)
        animation.gameObject.SetActive(true);
      foreach(var animation in skill_super_cooperation_last_animations_)
        animation.gameObject.SetActive(true);
    }
    else
    {
      foreach(var sprite in super_cooperation_bars_)
        sprite.color = normal_bar_color_;
    }
    skill_super_cooperation_root_.SetActive(true);

    // Polls until L0_animation_ reports disabled before releasing coroutine_.
    while(L0_animation_.enabled)
      yield return null;

    coroutine_ = null;
  }

  IEnumerator PreSkillCharacterCoroutine(Character character)
  {
    skill_bonus_information_.SetCharacter(character);

    // A super cooperation party skips the per-character name slide: it waits one frame and then
    // releases coroutine_.
    if(character.party.skill_super_cooperation)
    {
      yield return null;
      coroutine_ = null;
      yield break;
    }

    // Shows this character's own skill name, sized from its length by
    // UpdateSkillNameCharacterSize.
    skill_super_cooperation_skill_name_.text = character.data.skill_name_;

    UpdateSkillNameCharacterSize();
    // Picks the second name anchor when the party's caltavan_chain is above 1, otherwise the first.
    var skill_name_position = skill_name_positions_[character.party.caltavan_chain > 1 ? 1 : 0];
    {
      // Setting Transform.parent keeps the world position, so the local position is saved and
      // restored to keep the same offset under the new anchor. The skill name below is moved the
      // same way.
      var local_position = L4_.localPosition;
      L4_.parent = skill_name_position;
      L4_.localPosition = local_position;
    }
    var skill_name_transform = skill_super_cooperation_skill_name_.transform;
    {
      var local_position = skill_name_transform.localPosition;
      skill_name_transform.parent = skill_name_position;
      skill_name_transform.localPosition = local_position;
    }
    skill_super_cooperation_skill_name_.gameObject.SetActive(true);

    // Each line1 animation replays with a 0.4 time. The next loop waits until all of them report
    // disabled before releasing coroutine_.
    foreach(var animation in skill_super_cooperation_line1_animations_)
    {
      animation.gameObject.SetActive(true);
      animation.time = 0.4f;
      animation.Set();
    }

    foreach(var animation in skill_super_cooperation_line1_animations_)
      while(animation.enabled)
        yield return null;

    coroutine_ = null;
  }

  // skill_bonus_information_ 背景アニメーション + characters_root_ 移動アニメーション.
  IEnumerator PostSkillCoroutine(Party party)
  {
    var scene = BattleScene.instance;
    // Only the super cooperation case plays the bonus end animation, with L0_ and the combo damage
    // background hidden during it. Both are reactivated below in every case.
    if(party.skill_super_cooperation)
    {
      L0_.SetActive(false);
      skill_combo_damage_background_.SetActive(false);
      yield return skill_bonus_information_.StartEndAnimationCoroutine();
    }

    // Ends the count begun by StartCount in PreSkillCoroutine, before the super cooperation root
    // is hidden.
    skill_bonus_information_.EndCount();
    skill_super_cooperation_root_.SetActive(false);
    L0_.SetActive(true);
    skill_combo_damage_background_.SetActive(true);

    // move characters_root_.
    var from_position = characters_root_.localPosition;
    // Mirrors the move in PreSkillCoroutine, reading from_position now. For example, a root at
    // (100,0,0) with a vector of (100,0,0) returns to (0,0,0).
    var to_position   = from_position - characters_root_move_vector_;
    var character_move = StartManualUpdateCoroutine(ManualUpdateCoroutineTimer.New(
          characters_root_move_time_,
          delegate(float time) {
            characters_root_.localPosition = Vector3.Lerp(from_position, to_position, time);
          }));
    yield return character_move;

    scene.combo_information.hide = false;
    coroutine_ = null;
  }

  IEnumerator SkillCoroutine(Character character, float zoom)
  {
    var scene = BattleScene.instance;
    var is_player = scene.IsUserPartyCharacter(character);

    var camera = scene.default_camera;
    // position_limit is switched off so the camera can reach the close-up point. The saved value
    // is restored once the camera is back at its default.
    var last_position_limit = camera.position_limit;
    camera.position_limit = false;
    // The downward offset shrinks as zoom grows: zoom 2 gives -70 and zoom 0.5 gives -280. Player
    // characters get a further (-80, 100) shift, and zoom must be non-zero.
    var camera_position = character.this_transform.position + new Vector3(0f, -140f, 0f) * (1f/zoom);
    if(is_player) camera_position += new Vector3(-80f, 100f, 0f);
    camera.To((Vector2)camera_position, zoom, 0.05f);
    yield return camera.WaitMove();

    var character_position = character.this_transform.localPosition;
    // Shifts the character by -10 on z for the close-up; the saved local position is restored
    // after the one-second wait.
    character.this_transform.localPosition = character_position + new Vector3(0f, 0f, -10f);

    GameObject cutin_object = null;
    // A cut-in appears only for a player character whose cutin_sprite_collection is set. It is
    // created under skill_cutin_position_ on this object's layer at half scale and destroyed after
    // the hold.
    if(is_player && character.cutin_sprite_collection != null)
    {
      cutin_object = new GameObject("Cutin");
      cutin_object.layer = this.gameObject.layer;
      var cutin_transform = cutin_object.transform;
      cutin_transform.parent = skill_cutin_position_;
      cutin_transform.localPosition = Vector3.zero;
      var sprite = tk2dSprite.AddComponent(cutin_object, character.cutin_sprite_collection, 0);
      sprite.scale = Vector3.one * 0.5f;
    }

    yield return new ManualUpdateCoroutineWait(1f);

    if(cutin_object != null) Destroy(cutin_object);
    character.this_transform.localPosition = character_position;
    camera.ToDefault(0.2f);
    yield return camera.WaitMove();
    camera.position_limit = last_position_limit;

    coroutine_ = null;
  }

  IEnumerator SkillCooperationCoroutine(Character[] characters, System.Action callback)
  {
    var scene = BattleScene.instance;
    scene.combo_information.hide = true;

    // The count sprite is looked up by name, so three characters select battle_cooperation_num3; a
    // sprite has to exist for every count that can occur.
    skill_cooperation_count_number_.spriteId = skill_cooperation_count_number_.GetSpriteIdByName("battle_cooperation_num" + characters.Length);
    skill_cooperation_count_object_.SetActive(true);

    var camera = scene.default_camera;
    var position_limit = camera.position_limit;
    camera.position_limit = false;
    var camera_position = Vector3.zero;
    // The camera aims at the average world position of the characters, then 100 units lower. For
    // example, characters at x 0 and 200 give x 100; characters must hold at least one entry.
    for(var i = 0 ; i < characters.Length ; i++)
      camera_position += characters[i].this_transform.position;
    camera_position *= 1f / characters.Length;
    camera_position += new Vector3(0f, -100f, 0f);
    camera.To((Vector2)camera_position, 1.3f, 0.2f);
    yield return camera.WaitMove();

    for(var i = 0 ; i < characters.Length ; i++)
    {
      // Spawns one effect per character, placed 50 above it and slightly forward on z, with the
      // character's layer copied to the effect and all its children.
      var effect = scene.effect_pool.SpawnEffect("ui_xuc_link_ora_00");
      effect.gameObject.layer = characters[i].gameObject.layer;
      ScriptHelper.SetLayerAllChildren(effect.transform);
      effect.transform.position = characters[i].this_transform.position + new Vector3(0f, 50f, -0.1f);
    }

    yield return new ManualUpdateCoroutineWait(2f);

    camera.ToDefault(0.2f);
    yield return camera.WaitMove();
    camera.position_limit = position_limit;

    skill_cooperation_count_object_.SetActive(false);

    // Cleared before the callback so the callback can start another sequence without
    // InnerStartCoroutine rejecting it; the super cooperation sequence ends the same way.
    coroutine_ = null;

    if(callback != null) callback();
  }

  IEnumerator SkillSuperCooperationCoroutine(Character[] characters, System.Action callback)
  {
    var scene = BattleScene.instance;
    // The character row, combo display, JyaraJyara objects and drop items stay hidden through the
    // sequence and are reactivated together near its end.
    characters_root_.gameObject.SetActive(false);
    scene.combo_information.hide = true;
    scene.SetJyaraJyaraObjectsActive(false);
    scene.SetDropItemObjectsActive(false);

    // generate skill name.
    {
      // Concatenates cooperation_skill_name_ of every character but the last with
      // last_cooperation_skill_name_ of the last. A single character yields just its last name,
      // and characters needs at least one entry.
      var string_builder = new StringBuilder();
      var count = characters.Length-1;
      for(var i = 0 ; i < count ; i++)
        string_builder.Append(characters[i].data.cooperation_skill_name_);
      string_builder.Append(characters[count].data.last_cooperation_skill_name_);
      skill_super_cooperation_skill_name_.text = string_builder.ToString();
    }
    UpdateSkillNameCharacterSize();

    skill_super_cooperation_count_number_.spriteId = skill_super_cooperation_count_number_.GetSpriteIdByName("connect_num" + characters.Length);

    // Bars switch to the super cooperation color here; PreSkillCoroutine sets them back only for a
    // party without super cooperation.
    foreach(var sprite in super_cooperation_bars_)
      sprite.color = super_cooperation_bar_color_;

    // Starts from a blank layout, then activates the count, the connect object, R2_ and the root.
    HideSuperCooperationObject();
    skill_super_cooperation_count_object_.SetActive(true);
    skill_super_cooperation_caltavan_connect_.SetActive(true);
    R2_.SetActive(true);
    skill_super_cooperation_root_.SetActive(true);

    var cutin_positions = null as Transform[];
    var characters_length = characters.Length;
    // Picks cut-in anchors by count. A count of 2 uses line1_2, and 1 or 3 use line1_3. Above 3,
    // two rows are joined: line1_2 below 6 (else line1_3) and line2_2 below 5 (else line2_3), so 4
    // gives line1_2 plus line2_2 and 5 gives line1_2 plus line2_3. The joined arrays are copied
    // into one sized to the count, so their lengths must fit it.
    if(characters_length <= 3)
      cutin_positions = (characters_length == 2) ? skill_super_cooperation_line1_2_positions_ : skill_super_cooperation_line1_3_positions_;
    else
    {
      var line1_positions = (characters_length < 6) ? skill_super_cooperation_line1_2_positions_ : skill_super_cooperation_line1_3_positions_;
      var line2_positions = (characters_length < 5) ? skill_super_cooperation_line2_2_positions_ : skill_super_cooperation_line2_3_positions_;
      cutin_positions = new Transform[characters_length];
      Array.Copy(line1_positions, cutin_positions, line1_positions.Length);
      Array.Copy(line2_positions, 0, cutin_positions, line1_positions.Length, line2_positions.Length);
    }

    {
      // Here the name anchor is always the first entry, whatever the party's caltavan_chain.
      var local_position = L4_.localPosition;
      L4_.parent = skill_name_positions_[0];
      L4_.localPosition = local_position;
    }
    var skill_name_transform = skill_super_cooperation_skill_name_.transform;
    {
      var local_position = skill_name_transform.localPosition;
      skill_name_transform.parent = skill_name_positions_[0];
      skill_name_transform.localPosition = local_position;
    }

    // Cut-ins are created inactive at 0.34 scale under their anchors so they can be revealed one
    // at a time after the slides. Slots stay null for characters without a
    // cutin_sprite_collection.
    var cutin_objects = new GameObject[characters.Length];
    for(var i = 0 ; i < characters.Length ; i++)
    {
      var character = characters[i];
      if(character.cutin_sprite_collection != null)
      {
        var cutin_object = new GameObject("Cutin"+i);
        cutin_object.layer = this.gameObject.layer;
        var cutin_transform = cutin_object.transform;
        cutin_transform.parent = cutin_positions[i];
        cutin_transform.localPosition = Vector3.zero;
        var sprite = tk2dSprite.AddComponent(cutin_object, character.cutin_sprite_collection, 0);
        sprite.scale = Vector3.one * 0.34f;
        cutin_object.SetActive(false);
        cutin_objects[i] = cutin_object;
      }
    }

    // Slide groups start 0.2 seconds apart in this order: background, then line2 (only when more
    // than three characters take part), then line1, then front.
    foreach(var animation in skill_super_cooperation_background_animations_)
    {
      animation.gameObject.SetActive(true);
      animation.time = 0.5f;
      animation.Set();
    }

    yield return new ManualUpdateCoroutineWait(0.2f);
    if(characters_length > 3)
    {
      foreach(var animation in skill_super_cooperation_line2_animations_)
      {
        animation.gameObject.SetActive(true);
        animation.time = 0.5f;
        animation.Set();
      }
      yield return new ManualUpdateCoroutineWait(0.2f);
    }

    foreach(var animation in skill_super_cooperation_line1_animations_)
    {
      animation.gameObject.SetActive(true);
      animation.time = 0.4f;
      animation.Set();
    }

    yield return new ManualUpdateCoroutineWait(0.2f);
    foreach(var animation in skill_super_cooperation_front_animations_)
    {
      animation.gameObject.SetActive(true);
      animation.time = 0.4f;
      animation.Set();
    }

    // Waits on each group in turn until every animation reports disabled; a group that has already
    // finished costs no frames.
    foreach(var animation in skill_super_cooperation_background_animations_)
      while(animation.enabled)
        yield return null;

    if(characters_length > 3)
      foreach(var animation in skill_super_cooperation_line2_animations_)
        while(animation.enabled)
          yield return null;

    foreach(var animation in skill_super_cooperation_line1_animations_)
      while(animation.enabled)
        yield return null;

    foreach(var animation in skill_super_cooperation_front_animations_)
      while(animation.enabled)
        yield return null;

    // Each cut-in fades its alpha from 0 to 1 over 0.2 seconds while the character name shrinks
    // from 4x to 1x over 0.1 seconds. The loop yields on the fade timer, so characters appear one
    // after another and each name is hidden before the next.
    var color_from = new Color(1f, 1f, 1f, 0f);
    var color_to   = new Color(1f, 1f, 1f, 1f);
    for(var i = 0 ; i < characters.Length ; i++)
    {
      var character = characters[i];
      var cutin_object = cutin_objects[i];
      if(cutin_object != null)
      {
        cutin_object.SetActive(true);
        var sprite = cutin_object.GetComponent<tk2dSprite>();
        sprite.color = color_from;
        scene.PlaySe("battle_caltavanrush_on");
        var timer = StartManualUpdateCoroutine(ManualUpdateCoroutineTimer.New(0.2f, delegate(float time) {
          sprite.color = Color.Lerp(color_from, color_to, time);
        }));

        // The last character shows last_cooperation_skill_name_, matching the full name built
        // above.
        skill_super_cooperation_character_skill_name_.text = (i < characters.Length-1) ? character.data.cooperation_skill_name_ : character.data.last_cooperation_skill_name_;
        skill_super_cooperation_character_skill_name_root_.gameObject.SetActive(true);
        var scale_from = 4f;
        skill_super_cooperation_character_skill_name_root_.localScale = Vector3.one * scale_from;
        StartManualUpdateCoroutine(ManualUpdateCoroutineTimer.New(0.1f, delegate(float time) {
          skill_super_cooperation_character_skill_name_root_.localScale = Vector3.one * Mathf.Lerp(scale_from, 1f, time);
        }));

        var effect = scene.effect_pool.SpawnEffect(skill_super_cooperation_character_effect_name_);
        effect.gameObject.layer = cutin_object.layer;
        ScriptHelper.SetLayerAllChildren(effect.transform);
        effect.transform.position = cutin_object.transform.position + new Vector3(0f, 0f, -0.5f);

        yield return timer;
        skill_super_cooperation_character_skill_name_root_.gameObject.SetActive(false);
      }
    }

    // The last group replays with fadein set and a 0.3 time, and the sequence waits for it before
    // switching on the effects.
    foreach(var animation in skill_super_cooperation_last_animations_)
    {
      animation.gameObject.SetActive(true);
      animation.time = 0.3f;
      animation.fadein = true;
      animation.Set();
    }

    foreach(var animation in skill_super_cooperation_last_animations_)
      while(animation.enabled)
        yield return null;

    foreach(var effect in skill_super_cooperation_effects_)
      effect.SetActive(true);

    var background_effects = scene.caltavan_effects;
    // caltavan_effects must hold at least two entries; the first is switched off and the second on.
    background_effects[0].SetActive(false);
    background_effects[1].SetActive(true);
    scene.PlaySe("battle_cooperation");

    yield return new ManualUpdateCoroutineWait(2f);

    // Rebuilds the layout PreSkillCoroutine shows for a super cooperation party.
    HideSuperCooperationObject();
    R2_.gameObject.SetActive(true);
    skill_super_cooperation_count_object_.SetActive(true);
    foreach(var animation in skill_super_cooperation_line1_animations_)
      animation.gameObject.SetActive(true);
    foreach(var animation in skill_super_cooperation_last_animations_)
      animation.gameObject.SetActive(true);

    // Destroys only the cut-ins that were created; null slots are skipped.
    for(var i = 0 ; i < cutin_objects.Length ; i++)
      if(cutin_objects[i] != null)
        Destroy(cutin_objects[i]);
    characters_root_.gameObject.SetActive(true);
    scene.SetJyaraJyaraObjectsActive(true);
    scene.SetDropItemObjectsActive(true);

    coroutine_ = null;

    if(callback != null) callback();
  }

  /// <summary>
  /// Sizes the shared name text by its length. With the default arrays, a 17-character name stops
  /// at border 18 and gets size 11, and a 10-character name gets 12. A 30-character name passes
  /// every border and keeps the last size, 8.
  /// </summary>
  private void UpdateSkillNameCharacterSize()
  {
    var size = skill_super_cooperation_skill_name_.text.Length;
    var character_size = character_skill_name_character_size_[character_skill_name_character_size_.Length-1];
    for(var i = 0 ; i < character_skill_name_character_size_.Length ; i++)
    {
      if(size <= character_skill_name_character_size_length_border_[i])
      {
        character_size = character_skill_name_character_size_[i];
        break;
      }
    }
    skill_super_cooperation_skill_name_.characterSize = character_size;
  }
}
}
