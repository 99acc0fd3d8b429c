/*
 * PlayMaker state action that finishes immediately on entry, doing nothing else.
 */
using HutongGames.PlayMaker;

namespace ellania.ChangeName {
[ActionCategory("Menu")]
public class ChangeNameErrorState : FsmStateAction
{
	public override void OnEnter()
	{
		Finish();
	}
}
}
