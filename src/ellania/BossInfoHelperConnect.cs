/*
 * Shows the friend list. When BossInfoMain.is_helper is set, it fetches helpers for the cached
 * quest and rebuilds the list from the response; otherwise it finishes at once.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using ellania.State;

//---------------------------------
//! @breaf ボスシステムメインフロー
//---------------------------------

namespace ellania{
namespace Boss {
	[ActionCategory( "Boss" )]
	public class BossInfoHelperConnect : ConnectionBaseState {
		public override void OnEnter()
		{
            if (Singleton<BossInfoMain>.instance.is_helper)
            {
                Singleton<BossInfoMain>.instance.friend_list.gameObject.SetActive(true);

                Singleton<BossInfoMain>.instance.is_launcher = false;
                _request(UserHelpRequest.Create(
				Singleton<BossInfoMain>.instance.getCacheQuestID(),
			    0));
            }
            else
            {
                Singleton<BossInfoMain>.instance.is_helper = false;
                Singleton<BossInfoMain>.instance.friend_list.gameObject.SetActive(true);
                Finish();
            }
		}

		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			UserHelpResponse res = in_response as UserHelpResponse;

			// The helpers are copied into a new list, which is both rendered and stored as
			// current_friend_data_list, so the two share one list object.
			List<FriendData> helper_list = new List<FriendData>();
			foreach(FriendData data in res.helper_list){
				helper_list.Add(data);
			}
			Singleton<BossInfoMain>.instance.friend_list.deleteItemList();
			Singleton<BossInfoMain>.instance.friend_list.createItemList(helper_list);
			Singleton<BossInfoMain>.instance.friend_list.current_friend_data_list = helper_list;

			base._requestSuccess(in_response);

			// is_launcher stays false from the request until after base success handling has run.
			Singleton<BossInfoMain>.instance.is_launcher = true;

		}

	}
}
}
