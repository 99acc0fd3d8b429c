/*
 * Fetches the battle piece list and the equipped ids from the server and stores both on SellMain.
 * It then builds the list, sets the counter against battlepiece_max and plays the list's animation
 * before the base success handling.
 */
using UnityEngine;

namespace ellania.Sell
{

/// <summary>
/// 売却画面で、バトルピース一覧を取得するときに遷移するState
/// </summary>
[HutongGames.PlayMaker.ActionCategory("Party/Sell")]
public class SellPieceConnectState : ellania.State.ConnectionLauncherDesableState
{

	#region FsmStateActionの実装
	public override void OnEnter() {
		this.sell_main_ = Singleton<SellMain>.instance;
		this._request(BattlepieceListRequest.Create());
	}
	#endregion

	protected override void _requestSuccess(ServerWebResponse in_response) {
		// A null response is logged, and the code below still runs.
		if (in_response == null) {
			Debug.LogError("***** ServerWebResponse is null *****");
		}
		
		BattlepieceListResponse response = in_response as BattlepieceListResponse;
		
		// Once stored, this array is non-null, so later tab changes to battle pieces rebuild from
		// it without fetching again.
		Singleton<SellMain>.instance.battlepiece_data_list = response.battlepiece_list;
		this.sell_main_.battlepiece_equip_list = response.equip_list;

		this.sell_main_.createBattlePieceList();
		this.sell_main_.card_list_counter.setCardListCounter(this.sell_main_.battle_piece_list.item_list.Count, GameSystem.instance.game_data.user_data.battlepiece_max);
		this.sell_main_.battle_piece_list.anim.play();
		
		base._requestSuccess(in_response);
	}
	
	protected override void _requestFailure(ServerWebResponse in_response) {
		
		base._requestFailure(in_response);
	}
	
	#region プライベート
	
	SellMain sell_main_;

	#endregion
}

}
