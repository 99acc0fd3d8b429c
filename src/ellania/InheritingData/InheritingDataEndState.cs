/*
 * Ends the inheriting scene by disabling the Android back key and calling
 * InheritingDataMain.setScene, which closes an open popup and loads the next scene.
 */
using HutongGames.PlayMaker;
using ellania;

namespace ellania.InheritingData
{
	/// <summary>
	/// 引き継ぎデータ シーン終了ステート
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory( "Menu" )]
	public class InheritingDataEndState : FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<InheritingDataMain>.instance.android_back_key.enabled = false;
			Singleton<InheritingDataMain>.instance.setScene();
		}
	}
}
