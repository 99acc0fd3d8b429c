/*
 * Holds the result screen's boss display and result popup, exposing both read-only to other boss
 * scene code.
 */
using UnityEngine;
using MiniJSON;

namespace ellania.Boss {
public class BossInfoResultMenu : MonoBehaviour {

	[SerializeField]
	private BossInfoBoss		boss_;

	[SerializeField]
	private	BossInfoResultPopup	result_popup_;

	public	BossInfoResultPopup	result_popup{ get { return result_popup_;} }
	public	BossInfoBoss		boss{ get { return boss_;} }

}

}
