/*
 * Inspector-wired lookup for the title scene's popup layouts. Read-only getters expose the four
 * PopupWindowParameter subclasses, which the agreement state and the handover connection reach
 * through here, and event_name is a settable string that starts empty.
 */
using UnityEngine;
namespace ellania.Title
{
	public class TitlePopupWindowParameterSettingConnecter : MonoBehaviour
	{
		[SerializeField]
		private AcceptableUsePolicyCheck acceptable_use_policy_check_;
		[SerializeField]
		private AcceptableUsePolicyReject acceptable_use_policy_reject_;
		[SerializeField]
		private HandoverCheck handover_check_;
		[SerializeField]
		private HandoverAnnounce handover_announce_;

		private string event_name_ = string.Empty;

		/// <summary>
		/// Getters only; the references themselves are assigned in the inspector.
		/// </summary>
		public AcceptableUsePolicyCheck acceptable_use_policy_check {
			get {
				return acceptable_use_policy_check_;
			}
		}
		
		public AcceptableUsePolicyReject acceptable_use_policy_reject {
			get {
				return acceptable_use_policy_reject_;
			}
		}
		
		public HandoverCheck handover_check {
			get {
				return handover_check_;
			}
		}

		public HandoverAnnounce handover_announce {
			get {
				return handover_announce_;
			}
		}

		public string event_name {
			get {
				return event_name_;
			}
			set {
				event_name_ = value;
			}
		}
}
}
