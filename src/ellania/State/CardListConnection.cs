/*
 * When its PlayMaker state is entered, it requests the card list through the inherited connection
 * flow, which disables the portal launcher panel while the call runs. On success it stores the
 * returned card list and party list in the shared game data and finishes the state.
 */
using UnityEngine;
using System.IO;
using HutongGames.PlayMaker;

namespace ellania.State
{
/*! Connection class */
[ActionCategory("ellania")]
public class CardListConnection : ConnectionLauncherDesableState
{

	/// <summary>
	/// 開始時のイベント
	/// </summary>
	public override void OnEnter()
	{
		_request( CardListRequest.Create( 1 ) );
	}

	/// <summary>
	/// 通信成功時の処理
	/// </summary>
	protected override void _requestSuccess( ServerWebResponse in_response )
	{
		CardListResponse	response = in_response as CardListResponse;
		GameSystem.instance.game_data.card_list_ = response.card_list;
		GameSystem.instance.game_data.party_ = response.party_list;
		Finish();
	}
}

}
