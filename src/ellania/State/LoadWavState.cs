/*
 * On entering, it loads the listed SE and voice names through their asset bundle objects, but only
 * when the object is assigned and its list is non-empty. Each update finishes the state once
 * AssetBundleManager reports IsDone. A load error fires the FSM's "Error" event instead.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.State
{
/*! SEを読むためのactionState class
 * .
 */
[ActionCategory("ellania")]
public class LoadWavState : FsmStateAction
{
	public AssetbundleSeObject	assetbundle_se_object_;			// assetbundleSeObject
	public AssetbundleVoiceObject	assetbundle_voice_object_;			// assetbundleVoiceObject

	public string[]	se_tbl_ = new string[]{};	// SE一覧
	public string[]	voice_tbl_ = new string[]{};	// Voice一覧
	
	/*! 開始
	 * @note	StateAction override.
	 */
	public override void OnEnter()
	{
		if(assetbundle_se_object_ != null && se_tbl_.Length > 0){
			assetbundle_se_object_.load(se_tbl_, null, loadError);
		}
		if(assetbundle_voice_object_ != null && voice_tbl_.Length > 0){
			assetbundle_voice_object_.load(voice_tbl_, null, loadError);
		}
	}

	/*! 更新
	 * @note	StateAction override.
	 */
	public override void OnUpdate()
	{
		// Finishing depends only on this global flag, not on which loads this state started.
		if(AssetBundleManager.IsDone){
			Finish();
		}
	}
	
	private void loadError()
	{
		Fsm.Event("Error");
	}
}
}
