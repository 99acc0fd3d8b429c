/*
 * Sample scene entry that initializes the portal manager on Awake. For each launcher button press
 * it plays the select sound and switches to the named scene; OnDestroy removes the handler.
 */
using ellania.Portal;
using UnityEngine;

namespace ellania.Sample
{
	public class SampleMain : SceneMain<SampleMain>
	{
		void Awake ()
		{
			GameSystem.portal_manager.Init ();
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
		}

		void _pushLauncherButton (string in_scene_name)
		{
			playSe ("select");
			GameSystem.scene_manager.setScene (in_scene_name, null);
		}

		void OnDestroy ()
		{
			GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
		}

		void _back ()
		{
			GameSystem.scene_manager.setPreviousScene ();
		}
	}
}
