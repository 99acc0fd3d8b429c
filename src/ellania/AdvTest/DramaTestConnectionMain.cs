/*
 * A debug scene that plays one drama per call. gotoAdventure splits the multiline id list into
 * lines, parses each as a long and picks the entry at a static counter. It then sets
 * DramaTestConnection as the next scene, switches to Adventure with that id, and advances the
 * counter.
 */
using UnityEngine;

namespace ellania.AdvTest
{
	public class DramaTestConnectionMain : SceneMain<DramaTestConnectionMain>
	{
		[Multiline(50)]
		[SerializeField]
		private string drama_id_list_ = default;

		[SerializeField]
		private bool speed_up_ = false;


		[SerializeField]
		private string server_path_ = string.Empty;
		public string server_path
		{
			get { return server_path_; }
		}

		/// <summary>
		/// Static, so it keeps counting across scene loads; it must stay below the number of ids,
		/// e.g. three ids allow three calls.
		/// </summary>
		static int counter_ = 0;

		public void gotoAdventure()
		{
			if(speed_up_)
			{
				Application.targetFrameRate = 60;
				Time.timeScale = 3.0f;
			}
			string[] drama_id_array = drama_id_list_.Split('\n');

			System.Collections.Generic.List<long> drama_id_list = new System.Collections.Generic.List<long>();
			foreach (string id in drama_id_array)
			{
				// Every line must parse as a long; an empty line, such as one after a trailing
				// newline, throws FormatException.
				drama_id_list.Add(long.Parse(id));
			}

			Debug.Log("<color=yellow>-------------------- Play[" + counter_ + "] : id[" + drama_id_list[counter_] + "] --------------------</color>");
			GameSystem.scene_manager.setNextScene("DramaTestConnection", null);
			GameSystem.scene_manager.setScene("Adventure", drama_id_list[counter_]);

			counter_++;

			
		}

	}
}
