/*
 * On entering, it instantiates the Iap prefab from Resources and starts a purchase flow of type
 * PACKAGE_TO_SHOP. The result callback stores the returned cp count in the user data, releases the
 * facade's delegate, destroys the prefab instance and finishes the state.
 */
using UnityEngine;
using System;
using HutongGames.PlayMaker;

namespace ellania.State
{
/*! 課金 class
 * .
 */
[ActionCategory("ellania")]
public class IapState : FsmStateAction
{
	private GameObject iap_object_;
	
	/*! 開始
	 * @note	StateAction override.
	 */
	public override void OnEnter()
	{
		iap_object_ = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Iap"));
		iap_object_.GetComponent<ellania.Iap.IapFacade>().startIap(_result, ellania.Iap.IapType.PACKAGE_TO_SHOP);
	}

	private void _result(int in_cp)
	{
		Debug.Log("IapState::_result(" + in_cp + ").");
		GameSystem.instance.game_data.user_data.cp_num = in_cp;
		iap_object_.GetComponent<ellania.Iap.IapFacade>().releaseDelegate();
		UnityEngine.Object.Destroy(iap_object_);
		Finish();
	}
}
}
