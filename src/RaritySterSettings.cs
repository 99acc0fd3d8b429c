using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Rarityの星調整
/// </summary>
public class RaritySterSettings : MonoBehaviour {

	/// <summary>
	/// The parent_object_.
	/// </summary>
	[SerializeField]
	private Transform parent_object_;

	/// <summary>
	/// The offset_value_.
	/// </summary>
	[SerializeField]
	private float offset_value_;

	/// <summary>
	/// The rarity star list.
	/// </summary>
	[SerializeField]
	private List<Transform> rarity_ster_list_ = new List<Transform> ();

	/// <summary>
	/// Hides every star, then shows and centres the first `rarity` stars. rarity must not exceed
	/// the list count.
	/// </summary>
	public void setRaritySter(int rarity){
		_setDisableRaritySter ();
		_setRaritySter (rarity);
	}

	/// <summary>
	/// Raritys the sters set None.
	/// </summary>
	private void _setDisableRaritySter(){
		foreach (Transform l_rarity_ster in rarity_ster_list_) {
			l_rarity_ster.renderer.enabled = false;
		}
	}

	/// <summary>
	/// Raritys the Setting.
	/// </summary>
	/// <param name="in_rarity">In rarity.</param>
	private void _setRaritySter(int rarity){
		// 親の位置を調整
		Vector3 l_parent_pos;
		l_parent_pos = parent_object_.localPosition;
		// Centres the row. With offset 40: rarity 3 gives parent x = -40 and stars at 0, 40, 80;
		// rarity 4 gives -80 + 20 = -60.
		if (rarity % 2 == 0) {
			l_parent_pos.x = -offset_value_ * (rarity / 2) - -offset_value_/2f;
		} else {
			l_parent_pos.x = -offset_value_ * (rarity / 2);
		}

		parent_object_.localPosition = l_parent_pos;

		// 個々の位置を調整
		for (int i = 0; i < rarity; i++) {
			Vector3 l_pos;
			l_pos = rarity_ster_list_ [i].localPosition;
			l_pos.x = offset_value_ * i;
			rarity_ster_list_ [i].localPosition = l_pos;

			rarity_ster_list_ [i].renderer.enabled = true;
		}
	}
}
