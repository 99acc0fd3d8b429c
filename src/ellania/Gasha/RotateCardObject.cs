/*
 * Moves one card along an ellipse around center_pos_ and turns it over. startMove flies the card
 * straight onto the ellipse point for start_angle_. It then circles, slows near
 * target_rotate_angle_, snaps there and levels out. rotate, fadeout, moveCenter and stopMove
 * switch to the later states, which Update runs one per frame. The PlayMaker actions below build
 * the result list, hold the final state and show an OK popup.
 */
using UnityEngine;
using System.Collections.Generic;


using HutongGames.PlayMaker;

namespace ellania.Gasha
{
	public class RotateCardObject : MonoBehaviour
	{
		enum State
		{
			StartWait,
			MoveStraight,
			MoveRotate,
			Stop,
			RotateZ,
			RotateY,
			Fadeout,
			MoveCenter,
			End
		}
		
		[SerializeField]
		private float[] radius_;
		
		[SerializeField]
		private Vector3 center_pos_;
		
		[SerializeField]
		private float start_angle_;
		
		[SerializeField]
		private float straight_speed_;
		
		[SerializeField]
		private float move_center_speed_;
		
		[SerializeField]
		private float start_distance_;
		
		private float straight_angle_;		// 直進するための方向	

		
		private float rotate_angle_;		// 移動方向
		private Vector3 target_pos_;
		private float rotate_speed_;
		private float rotate_speed_min_;
		private float rotate_acc_;
		private float rot_y_ = 0.0f;
		private tk2dSprite sprite_;
		private tk2dSpriteAlphaAnimation anim_;
		private int rarity_;
		private float target_rotate_angle_;

		private float diameter_;  // カードの回転する長さ(curve長)
		
		private State state_ = State.StartWait;

		public float diameter
		{
			get
			{
				return diameter_;
			}
		}
		
		public Vector3 center_pos
		{
			set
			{
				center_pos_ = value;
			}
		}
		
		public float start_angle
		{
			set
			{
				start_angle_ = value;
			}
		}
		
		public float straight_speed
		{
			
			set
			{
				straight_speed_ = value;
			}
		}
		
		public float start_distance
		{
			get
			{
				return start_distance_;
			}
			
			set
			{
				start_distance_ = value;
			}
		}
		
		public float target_rotate_angle
		{
			set
			{
				target_rotate_angle_ = value;
			}
		}
		
		public int rarity
		{
			set
			{
				rarity_ = value;
			}
		}
		
		public void startMove()
		{
			// Any speed set through straight_speed is replaced with 1000 here.
			straight_speed_ = 1000.0f;
			
			// The straight path runs a quarter turn from start_angle_, and the card starts
			// start_distance_ back along it, so it reaches the ellipse point moving in that
			// direction.
			straight_angle_  = start_angle_ + Mathf.PI / 2.0f;

			// 最初は円運動でない初速度
			rotate_angle_ = start_angle_;
			
			Vector3 pos = calcRotatePos( start_angle_ );
			Vector3 vec = new Vector3( Mathf.Cos(straight_angle_) * start_distance_, Mathf.Sin(straight_angle_) * start_distance_, 0.0f );
			Vector3 move_pos = pos - vec;
			
			// The circling speed is the straight speed divided by the ellipse perimeter, times 2π:
			// a perimeter of 628.3 and speed 1000 give about 10 radians per second.
			target_pos_ = pos;

			// 円運動時の引き継ぐ初速度
			rotate_speed_ = straight_speed_ / diameter_ * 2.0f * Mathf.PI;
			
			
			// 生成時の移動時の値替え
			rotate_speed_min_ 	= 0.5f;
			rotate_acc_ 		= -10.0f;
			
			transform.localPosition = move_pos;

			state_ = State.MoveStraight;
			
		}
		
		public void stopMove()
		{
			state_ = State.Stop;
		}
		
		public void rotate()
		{
			state_ = State.RotateY;
		}
		
		public void fadeout()
		{
			anim_.reverse();
			state_ = State.Fadeout;
		}
		
		public void moveCenter()
		{
			state_ = State.MoveCenter;
			// The final spot is 85 units below center_pos_.
			target_pos_ = center_pos_ + new Vector3(0, -85, 0);
		}
		
