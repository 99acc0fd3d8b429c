/*
 * Base for Menu pages: Menu sets menu before activating, and both hooks default to doing nothing.
 */
using UnityEngine;

namespace ellania.Battle
{
	public class MenuPage : MonoBehaviour
	{
		public Menu menu {
			get { return this.menu_; }
			set { this.menu_ = value; }
		}

		public virtual void SetPageActive(bool active)
		{
		}

		public virtual void OnAndroidBackKey()
		{
		}
		
		private Menu menu_;
	}
}
