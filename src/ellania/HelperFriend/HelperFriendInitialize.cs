/*
 * Builds the friend list item views from the controller's helper_friend_data_list, then finishes
 * right away. The Connection action is what fills that list.
 */
using UnityEngine;

namespace ellania.HelperFriend
{
    [HutongGames.PlayMaker.ActionCategory("HelperFriend")]
    public class HelperFriendInitialize : HutongGames.PlayMaker.FsmStateAction
    {
        public override void OnEnter()
        {
            HelperFriendListController helper_friend_list_ctl = Singleton<HelperFriendListController>.instance;
            helper_friend_list_ctl.friend_list.createItemList(helper_friend_list_ctl.helper_friend_data_list);
            Finish();
        }
    }
}
