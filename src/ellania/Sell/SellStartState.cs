/*
 * Starts the sell screen on the character tab, copies battlepiece_open from user data and sets the
 * tabs. battlepiece_open is set first because changeSellType reads it to gray out the battle piece
 * tab.
 */
namespace ellania.Sell
{

/// <summary>
/// 開始時のState
/// </summary>
[HutongGames.PlayMaker.ActionCategory("Party/Sell")]
public class SellStartState : HutongGames.PlayMaker.FsmStateAction
{
	#region FsmStateActionの実装
	public override void OnEnter() {
		
		// デフォルトはキャラクター一覧から始まる。
		Singleton<SellMain>.instance.sell_type = sellType.Character;

		UserData user_data = GameSystem.instance.game_data.user_data;
		Singleton<SellMain>.instance.battlepiece_open = user_data.battlepiece_open;
		
		Singleton<SellMain>.instance.sell_tab_collisiton.changeSellType(Singleton<SellMain>.instance.sell_type);

		this.Finish();
	}

	#endregion
}

}
