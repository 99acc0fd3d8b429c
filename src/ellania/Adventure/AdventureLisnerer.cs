/*
 * Holds the start and end callbacks of an adventure and invokes them on request.
 */
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureLisnerer : MonoBehaviour
	{
		private event adventureEndHandler adv_start_ = null;

		private event adventureEndHandler adv_end_ = null;
		
		/// <summary>
		/// Because the property has a setter, other classes can use += and -= on it.
		/// </summary>
		public adventureEndHandler adv_start
		{
			get { return adv_start_; }
			set { adv_start_ = value; }
		}
		
		public adventureEndHandler adv_end
		{
			get { return adv_end_; }
			set { adv_end_ = value; }
		}

		public void adventureStart()
		{
			// Does nothing when no handler is attached.
			if (adv_start_ != null) {
				adv_start_();
			}
		}

		public void adventureEnd()
		{
			if (adv_end_ != null) {
				adv_end_();
			}
		}
	} // AdventureLisnerer

} // ellania.Adventure
