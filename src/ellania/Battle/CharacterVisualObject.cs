/*
 * Wraps the visual of one battle character: SetPrefab instantiates a prefab as a child of this
 * object, mirrors it for the current direction and picks up its tk2d sprite animator, sprite and
 * legacy Animation. The root transform carries the 2D battle position, with z derived from y so
 * depth follows height on screen, while the child prefab carries the height from the ground and
 * the left/right flip. Initialize has to run first, since it caches the transform and creates the
 * linked-list node used by the owning list and by OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle {
public class CharacterVisualObject : MonoBehaviour {
  public enum Direction {
    kRight,
    kLeft,
  };

  public Transform this_transform {
    get{ return this_transform_; }
  }

  public Vector2 position_2d {
    get{ return this_transform_.localPosition; }
    set{ SetPosition2D(value); }
  }

  public float position_2d_z_offset {
    get{ return position_2d_z_offset_; }
    set{ SetPosition2DZOffset(value); }
  }

  public Direction direction {
    get{ return direction_; }
    set{ direction_ = value; SetPrefabScale(); }
  }

  public float height_from_ground {
    get { return height_from_ground_; }
    set { SetHeightFromGround(value); }
  }

  public Vector3 prefab_position {
    get { return (prefab_transform_ != null) ? prefab_transform_.position : Vector3.zero; }
  }

  public Color color {
    set { sprite_.color = value; }
    get { return sprite_.color; }
  }

  public LinkedListNode<CharacterVisualObject> node {
    get { return node_; }
  }

  /// <summary>
  /// Until this runs this_transform_ and node_ are null, so the position setters and OnDestroy
  /// would throw.
  /// </summary>
  public void Initialize() {
    this_transform_ = transform;
    node_ = new LinkedListNode<CharacterVisualObject>(this);
  }

  public virtual void SetPrefab(UnityEngine.Object prefab) {
    if (prefab_ != null) {
      ScriptHelper.DestroyGameObject(prefab_);
      prefab_ = null;
    }
    prefab_transform_ = null;
    sprite_animator_ = null;
    sprite_ = null;
    // A null prefab leaves the object without a visual, with the transform, animator and sprite
    // references cleared.
    if (prefab != null) {
      prefab_ = ScriptHelper.InstantiatePrefab(prefab) as GameObject;
      prefab_.name = prefab.name;
      prefab_transform_ = prefab_.transform;
      prefab_transform_.parent = transform;
      // The child starts at zero, so a height set earlier is not applied to the new prefab until
      // height_from_ground is set again.
      prefab_transform_.localPosition = Vector3.zero;
      SetPrefabScale();
      sprite_animator_ = ScriptHelper.GetComponentInChildren<tk2dSpriteAnimator>(prefab_.transform);
      if (sprite_animator_ != null) {
        sprite_ = sprite_animator_.GetComponent<tk2dSprite>();
        // With the animator disabled, the sprite animation advances only when UpdateAnimation is
        // called with a delta time.
        sprite_animator_.enabled = false;
      }
      animation_ = prefab_.GetComponent<UnityEngine.Animation>();
    }
  }

  public void PlaySpriteAnimation(string name) {
    if (sprite_animator_ != null) {
      sprite_animator_.Stop();
      sprite_animator_.Play(name);
    }
  }

  public bool IsPlayingSpriteAnimation() {
    if (sprite_animator_ == null)
      return false;
    return sprite_animator_.Playing;
  }

  /// <summary>
  /// Once, RandomFrame and Single clips count as finite; any other wrap mode, or nothing playing,
  /// returns false.
  /// </summary>
  public bool IsPlayingNotLoopSpriteAnimation() {
    if (sprite_animator_ == null)
      return false;
    bool result = false;
    if (sprite_animator_.Playing) {
      var mode = sprite_animator_.CurrentClip.wrapMode;
      if (mode == tk2dSpriteAnimationClip.WrapMode.Once
          || mode == tk2dSpriteAnimationClip.WrapMode.RandomFrame
          || mode == tk2dSpriteAnimationClip.WrapMode.Single) {
        result = true;
      }
    }
    return result;
  }

  public void PlayAnimation(string name) {
    if (animation_ != null) {
      animation_.Play(name);
    }
  }

  public bool IsPlayingAnimation() {
    if (animation_ == null)
      return false;
    return animation_.isPlaying;
  }

  public void UpdateAnimation(float delta_time) {
    if (sprite_animator_ != null) {
      sprite_animator_.UpdateAnimation(delta_time);
    }
  }

  public void SetShadowActive(bool active) {
    shadow_.SetActive(active);
  }

  /// <summary>
  /// Any previous afterimage is destroyed first; without a sprite none is created.
  /// </summary>
  public void SetAfterimage(int count, float interval, Color color_from, Color color_to, float fade_time) {
    ResetAfterimage();
    if (sprite_ != null) {
      afterimage_ = SpriteAfterimage.Create();
      afterimage_.Initialize(sprite_, count, interval, color_from, color_to, fade_time);
    }
  }

  public void ResetAfterimage() {
    if (afterimage_ != null) {
      Destroy(afterimage_.gameObject);
      afterimage_ = null;
    }
  }

  void SetPosition2D(Vector2 position) {
    // Depth is the offset plus y times 0.001, e.g. y of 200 with offset 0 gives z 0.2.
    this_transform_.localPosition = new Vector3(position.x, position.y, position_2d_z_offset_ + position.y * kPositionZFactor);
  }

  void SetPosition2DZOffset(float z_offset) {
    position_2d_z_offset_ = z_offset;
    // Reusing localPosition, truncated to its x and y, recomputes z with the new offset.
    SetPosition2D(this_transform_.localPosition);
  }

  protected virtual void SetHeightFromGround(float height) {
    height_from_ground_ = height;
    if (prefab_transform_ != null) {
      // Only the child moves up, so the root position and its derived z stay on the ground line.
      prefab_transform_.localPosition = new Vector3(0 ,height_from_ground_, 0);
    }
  }

  void SetPrefabScale() {
    if (prefab_transform_ != null) {
      Vector3 scale = Vector3.one;
      if (direction_ == Direction.kLeft) {
        // Facing left mirrors the prefab with a negative x scale; kLeft is the default direction.
        scale.x = -scale.x;
      }
      prefab_transform_.localScale = scale;
    }
  }

  public virtual void DestroyFromLua() {
    Destroy(gameObject);
  }

  public static float CalculatePositionZByY(float y) {
    return y * kPositionZFactor;
  }

  void OnDestroy() {
    // Unlinks this object from whatever list holds its node, so the list does not keep a destroyed
    // object.
    if (node_.List != null) {
      node_.List.Remove(node_);
    }
    ResetAfterimage();
  }

  const float kPositionZFactor = 0.001f;

  [SerializeField]
  protected GameObject prefab_;
  [SerializeField]
  GameObject shadow_;

  protected Transform this_transform_;
  protected float position_2d_z_offset_;
  protected Transform prefab_transform_;
  protected float height_from_ground_;
  protected Direction direction_ = Direction.kLeft;

  protected tk2dSpriteAnimator sprite_animator_;
  protected tk2dSprite sprite_;

  protected UnityEngine.Animation animation_;

  SpriteAfterimage afterimage_;

  LinkedListNode<CharacterVisualObject> node_;

}

}
// namespace ellania.Battle
