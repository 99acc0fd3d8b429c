/*
 * Sends the ids of the selected presents to the server and applies the reply. On success it
 * records any items that were not received, replaces PresentMain's present list with the returned
 * one, and stores newly obtained cards other than ability and battlepiece cards. It also copies
 * three currency counts into user data and the header before handing control to the base state.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace ellania.Present
{
[ActionCategory ("Present")]
public class PresentReceiptConnetionState : State.ConnectionLauncherDesableState {
	public override void OnEnter ()
	{
		List<PresentData> l_present_datas = Singleton<PresentMain>.instance.select_list;
		long[] l_present_ids = new long[10];
		// Resize sets the array to exactly the selection's length, so three selected presents send
		// three ids and an empty selection sends none.
		System.Array.Resize<long> (ref l_present_ids, l_present_datas.Count);
		for (int i = 0; i < l_present_datas.Count; i++) {
			l_present_ids [i] = l_present_datas [i].present_id;
		}

		_request (PresentRecvRequest.Create(l_present_ids));
	}

	protected override void _requestSuccess (ServerWebResponse in_response)
	{
		var l_receipt_response = in_response as PresentRecvResponse;
		// A nonzero flag means some presents were not received, and only then is the returned list
		// passed to checkNotReceiveItem.
		if (l_receipt_response.is_receive_faild != 0) {
			Singleton<PresentMain>.instance.checkNotReceiveItem (l_receipt_response.present_list);
		}
		Singleton<PresentMain>.instance.present_data_list = _createPresentList(l_receipt_response);
		_setCardData (l_receipt_response);
		_updateUserData (l_receipt_response);
		// Base is called last, so PresentMain and user data are updated before the base success
		// handling runs.
		base._requestSuccess (in_response);
	}

	protected override void _requestFailure (ServerWebResponse in_response)
	{
		base._requestFailure (in_response);
	}

	private List<PresentData> _createPresentList(PresentRecvResponse in_present_recv_response){
		List<PresentData> l_present_data_list = new List<PresentData> ();
		// A zero-length array yields an empty list, not null.
		if (in_present_recv_response.present_list.Length != 0) {
			foreach (PresentData data in in_present_recv_response.present_list) {
				l_present_data_list.Add (data);
			}
		}
		return l_present_data_list;
	}

	/// <summary>
	/// Updates the user data.
	/// </summary>
	/// <param name="in_present_recv_response">In present recv response.</param>
	private void _updateUserData(PresentRecvResponse in_present_recv_response){
		UserData l_user_data = GameSystem.instance.game_data.user_data;

		// The server's counts overwrite the local values outright rather than being added to them.
		l_user_data.cp_num = in_present_recv_response.user_data.cp_num;
		l_user_data.gold_num = in_present_recv_response.user_data.gold_num;
		l_user_data.ring_num = in_present_recv_response.user_data.ring_num;

		Portal.HeaderController headerController = GameSystem.portal_manager._header_ctrl;
		headerController.SetStone (l_user_data.cp_num);
		headerController.SetMoney (l_user_data.gold_num);
		headerController.SetRing (l_user_data.ring_num);
	}

	/// <summary>
	/// Sets the card data.
	/// </summary>
	/// <param name="in_present_recv_response">In present recv response.</param>
	private void _setCardData(PresentRecvResponse in_present_recv_response){
		// When the response has no card list, the previous card_data_list is left unchanged.
		if (in_present_recv_response.card_list == null) {
			return;
		}

		List<CardData> card_data_list = new List<CardData> ();
		foreach (CardData data in in_present_recv_response.card_list) {
			if (_checkCharacter (data)) {
				card_data_list.Add (data);
			}
		}

		Singleton<PresentMain>.instance.card_data_list = card_data_list;
	}

	/// <summary>
	/// Checks the character.
	/// </summary>
	/// <returns><c>true</c>, if character was checked, <c>false</c> otherwise.</returns>
	/// <param name="in_card_data">In card data.</param>
	private bool _checkCharacter(CardData in_card_data){
		// Ability cards and battle pieces are left out, so only other types are revealed.
		if (in_card_data.card_type == GameDef.CARD_TYPE_ABILITY) {
			return false;
		} else if (in_card_data.card_type == GameDef.CARD_TYPE_BATTLEPIECE) {
			return false;
		}

		return true;
	}
}
}
