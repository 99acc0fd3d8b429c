using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.State
{
/*! Connection class */
[ActionCategory("ellania")]
public class ConnectionState : ConnectionBaseState
{
	/*! タイプ.
	 * .
	 */
	[SerializeField] public string class_type_ = string.Empty;

	/// <summary>
	/// 開始時のイベント
	/// </summary>
	public override void OnEnter(){}
	
	/*! 遷移チェック. */
	protected virtual void previousEvent()
	{
	}
}

}
