/*
 * A launcher-style button that stores a target scene name and an optional follow-up scene. On push
 * it disables the launcher panel, registers the follow-up with the scene manager if one is set,
 * and sends the target name to BranchMain's _pushLauncherButton through SendMessage.
 */
using UnityEngine;

namespace ellania.Branch
{
	public class BranchButton : Portal.EnableButton
	{
		[SerializeField]
		private string scene_name_;
		[SerializeField]
		private string next_scene_name_;
			
		public string scene_name
		{
			set{ scene_name_ = value; }
		}

		private void push()
		{
			// A missing scene name logs an error and changes nothing, and the launcher panel stays
			// enabled.
			if( string.IsNullOrEmpty( scene_name_ ) )
			{
				Debug.LogError( "Scene Nothing" );
				return;
			}

			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );

			// When next_scene_name_ is empty, the scene manager's next scene is left as it is.
			if( next_scene_name_.Length > 0 )
			{
				GameSystem.scene_manager.setNextScene( next_scene_name_, null );
			}

			Singleton<BranchMain>.instance.gameObject.SendMessage( "_pushLauncherButton", scene_name_ );
		}
	}

}  // namespace ellania.Branch
