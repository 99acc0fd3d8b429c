/*
 * Shows the license text for the current platform and hides the panel on a short tap.
 */
using UnityEngine;

namespace ellania.Menu
{
	public class MenuLicenseObject : MonoBehaviour
	{
		[SerializeField]
		private GameObject android_text_;
		
		[SerializeField]
		private GameObject ios_text_;
		
		private bool is_touch;
		
		private float touch_timer_;
		
		private Vector3 old_position_ = Vector3.zero;
		
		private Vector3 delta_position_ = Vector3.zero;
			
		/// <summary>
		/// Clears touch tracking so a newly shown panel does not use positions from an earlier
		/// press.
		/// </summary>
		public void reset()
		{
			is_touch = false;
			touch_timer_ = 0.0f;
			old_position_ = Vector3.zero;
			delta_position_ = Vector3.zero;
		}
		
	
		private void Awake()
		{
			// Every non-Android platform gets the iOS text.
			if ( Application.platform == RuntimePlatform.Android )
			{
				android_text_.SetActive( true );
				ios_text_.SetActive( false );
			}
			else
			{
				android_text_.SetActive( false );
				ios_text_.SetActive( true );
			}
		}
		
		// Update is called once per frame
		void Update ()
		{
			if ( Input.GetMouseButton( 0 ) )
			{
				if ( is_touch == false )
				{//！@タッチ開始
					// The start position is taken only on the first held frame, so the delta
					// measures the total drag.
					old_position_ = Input.mousePosition;
					is_touch = true;
				}
				
			 	touch_timer_ += Time.deltaTime;
				delta_position_ = old_position_ - Input.mousePosition;
			}
			else
			{
				if ( is_touch != true )
					return ;
				
				// The panel closes on a release under 0.6 s with at most 10 px of travel. For
				// example, a drag of (6,8) gives 100 and closes the panel, while (11,0) gives 121
				// and keeps it open.
				if ( 0 < touch_timer_ && touch_timer_ < 0.6f && delta_position_.sqrMagnitude <= 100f )
				{//！@タップ＆移動量少
					//！@閉じる
					this.gameObject.SetActive( false );
				}
				
				touch_timer_ = 0;
				is_touch = false;
			}
		}
	}
}
