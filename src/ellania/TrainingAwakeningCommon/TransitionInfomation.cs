/*
 * Turns a press into either a long-press message or a push message to the owner object. _down
 * starts the count. If the press lasts 0.5 s, Update sends _pushLongIcon and stops; _up or _push
 * also stop the count.
 */
namespace ellania.TrainingAwakeningCommon {
	public class TransitionInfomation : UnityEngine.MonoBehaviour {
        [UnityEngine.SerializeField]
		private UnityEngine.GameObject	owner;
		private float down_frame_;
	
		void Awake() {
			// Starts disabled so Update only runs between a _down and the end of that press.
			enabled = false;
		}

		void Update() {
			down_frame_ += UnityEngine.Time.deltaTime;
			if( down_frame_ >= 0.5f ) {
				enabled = false;
				down_frame_ = 0.0f;
				if( owner != null ) {
					owner.SendMessage( "_pushLongIcon", this );
				} else {
					UnityEngine.Debug.LogWarning( "owner not found..." );
				}
			}
		}

		void _down() {
			enabled = true;
			down_frame_ = 0.0f;
		}

		void _up() {
			enabled = false;
		}

		void _push() {
			enabled = false;
			if( owner != null ) {
				// down_frame_ is reset to 0 after a long press, so a push that follows one sends
				// no _push message.
				if( down_frame_ > 0.0f ) { 
					owner.SendMessage( "_push", this ); 
				}
			} else {
				UnityEngine.Debug.LogWarning( "owner not found..." );
			}
		}
	}
}
