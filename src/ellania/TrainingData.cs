/*
 * Holds the current training selection: base card instance id, a money value and the material
 * instance ids sent in the compose requests.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania {
namespace Training {
public class TrainingData
{
    // 訓練ベースキャラ
    public long base_instance_id;
	public int money;
    // 訓練素材キャラ
    public List<long> material_instance_id_list = new List<long>();
}

}
}
