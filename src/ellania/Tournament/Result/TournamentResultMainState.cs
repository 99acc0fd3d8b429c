/*
 * While this action is active, the cover collider is off so the result screen takes input. The
 * Android back key plays the select sound and finishes the action. OnExit restores the cover and
 * unsubscribes the handler.
 */
using HutongGames.PlayMaker;

namespace ellania.Tournament.Result
{
	[ActionCategory("Tournament.Result")]
	public class TournamentResultMainState : FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<ResultMain>.instance.cover_collider.SetActive( false );
			Singleton<ResultMain>.instance.android_back_key.back += _pushAndroidBack;
		}
		
		public override void OnExit()
		{
			Singleton<ResultMain>.instance.cover_collider.SetActive( true );
			Singleton<ResultMain>.instance.android_back_key.back -= _pushAndroidBack;
		}
		
		private void _pushAndroidBack()
		{
			Finish();
			Singleton<ResultMain>.instance.playSe( "select" );
		}
	}
}
