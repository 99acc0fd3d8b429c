/*
 * Launcher button whose press hands its inspector-set type to its owner; SetOwner must have been
 * called first, which LauncherController does in Start.
 */
using UnityEngine;

namespace ellania.Portal {
	public class LauncherPanel : EnableButton {
		public LauncherController _owner {
			get;
			private set;
		}
		
		public LauncherController.LauncherType _launcher_type {
			get { return _panel_type;}
		}
		
		[SerializeField]
		private LauncherController.LauncherType _panel_type = LauncherController.LauncherType.None;
			
		public void SetOwner (LauncherController in_owner) {
			_owner = in_owner;
		}
		
		private void _push() {
			_owner.PushLauncherButton(_panel_type);
		}
	}
}
