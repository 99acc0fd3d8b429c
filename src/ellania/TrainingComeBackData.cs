/*
 * Carries the training selection, list type and scroll position out to another scene and back.
 * This lets TrainingLoadIconState rebuild the screen on return.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania {
namespace Training {
// ==============================================================================
// 育成訓練への戻りパラメータ
// ==============================================================================
public class TrainingComeBackData {

	/// <summary>
	/// -1 means no base character. Readers treat only values above 0 as a real id.
	/// </summary>
	public long base_instance_id = -1;
	public List<long> material_instance_id_list = new List<long>();

	public bool holder_flag;
	public TrainingType training_type;
	public float scroll_value;

	public void setTrainingData(TrainingData in_data) {
		// A non-positive base id is skipped, so the -1 default survives.
		if (0 < in_data.base_instance_id) {
			base_instance_id = in_data.base_instance_id;
		}
		int count = in_data.material_instance_id_list.Count;
		for (int i = 0; i < count; ++i) {
			// Ids are appended to whatever the list already holds rather than replacing it.
			material_instance_id_list.Add(in_data.material_instance_id_list[i]);
		}
	}
}

}
}
