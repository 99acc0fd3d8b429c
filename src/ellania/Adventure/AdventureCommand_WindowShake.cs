/*
 * Shows a name and message in the message window while shaking the window, then waits for player
 * input. Until the shake is over, next_lock keeps the next icon hidden and the message unfinished.
 * After that, the first advance input completes any text still typing, and a later one ends the
 * command.
 */
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureCommand_WindowShake : IAdventureCommand
	{
		private AdventureController adventure_ctrl_ = null;
		private AdventureSystemMain owner_ = null;
		private AdventureMessageWindow message_window_ = null;

		private bool is_end_ = false;

		private Transform window_transform_ = null;

		private int frame_ = 0;

		private Vector3 base_position_ = Vector3.zero;

		/// <summary>
		/// Shake strength passed to AdventureUtility.getShake; the script table creates one
		/// instance with 10 and one with 30.
		/// </summary>
		private int size_ = 0;

		public AdventureCommand_WindowShake(int in_size)
		{
			size_ = in_size;
		}

		public void init(AdventureSystemMain in_owner,string in_param1,string in_param2)
		{
			owner_ = in_owner;
			message_window_ = in_owner.message_window;

			// Locking first hides the next icon and keeps is_end false during the shake.
			message_window_.next_lock = true;

			// The name goes in before the message because setMessage records the current name in
			// the backlog.
			message_window_.setName (in_param1);
			message_window_.setMessage (in_param2);
			
			is_end_ = false;

			window_transform_ = owner_.message_window.gameObject.transform;

			// Saved so each frame's offset is applied to the resting position and does not build
			// up.
			base_position_ = window_transform_.localPosition;

			frame_ = 0;

			adventure_ctrl_ = in_owner.adventure_ctrl;
		}

		public void update()
		{
			frame_++;

			window_transform_.localPosition =  base_position_ + AdventureUtility.getShake(frame_, size_);
	
			// Once the frame count passes the shared maximum, the window is unlocked and input is
			// read each frame.
			if (AdventureUtility.adventure_shake_frame_max_ < frame_) {
				message_window_.next_lock = false;

				// 入力で再開.
				if (adventure_ctrl_.getMessageAdvance ()) {
					// The first advance while the text is still typing only reveals the rest of
					// it.
					if (!message_window_.is_end) {
						message_window_.endMessageUpdate ();
					} else {
						is_end_ = true;
						message_window_.clearMessage ();
                        GameSystem.instance.audio_system.PlaySe("page_turn");
                    }
				}

			}
		}

		public bool trigger()
		{
			return is_end_;
		}
		
		public void final()
		{
			adventure_ctrl_ = null;

			owner_ = null;
			message_window_ =  null;
		}
	
	} // AdventureCommand_WindowShake

} // ellania.Adventure
