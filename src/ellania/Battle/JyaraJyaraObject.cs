/*
 * Animates one spinning sprite that is launched from a point, bounces to rest on a ground line
 * below where it started, waits, and then flies to a target transform. startJyara chooses a random
 * launch and puts the object in the dropping state. The owner then calls ManualUpdate every frame,
 * which spins the sprite and steps a state machine from dropping to wait to flying toward the
 * target. releaseWait lets the object leave the wait state. OnEnd is reached on arrival or through
 * forceEnd; it runs the end handler once and deactivates the object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Battle {

//  ジャラジャラを飛ばすパーティクル。遠隔アニメーション専用。
public class JyaraJyaraObject : ManualUpdateMonoBehaviour {

  //  ジャラジャラの種類。
  public enum Kind {
    kGutsRecover0,
    kGutsRecover1,
    kHeal,
    kMax
  };

  //  終了ハンドル。
  public delegate void JyaraDelegate();

  #region serialize

  [SerializeField]
  tk2dSprite sprite_;

  [SerializeField]
  float start_speed_x_ = 90.0f;

  [SerializeField]
  float speed_x_resist_ = 45.0f;

  [SerializeField]
  float min_start_speed_y_ = 150.0f;

  [SerializeField]
  float max_start_speed_y_ = 480.0f;

  [SerializeField]
  float speed_y_gravity_ = 900.0f;

  [SerializeField]
  float coefficient_of_restitution_ = 0.8f;

  [SerializeField]
  float speed_y_stop_border_ = 120.0f;

  [SerializeField]
  float start_height_from_ground_ = 20.0f;

  [SerializeField]
  float start_rotate_speed_ = 300.0f;

  [SerializeField]
  float rotate_speed_resist_ = 0.42f;

  [SerializeField]
  float rotate_speed_stop_border_ = 30.0f;

  /// <summary>
  /// Indexed by the integer value of Kind. If a kind's value is not below the array length, the
  /// sprite is left unchanged.
  /// </summary>
  [SerializeField]
  string[] sprite_name_ = new string[0];

  #endregion

  //  移動状態。
  enum State {
    kDroping,
    kWait,
    kToTarget,
    kEnd
  };

  //  呼ばれた時に一回だけ呼ぶやつ。
  void Awake()
  {
    this_transform_ = transform;
    // The node is created once and wraps this object, so node returns the same node for the
    // object's whole lifetime.
    node_ = new LinkedListNode<JyaraJyaraObject>(this);
  }

  //  遠隔アニメから呼ばれます。
  public void startJyara( UnityEngine.Transform in_transform, Vector3 in_jyara_point, JyaraDelegate in_jyara_delegate )
  {
    //  引数と終了ハンドルを覚えておく。
    target_ = in_transform;
    end_handle_ = in_jyara_delegate;

    BattleScene scene = BattleScene.instance;
    BattleRandom random = scene.random;

    state_ = State.kDroping;

    //  開始スピードをランダムで決める。
    speed_ = new Vector3( random.Range( -start_speed_x_, start_speed_x_ ), random.Range( min_start_speed_y_, max_start_speed_y_ ), 0 );

    rotate_angle_ = 0;
    rotate_speed_ = start_rotate_speed_;

    this_transform_.parent = scene.characters_root;
    // The start point is shifted 0.1 toward negative z. The object now sits under characters_root,
    // so the localPosition used below is in that root's space.
    this_transform_.position = new Vector3( in_jyara_point.x, in_jyara_point.y, in_jyara_point.z - 0.1f );

    //  開始位置から一定の高さだけ下を地面とする。
    ground_y_ = this_transform_.localPosition.y - start_height_from_ground_;

    // now_height is the time to the top of the arc (vy / g), and phase_height is the rise above
    // the start (vy² / 2g). fall_height is the time to fall from that top to the ground.
    // bound_time_ is set so that a bounce launched from the ground at bound_speed_y_ passes the
    // start height with speed vy. Example: vy 300, g 900 and height 20 give 0.333 s, a rise of 50,
    // a fall of 0.394 s, bound_time_ 0.061 s and bound_speed_y_ 355.
    float now_height = ( speed_.y / speed_y_gravity_ );
    float phase_height = speed_.y * 0.5f * now_height;
    float fall_height = Mathf.Sqrt( 2 * ( start_height_from_ground_ + phase_height ) / speed_y_gravity_ );
    bound_time_ = fall_height - now_height;
    bound_speed_y_ = speed_y_gravity_ * fall_height;

    // The object stays in the wait state until releaseWait clears this, even after it has stopped
    // bouncing.
    wait_ = true;
    gameObject.SetActive( true );
  }

  //  待機を解除して、ターゲットへの移動を許可する。
  public void releaseWait()
  {
    wait_ = false;
  }

  //  強制終了。
  public void forceEnd()
  {
    OnEnd();
  }

  #region ManualUpdateMonoBehaviour

  override public void ManualUpdate( float delta_time )
  {
    // Spin runs independently of the state. Each frame it is multiplied by 1 - (1 -
    // rotate_speed_resist_) * dt, which with the defaults is about 0.99 per frame at 60 fps. So a
    // spin of 300 drops below the cut-off of 30 after roughly four seconds and then stops.
    if( rotate_speed_ > 0.0f )
    {
      rotate_angle_ += rotate_speed_ * delta_time;

      if( rotate_angle_ >= 360.0f )
      {
        rotate_angle_ -= 360.0f;
      }

      this_transform_.localRotation = Quaternion.Euler( new Vector3( 0, 0, rotate_angle_ ) );

      rotate_speed_ *= 1.0f - ( 1.0f - rotate_speed_resist_ ) * delta_time;

      if( rotate_speed_ < rotate_speed_stop_border_ )
      {
        rotate_speed_ = 0.0f;
      }
    }

    switch( state_ )
    {
    case State.kDroping:
      StateDroping( delta_time );
      break;

    case State.kWait:
      StateWait( delta_time );
      break;

    case State.kToTarget:
      StateToTarget( delta_time );
      break;
    }
  }

  #endregion

  //  落下して地面でバウンドする。止まったら待機へ。
  void StateDroping( float delta_time )
  {
    // Dropping ends only when both speeds have reached exactly zero; the next frame switches to
    // kWait.
    if( speed_.x != 0.0f || speed_.y != 0 )
    {
      Vector3 position = this_transform_.localPosition;
      if( speed_.x != 0.0f )
      {
        // Horizontal speed loses speed_x_resist_ per second in magnitude and keeps its sign. With
        // the defaults, a start of up to ±90 stops within two seconds.
        float x = Mathf.Abs( speed_.x );
        x -= speed_x_resist_ * delta_time;
        if( x > 0.0f )
        {
          speed_.x = ( speed_.x > 0 ) ? x : -x;
        }
        else
        {
          speed_.x = 0.0f;
        }

        position.x += speed_.x * delta_time;
      }

      if( speed_.y != 0.0f )
      {
        bound_time_ += delta_time;
        // Height follows the arc of a bounce that left the ground bound_time_ ago at
        // bound_speed_y_. It is the average of the launch speed and the current speed, times the
        // elapsed time.
        speed_.y = bound_speed_y_ - ( speed_y_gravity_ * bound_time_ );

        position.y = ground_y_ + ( bound_speed_y_ + speed_.y ) * 0.5f * bound_time_;

        if( position.y <= ground_y_ )
        {
          // Each landing keeps coefficient_of_restitution_ of the bounce speed. With 0.8 and a
          // stop border of 120, a first impact of 355 bounces at 284, 227, 182 and 145; the next
          // value, 116, stops it on the ground.
          bound_speed_y_ *= coefficient_of_restitution_;
          bound_time_ = 0.0f;

          if( bound_speed_y_ > speed_y_stop_border_ )
          {
            speed_.y = bound_speed_y_;
            // The overshoot below the ground is mirrored above it, so the object never ends a
            // frame below the ground line.
            position.y = ground_y_ + ( ground_y_ - position.y );
          }
          else
          {
            speed_.y = 0.0f;
            position.y = ground_y_;
          }
        }
      }

      this_transform_.localPosition = position;
    }
    else
    {
      state_ = State.kWait;
    }
  }

  //  終了待ち。
  void StateWait( float delta_time )
  {
    //  終わってる。ターゲットへ移動。
    if( !wait_ )
    {
      // The object is detached from its parent and its world position is recorded, so the flight
      // is computed in world space from here.
      state_ = State.kToTarget;
      to_target_timer_ = 0.0f;
      this_transform_.parent = null;
      to_target_first_position_ = this_transform_.position;
    }
  }

  //  待機場所からターゲットへ移動。
  void StateToTarget( float delta_time )
  {
    to_target_timer_ += delta_time;

    // ratio grows as 3.75 t², so the flight starts slowly and reaches 1 at about 0.52 s.
    float ratio = 3.0f * 1.25f * to_target_timer_ * to_target_timer_;
    bool is_end = ratio >= 1.0f;

    if( !is_end )
    {
      // target_ is read every frame, so a target that moves is followed. It must still exist in
      // this state.
      this_transform_.position = to_target_first_position_ + ( target_.position - to_target_first_position_ ) * ratio;

      // The flight also ends early once the object is within 90 units, which is checked by
      // comparing squared distances.
      const float CHASE_BORDER = 90.0f;

      // ターゲットとの距離がある程度近い時.
      if( ( ( target_.position - this_transform_.position ).sqrMagnitude <= CHASE_BORDER * CHASE_BORDER ) )
      {
        is_end = true;
      }
    }

    if( is_end )
    {
      OnEnd();
    }
  }

  void OnEnd()
  {
    state_ = State.kEnd;

    //  終了ハンドルを呼ぶ。
    if( end_handle_ != null )
    {
      // The handler is cleared after the call, so a later forceEnd or arrival does not call it a
      // second time.
      end_handle_();
      end_handle_ = null;
    }

    gameObject.SetActive( false );
  }

  //  種類を設定する。
  void SetKind( Kind kind )
  {
    kind_ = kind;

    int n = (int)kind_;
    if( n < sprite_name_.Length )
    {
      sprite_.spriteId = sprite_.GetSpriteIdByName( sprite_name_[n] );
    }
  }

  UnityEngine.Transform this_transform_;
  UnityEngine.Transform target_;

  //  終了する時に呼ばれるハンドル。
  JyaraDelegate end_handle_ = null;

  State state_ = State.kDroping;

  //  速度と、ターゲットへ向かい始めた位置。
  Vector3 speed_ = Vector3.zero;
  Vector3 to_target_first_position_ = Vector3.zero;

  float ground_y_ = 0.0f;
  float bound_speed_y_;
  float bound_time_;
  float to_target_timer_ = 0.0f;

  //  回転角と速度。
  float rotate_angle_ = 0.0f;
  float rotate_speed_ = 0.0f;

  //  true の間はターゲットへ移動しない。
  bool wait_ = false;

  LinkedListNode<JyaraJyaraObject> node_;
  public LinkedListNode<JyaraJyaraObject> node { get { return node_; } }

  //  種類設定。
  Kind kind_ = Kind.kMax;

  public Kind kind
  {
    get { return kind_; }
    set { SetKind( value ); }
  }
}

} // namespace battle
