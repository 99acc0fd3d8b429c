/*
 * Fires Next as soon as the state is entered, so the FSM passes straight through it.
 */
using HutongGames.PlayMaker;
using ellania;

namespace ellania.InheritingData
{
	/// <summary>
	/// パスワードの有効期限が切れてたかどうかを確認するステート
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory( "Menu/Inheriting" )]
	public class InheritingOutOfDateState : FsmStateAction
	{

		public override void OnEnter()
		{
			Fsm.Event( "Next" );
		}
	}
}
