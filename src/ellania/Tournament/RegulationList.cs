/*
 * A list of regulation rows that uses BaseList unchanged for RegulationItemData.
 */
using UnityEngine;

namespace ellania.Tournament {
	public class RegulationList : BaseList<RegulationItemData> {

	}
}
