/*
 * A menu button that plays the select sound and requests a change to its configured scene, passing
 * no data.
 */
using UnityEngine;

namespace ellania.Tournament {
	public class SceneMenuButton : MenuButtonBase {

		[SerializeField]
		private string scene_name_;

		protected override void push() {
			Singleton<TournamentMain>.instance.playSe("select");
			Singleton<TournamentMain>.instance.setNextScene(scene_name_, null);
		}
	}
}