		/// <summary>
		/// Angle 0 is the top of the ellipse (0, radius_[1]) and π/2 is (radius_[0], 0), so growing
		/// angles run from +y toward +x.
		/// </summary>
		private Vector3 calcRotatePos( float radian )
		{
			return center_pos_ + new Vector3(
				Mathf.Sin( radian ) * radius_[0],
				Mathf.Cos( radian ) * radius_[1],
				0.0f );
		}
		
		private void Update()
		{
			switch( state_ )
			{
				case State.MoveStraight:
					updateMoveStraight();
					break;
				
				case State.MoveRotate:
					updateMoveRotate();
					break;
				
				case State.RotateZ:
					updateRotateZ();
					break;
				
				case State.RotateY:
					updateRotateY();
					break;
				
				case State.MoveCenter:
					updateMoveCenter();
					break;
				
				case State.Fadeout:
					updateFadeout();
					break;
				
				default:
					break;
			}
		}
		
		private void updateMoveStraight()
		{
			Vector3 old_pos = transform.localPosition;
			
			Vector3 pos = Vector3.MoveTowards( old_pos, target_pos_,
				straight_speed_ * Time.deltaTime );
			transform.localPosition = pos;
			
			float dis = Vector3.Distance(pos, target_pos_);
			
			float angle = calcAngle( old_pos, pos );
			transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, angle ) );
			
			if( dis < 0.1f )
			{
				state_ = State.MoveRotate;
			}
		}
		
		private void updateMoveRotate()
		{
			// DeltaAngle wraps in degrees, so the 45° test still holds after rotate_angle_ passes
			// 2π; only inside it does the speed drop, never below rotate_speed_min_.
			float deltaAng = Mathf.DeltaAngle( (rotate_angle_ * Mathf.Rad2Deg), (target_rotate_angle_ * Mathf.Rad2Deg) );
			
			if( Mathf.Abs( deltaAng ) <= 45.0f )
			{
				rotate_speed_ += rotate_acc_ * Time.deltaTime;
				if( rotate_speed_ < rotate_speed_min_ )
				{
					rotate_speed_ = rotate_speed_min_;
				}
			}
			
			rotate_angle_ += rotate_speed_ * Time.deltaTime;
			
			// 0.628318530718 is 2π/10, which splits the turn into ten 36° sectors. For a target of
			// two sectors (4π/10), the first frame with a in [4π/10, 6π/10) stops the card and
			// snaps it back to exactly the target.
			float a = rotate_angle_ % (Mathf.PI * 2.0f);
			int curr_num = (int)(a / 0.628318530718f);
			int target_num = (int)Mathf.Round( target_rotate_angle_ / 0.628318530718f);
			
			if( (curr_num == target_num) && (a >= target_rotate_angle_) )
			{
				rotate_angle_ = target_rotate_angle_;
				state_ = State.RotateZ;
			}
			
			Vector3 old_pos = transform.localPosition;
			Vector3 pos = calcRotatePos( rotate_angle_ );

			float angle = calcAngle( old_pos, pos );
			// The heading follows the motion but turns at most 10° per frame.
			transform.localRotation = Quaternion.RotateTowards( transform.localRotation, Quaternion.Euler( new Vector3( 0, 0, angle ) ), 10.0f );
			
			transform.localPosition = pos;
		}
		
		private void updateRotateZ()
		{
			// Eases back to upright by 5×deltaTime each frame; the state has no exit of its own.
			transform.localRotation = Quaternion.Slerp( transform.localRotation, Quaternion.Euler( Vector3.zero ), 5.0f * Time.deltaTime );
		}
		
		private void updateRotateY()
		{
			var old = rot_y_;
			rot_y_ += 180.0f * Time.deltaTime;

			// At 90° the card is edge-on, so the face sprite for rarity_ is swapped in there and
			// mirrored with FlipX to read correctly from the back; at 180° per second the flip
			// takes about a second.
			if( (old < 90.0f) && (rot_y_ >= 90.0f) )
			{
				sprite_.SetSprite("gasha_icon_card0" + rarity_.ToString() );
				sprite_.FlipX = true;
			}

			transform.localRotation = Quaternion.Euler( new Vector3( 0, rot_y_, 0 ) );
			
			if( rot_y_ >= 180.0f )
			{
				rot_y_ = 180.0f;
				state_ = State.Stop;
			}
		}
		
		private void updateFadeout()
		{
			if( anim_.isEnd() )
			{
				state_ = State.End;
				gameObject.SetActive( false );
			}
		}
		
		private void updateMoveCenter()
		{
			Vector3 pos = Vector3.MoveTowards( transform.localPosition, target_pos_,
				move_center_speed_ * Time.deltaTime );
			transform.localPosition = pos;
			
			float dis = Vector3.Distance( pos, target_pos_ );

			if( dis < 0.1f )
			{
				state_ = State.End;
			}
		}
		
		private float calcAngle( Vector3 prevPos, Vector3 newPos )
		{
			float dx = newPos.x - prevPos.x;
			float dy = newPos.y - prevPos.y;
			
			float rad = Mathf.Atan2( dy, dx );
			// Atan2 gives the motion direction from +x in degrees; subtracting 90 points the
			// sprite's up axis along it.
			rad = rad * Mathf.Rad2Deg - 90.0f;
			
			return rad;
		}
		
		private void Awake()
		{
			sprite_ = gameObject.GetComponent<tk2dSprite>();
			anim_ = gameObject.GetComponent<tk2dSpriteAlphaAnimation>();
			
			// diameter_ is the ellipse perimeter from Ramanujan's second approximation, with h
			// already multiplied by 3; equal radii of 100 give h = 0 and 200π, about 628.3.
			float dif_radius = (radius_[0] >= radius_[1]) 
					? (radius_[0] - radius_[1]) 
					: (radius_[1] - radius_[0]);
			float h = 3 * Mathf.Pow( dif_radius / (radius_[0] + radius_[1]), 2f );
			
			diameter_ = 
					(Mathf.PI * (radius_[0] + radius_[1])) 
					* ( 1f + ( h / (10 + Mathf.Sqrt( 4 - h )) ) );
		}
	}
}
namespace ellania.Gasha
{
	// 結果一覧の表示
	[ActionCategory("Gasha")]
	public class GashaDirecResultStartState : FsmStateAction
	{
		public GashaDirecResultListHolder result_list_holder_;
		
