/*
 * Fades the shared fade quad to zero alpha on entry, and finishes the state only when that fade
 * reports it is no longer fading.
 */
using HutongGames.PlayMaker;
using ellania;

namespace ellania.InheritingData
{
	/// <summary>
	/// 通信終了 ポップアップ表示前に終えたい処理
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory( "Menu/Inheriting" )]
	public class InheritingDataConnectionEndState : FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<InheritingDataMain>.instance.fade.FadeAlphaTo( 0 );
		}

		public override void OnUpdate()
		{
			if( Singleton<InheritingDataMain>.instance.fade.is_fadeing == false )
			{
				Finish();
			}
		}
	}
}
