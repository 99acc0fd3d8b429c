/*
 * Requests the present list from the server with PresentMain's colliders disabled. On success it
 * stores the returned presents in PresentMain.present_data_list, and failure is left entirely to
 * the base state.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace ellania.Present
{
[ActionCategory ("Present")]
public class PresentListConnictionState : State.ConnectionLauncherDesableState {
	public override void OnEnter ()
	{
		Singleton<PresentMain>.instance.setColliderEnabled (false);
		_request (PresentListRequest.Create ());
	}

	protected override void _requestSuccess (ServerWebResponse in_response)
	{
		var l_present_response = in_response as PresentListResponse;
		// This is stored before base._requestSuccess, so the list is already in place when the
		// base success handling continues.
		Singleton<PresentMain>.instance.present_data_list = _createPresentList (l_present_response);

		base._requestSuccess (in_response);
	}

	protected override void _requestFailure (ServerWebResponse in_response)
	{
		base._requestFailure (in_response);
	}

	private List<PresentData> _createPresentList(PresentListResponse in_present_list_response){
		List<PresentData> l_present_data_list = new List<PresentData> ();
		// A zero-length array gives an empty list, not null.
		if (in_present_list_response.present_list.Length != 0) {
			foreach (PresentData data in in_present_list_response.present_list) {
				l_present_data_list.Add (data);
			}
		}
		return l_present_data_list;
	}
}
}