		public override void OnEnter()
		{
			result_list_holder_.createList();
			result_list_holder_.playAnim();
			
			// Finish runs right after playAnim starts, so the FSM moves on without waiting for the
			// animation.
			Finish();
		}
	}
}
namespace ellania.Gasha
{
	// 演出終了
	[ActionCategory("Gasha")]
	public class NormalGashaDirecEndState : FsmStateAction
	{
		/// <summary>
		/// Calls no Finish, so the FSM stays in this state.
		/// </summary>
		public override void OnEnter()
		{
		}
	}
}
namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class NormalGashaDirecResultOkPopupState : FsmStateAction
	{
		public NormalGashaDirecPopup.Type popup_type_;
		
		public override void OnEnter()
		{
			var popup = Singleton<NormalGashaDirection>.instance.popup;
			string msg = popup.getMessage( popup_type_ );
			
			var buttons = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate> >();
			buttons.Add( new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _okCallback) );

		    GameSystem.instance.popup_window.Open( msg, buttons );
			// The back-key handler is added here and removed in OnExit, so re-entering the state
			// does not stack handlers.
			Singleton<NormalGashaDirection>.instance.android_back_key.back += _pushAndroidBack;
		}
		
		public override void OnExit()
		{
			Singleton<NormalGashaDirection>.instance.android_back_key.back -= _pushAndroidBack;
		}
		
		void _okCallback( tk2dButton in_source )
		{
			Finish();

			var instance = Singleton<NormalGashaDirection>.instance;
			instance.playSe( "select" );
		}
		
		/// <summary>
		/// Back closes the popup itself, then finishes the state and plays the select sound as OK
		/// does.
		/// </summary>
		private void _pushAndroidBack()
		{
			GameSystem.instance.popup_window.Close();
			_okCallback( null );
		}
	}
}
