/*
 * Puts the scene into a locked starting state and finishes at once. The fade quad goes to full
 * alpha with zero time, and both password areas, the decision button and the copy button's
 * collider are disabled.
 */
using HutongGames.PlayMaker;
using ellania;

namespace ellania.InheritingData
{
	/// <summary>
	/// 引き継ぎデータ登録・更新処理開始時のステート
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory( "Menu" )]
	public class InheritingDataStartState : FsmStateAction
	{

		public override void OnEnter()
		{
			Singleton<InheritingDataMain>.instance.fade.FadeAlphaTo( 1, 0 );
			InheritingDataTop top = Singleton<InheritingDataMain>.instance.inheriting_top;
			top.first_password_area.setPasswordAreaEnable( false );
			top.second_password_area.setPasswordAreaEnable( false );
            top.setDecisionButtonEnable(false);
			Singleton<InheritingDataMain>.instance.copy_button_collider.enabled = false;
			Finish();
		}

	}
}
