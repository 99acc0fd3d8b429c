/*
 * Runs a popup that scales open and closed while fading a backdrop in and out, as a small state
 * machine polled each frame. Open reactivates the object, stores a close callback and starts the
 * scale animation in OPENING. Update waits for the animation to end, then enables the close
 * collider and moves to OPEN. Close plays the animation in reverse, and when it ends the object is
 * deactivated in CLOSE. The collider is enabled only while OPEN, so a close press can't land
 * mid-animation.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// 閉じるウィンドウ.
	/// </summary>
	public class CloseWindow : MonoBehaviour
	{
		/// 状態
		enum State
		{
			OPENING,
			OPEN,
			CLOSEING,
			CLOSE,
		};

		[SerializeField]
		private ScaleAnimation scale_animation_;
		[SerializeField]
		private BoxCollider2D close_collider_;
		[SerializeField]
		private FadeQuad fade_;

		//状態
		private System.Action close_callback_;
		private State state_ = State.CLOSE;
		public bool isClosed()
		{
			return (state_ == State.CLOSE);
		}
		public bool isOpened()
		{
			return (state_ == State.OPEN);
		}

		//開く.
		public void Open( System.Action in_close_callback ){
			// Forces state back to CLOSE and reactivates the object, because a finished close left
			// it inactive and Update would not run.
			this._initialize ();
			
			if( fade_ != null )
			{
				fade_.FadeAlphaTo( Constants.kPopupFadeAlpha );
			}
			close_callback_ = in_close_callback;
			// Kept off until _stepOpening sees the animation end, so the close press only works on
			// a fully open window.
			this.setEnableCollider( false );
			state_ = State.OPENING;
			scale_animation_.play ();
		}
		
		//ウィンドウを閉じる.
		public void Close(){
			this.setEnableCollider( false );
			state_ = State.CLOSEING;
			// Update polls isEnd in CLOSEING, then deactivates the object once the reverse
			// animation finishes.
			scale_animation_.reverse ();
			
			if( fade_ != null )
			{
				fade_.FadeAlphaTo( 0f );
			}
		}
		
		//エンダブルコライダー.
		protected void setEnableCollider( bool enable )
		{
			close_collider_.enabled = enable;
		}
		
		void Update(){
			// CLOSE has no case, and an inactive object gets no Update calls anyway.
			switch( state_ )
			{
			case State.OPENING:	this._stepOpening();	break;
			case State.OPEN:	this._stepOpen();		break;
			case State.CLOSEING:this._stepCloseing();	break;
			}
		}
		
		//初期化.
		private void _initialize(){
			state_ = State.CLOSE;
			this.gameObject.SetActive (true);
		}
		
		
		//開いている途中処理.
		private void _stepOpening(){
			if (scale_animation_.isEnd ()) {
				this.setEnableCollider( true ); // コライダー有効.
				state_ = State.OPEN;
			}
		}
		//開いている時の処理.
		private void _stepOpen(){
		}
		//ウィンドウ閉じ途中処理.
		private void _stepCloseing(){
			if( scale_animation_.isEnd() ){
				state_ = State.CLOSE;
				this.gameObject.SetActive( false );
			}
		}

		//閉じるボタン押した時.
		private void _pushClose(){
			// The callback runs before the reverse animation starts, while state is still OPEN.
			close_callback_ ();
			Close ();
		}

	}
}
