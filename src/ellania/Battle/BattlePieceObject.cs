/*
 * A clickable battle piece view. Initialize stores the piece's index and hooks the tk2d click so
 * on_click reports that index. SetData picks the sprite from the data's icon type and fits the
 * collider to it. The ready and button-active flags together set the tint and whether clicks are
 * accepted. StartUseCoroutine plays a half-second fade-and-grow on the battle scene's manual
 * updater, then restores the piece's look and button state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle
{

public class BattlePieceObject : MonoBehaviour
{
  public System.Action<int> on_click;
  private int index_ = -1;
  private BattlePieceData data_;
  private bool ready_ = false;
  private bool button_active_ = false;

  [SerializeField] tk2dSprite sprite_;
  [SerializeField] tk2dUIItem ui_item_;
  [SerializeField] BoxCollider2D collider_;

  [SerializeField] GameObject ready_effect_;

  public int index { get { return index_; } }
  public BattlePieceData data { get { return data_; } }
  public tk2dUIItem ui_item { get { return ui_item_; } }

  public void Initialize(int index)
  {
    index_ = index;
    ui_item_.OnClick += OnClick;
  }

  public void SetData(BattlePieceData data)
  {
    data_ = data;
    if(data_){
      sprite_.gameObject.SetActive(true);
      // The icon type is padded to two digits, so icon_type_ 3 selects "battle_battlepeace_03".
      sprite_.spriteId = sprite_.GetSpriteIdByName("battle_battlepeace_" + data.icon_type_.ToString("D2"));
      Bounds bounds = sprite_.GetBounds ();
      // The collider is resized to the chosen sprite's bounds, so the clickable area matches what
      // is drawn.
      collider_.center = new Vector2 (bounds.center.x, bounds.center.y);  
      collider_.size = new Vector2(bounds.size.x, bounds.size.y);
    }
  }

  public void StartUseCoroutine()
  {
    BattleScene scene = BattleScene.instance;
    scene.manual_updater.StartCoroutine(UseCoroutine(scene));
  }
  
  public void SetReady(bool ready)
  {
    // Only a real change toggles the effect and refreshes the button.
    if(ready_ != ready){
      ready_ = ready;
      ready_effect_.SetActive(ready_);
      UpdateButtonActive();
    }
  }

  public void SetButtonActive(bool active)
  {
    button_active_ = active;
    UpdateButtonActive();
  }

  void UpdateButtonActive()
  {
    // Without data, tint and clickability are left as they are.
    if(data_ == null){ return; }
    
    // Active and ready gives white; active but not ready stays gray yet clickable; inactive gives
    // gray and ignores clicks.
    if(button_active_){
      if(ready_){
        sprite_.color = Color.white;
      }else{
        sprite_.color = Color.gray;
      }
      ui_item_.enabled = true;
    }else{
      sprite_.color = Color.gray;
      ui_item_.enabled = false;
    }
  }

  IEnumerator UseCoroutine(BattleScene scene)
  {
    // Clicks are blocked while the use animation plays.
    ui_item_.enabled = false;

    Transform sprite_transform = sprite_.transform;
    
    Color from_color = sprite_.color;
    Color to_color = from_color;
    Vector3 from_scale = sprite_transform.localScale;
    Vector3 to_scale = Vector3.one * 2.0f;

    to_color.a = 0.0f;

    // The timer's time value drives both Lerps, fading alpha toward zero and scaling toward twice
    // unit size.
    ManualUpdateCoroutine timer = scene.manual_updater.StartCoroutine(
      ManualUpdateCoroutineTimer.New(0.5f, (float time)=>{
        sprite_.color = Color.Lerp(from_color, to_color, time);
        sprite_transform.localScale = Vector3.Lerp(from_scale, to_scale, time);
      })
    );
    yield return timer;

    // The sprite is reset to gray and unit scale before the flags are reapplied, which may
    // re-enable clicks.
    sprite_.color = Color.gray;
    sprite_transform.localScale = Vector3.one;
    UpdateButtonActive();
  }

  void OnClick()
  {
    if(on_click != null){
      on_click.Invoke(index_);
    }
  }
}

} // ellania.Battle
