/*
 * Scene controller for the introduction. It exposes the logo manager to the introduction state
 * actions. On Start it exits the portal manager and stops any background music that is playing.
 */
using UnityEngine;
using ellania.Tutorial;

namespace ellania.Introduction
{
	public class IntroductionMain : SceneMain<IntroductionMain>
	{
#region serialize_field
		//============================================================================
		public LogoManager logo_manager { get {return logo_manager_ ; } }
		/// <summary>
		/// Set in the inspector; IntroductionState actions reach it through the logo_manager
		/// property.
		/// </summary>
		[SerializeField] private LogoManager logo_manager_;
#endregion
		//============================================================================

		void Start()
		{
			// ポータルの通信を限定的にして、ログイン成功に努める。
			GameSystem.portal_manager.Exit();

			// StopBgm is called only when music is actually playing.
			if (GameSystem.instance.audio_system.IsPlayingBgm())
				GameSystem.instance.audio_system.StopBgm();
		}

	}
}
