/*
 * Shows the helper friend from the battle result and records whether the player chose to follow
 * them. Init instantiates the friend item under body_ and puts it and all its children on the UI
 * layer. It then fills the item from the raid or quest response, depending on the battle rule, and
 * finally runs the base Init. OnClickYes and OnClickNo set the base class is_touch and store the
 * choice in is_follow.
 */
using UnityEngine;
using ellania.Friend;

namespace ellania.Battle
{
	public class BattleFollowResult : BattleResultBase
	{
		private bool is_follow_ = false;

		public bool is_follow { get { return is_follow_; } }

		[SerializeField]
		private GameObject body_ = null;
		[SerializeField]
		private GameObject friend_item_prefab_ = null;
		private GameObject friend_item_ = null;

		public override void Init()
		{
			friend_item_ = Instantiate(friend_item_prefab_) as GameObject;
			// The item is parented first, so the position below is local to body_.
			friend_item_.transform.parent = body_.transform;
			friend_item_.transform.localPosition = new Vector3(0, 80, -10);
			friend_item_.layer = LayerMask.NameToLayer("UI");
			SetLayerAllChildren(friend_item_.transform, friend_item_.layer);

			// Both branches fill the item in the same way and differ only in which response
			// supplies the friend.
			if (BattleScene.instance.rule_data.raid_)
			{
				RaidResultResponse response_data = BattleScene.instance.battle_result.raid_response_data;
				FriendItem friend_item = friend_item_.GetComponent<FriendItem>();
				friend_item.not_friend_main = true;
				friend_item.buttonOn(false);
				friend_item.selectUser(response_data.friend);
			}
			else
			{
				QuestResultResponse response_data = BattleScene.instance.battle_result.response_data;
				FriendItem friend_item = friend_item_.GetComponent<FriendItem>();
				friend_item.not_friend_main = true;
				friend_item.buttonOn(false);
				friend_item.selectUser(response_data.friend);
			}

			base.Init();
		}

		public void OnClickYes()
		{
			BattleScene.instance.PlaySe("select");
			is_touch = true;
			is_follow_ = true;
		}

		public void OnClickNo()
		{
			BattleScene.instance.PlaySe("cancel");
			is_touch = true;
			is_follow_ = false;
		}
	}
}
