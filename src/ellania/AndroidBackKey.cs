/*
 * Passes the Escape key (the Android back button) to whatever handlers are attached to back. With
 * none attached, it sends event_message_ to event_object_ instead.
 */
namespace ellania
{
	public class AndroidBackKey : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField]
		private UnityEngine.GameObject			event_object_	= null;
		[UnityEngine.SerializeField]
		private string							event_message_	= "_back";

		/// <summary>
		/// While any handler is attached, a key press reaches only the handlers. Popup states
		/// attach in OnEnter and detach in OnExit.
		/// </summary>
		public event System.Action back;

		/// <summary>
		/// Raises back without a key press, and does nothing when no handler is attached.
		/// </summary>
		public void					manualEventStart()
		{
			if(back != null)
			{
				back();
			}
		}

		private void				Update()
		{
			if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
			{
				if(back != null)
				{
					back();
				}
				else if(event_object_ != null)
				{
					event_object_.SendMessage(event_message_);
				}
			}
		}
	}
}
