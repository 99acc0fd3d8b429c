/*
 * Passes the controller's selected helper data to selectHelperFriendItem, which raises the
 * selectHelperFriend event, and then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.HelperFriend
{
    [HutongGames.PlayMaker.ActionCategory("HelperFriend")]
    public class HelperFriendEnd : HutongGames.PlayMaker.FsmStateAction
    {
        public override void OnEnter()
        {
            HelperFriendListController helper_ctl = Singleton<HelperFriendListController>.instance;
            helper_ctl.selectHelperFriendItem(helper_ctl.select_helper_friend_data);
            Finish();
        }
    }
}
