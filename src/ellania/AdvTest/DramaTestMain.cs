/*
 * A debug scene that starts an adventure from inspector data. DebugDramaData holds comma-separated
 * asset lists and a script asset. Start checks each list for line breaks, turns the lists into a
 * DramaData, passes it through the scene manager's parameter and then activates the adventure
 * controller.
 */
using UnityEngine;
using System;

namespace ellania.AdvTest
{

	[Serializable]
	public class DebugDramaData
	{
		public string characters = default;
		public string backgrounds = default;
		public string bgms = default;
		public string movies = default;
		public string effects = default;
		public string ses = default;
		public TextAsset script = default;
	}

	public class DramaTestMain: SceneMain<DramaTestMain>
	{
		[SerializeField] GameObject adventure_controller_ = default;
		[SerializeField] DebugDramaData debug_drama_data_ = default;

		void Start()
		{
			// Line breaks are only logged as errors; the data is still used afterwards.
			_checkLF(debug_drama_data_.characters);
			_checkLF(debug_drama_data_.backgrounds);
			_checkLF(debug_drama_data_.bgms);
			_checkLF(debug_drama_data_.movies);
			_checkLF(debug_drama_data_.effects);
			_checkLF(debug_drama_data_.ses);

			DramaData drama = new DramaData();
			drama = new DramaData();
			
			// Only characters is parsed to ints with empty entries dropped; the other lists keep
			// empty strings, e.g. "a,,b" yields three entries.
			drama.characters    = _getSplit(debug_drama_data_.characters);
			drama.backgrounds   = debug_drama_data_.backgrounds.Split(',');
			drama.bgms          = debug_drama_data_.bgms.Split(',');
			drama.movies        = debug_drama_data_.movies.Split(',');
			drama.effects       = debug_drama_data_.effects.Split(',');
			drama.ses           = debug_drama_data_.ses.Split(',');
			drama.script        = debug_drama_data_.script.text;

			// Set before activation, so the data is already in place when the controller object
			// becomes active.
			GameSystem.scene_manager.setParamater(drama);
			adventure_controller_.SetActive(true);
		}

		int[] _getSplit(string in_data)
		{
			string[] string_ids = in_data.Split(',');
			System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();
			foreach (string string_id in string_ids)
			{
				// Skipping empty entries makes "3,,5," yield {3, 5}.
				if(string_id != string.Empty)
				{
					ids.Add(int.Parse(string_id));
				}
			}

			return ids.ToArray();
		}

		void _checkLF(string in_data)
		{
			string[] raw_datas = in_data.Split('\n');

			// More than one piece after splitting on '\n' means the string holds at least one line
			// break.
			if(1 < raw_datas.Length)
			{
				Debug.LogError("改行コード入ってるぞ、これ。" + ":" + in_data);
			}
		}

	}
}
