/*
 * Message window that types text a few characters per frame, shows a next icon when a line is
 * complete, records each message in a backlog, and plays the window's slide animation. setMessage
 * resets the typing and Update advances it each frame. endMessageUpdate shows the full text at
 * once. next_lock keeps the icon hidden and is_end false while a command needs it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Adventure
{
	public class AdventureMessageWindow : MonoBehaviour
	{
		[SerializeField]
		private TextMesh message_text_ = null;
		
		/// <summary>
		/// Characters added per frame while typing.
		/// </summary>
		private int message_speed_ = 1;
		
		[SerializeField]
		private GameObject next_icon_ = null;
		
		[SerializeField]
		private GameObject next_circle_ = null;
		
		[SerializeField]
		private GameObject name_plate_ = null;

		[SerializeField]
		private TextMesh name_text_ = null;

		/// <summary>
		/// When true, setMessage shows the full text at once.
		/// </summary>
		[SerializeField]
		private bool all_draw_ = false;

		[SerializeField]
		private TranslationAnimation animation_ = null;

		/// <summary>
		/// Number of characters shown; after endMessageUpdate it is one more than the message
		/// length.
		/// </summary>
		private int message_counter_ = 0;

		private string message_ = string.Empty;

		private bool next_lock_ = false;
        
		private List<AdventureBacklog> back_log_list_ = new List<AdventureBacklog>();

		public List<AdventureBacklog> back_log
		{
			get { return back_log_list_; }
		}

		public bool is_end
		{
			get {
				// An empty message counts as ended unless the window is locked.
				return ( (message_.Length <= message_counter_) && (!next_lock_) );
			}
		}

		public bool next_lock
		{
			set {
				// Locking hides the icons; unlocking does not show them, and the next
				// endMessageUpdate does that.
				next_lock_ = value;
				if (next_lock_) {
					next_icon_.SetActive(false);
					next_circle_.SetActive(false);
				}
			}
		}

		public void setMessageSpeed(int in_speed)
		{
			message_speed_ = in_speed;
		}

        public void setMessage(string in_message)
        {
			message_ = in_message;
            message_text_.text = string.Empty;
			message_counter_ = 0;
			// The backlog entry takes the current name text, so setName has to be called first.
			back_log_list_.Add(new AdventureBacklog(name_text_.text, message_));

			if (all_draw_) {
				endMessageUpdate();
			}
        }

		public void setName(string in_name)
		{
			name_text_.text = in_name;

			if (name_text_.text == string.Empty) {
				name_plate_.SetActive(false);
			} else {						
				name_plate_.SetActive(true);
			}
		}

		public void endMessageUpdate()
		{
 			message_text_.text = message_;
			// Set one past the length so the counter stays at or above it while the text remains
			// full.
			message_counter_ = message_.Length + 1;
			if (!next_lock_)
			{
				next_icon_.SetActive(true);
				next_circle_.SetActive(true);
			}
		}

		public void clearMessage()
		{
			name_text_.text = string.Empty;
			message_ = string.Empty;
			message_text_.text = string.Empty;
			message_counter_ = 0;
		}

        private void Update()
        {
			// After clearMessage the message is empty, so the window stops updating.
			if (message_.Length <= 0) {
				return;
			}

            if (message_counter_ < message_.Length)
            {
                // With 10 characters at speed 3, the counter goes 3, 6, 9, 10, and the next frame
                // calls endMessageUpdate.
                message_counter_ = Mathf.Clamp(message_counter_ + message_speed_, 0,message_.Length);
                message_text_.text = message_.Substring(0, message_counter_);
                next_icon_.SetActive(false);
                next_circle_.SetActive(false);
            }
            else
            {
                endMessageUpdate();
            }
        }

		public bool isAnimation
		{
			// True once the translation animation reports it has ended.
			get { return animation_.isEnd(); }
		}

		public void inAnimation()
		{
			animation_.play();
		}

		public void outAnimation()
		{
			animation_.reverse();
		}

		public void resetAnimation()
		{
			// Moves the window straight to the animation's base position.
			transform.localPosition = animation_.base_position;
		}
    }
} // ellania.Adventure
