/*
 * Forwards setData to the title component it wraps.
 */
using UnityEngine;
using MiniJSON;

namespace ellania.Boss {
public class BossInfoPartyTitle : MonoBehaviour {

	[SerializeField]
	private BossInfoTitleBase title_;


	public	void	setData()
	{
		title_.setData();
	}

}

}
