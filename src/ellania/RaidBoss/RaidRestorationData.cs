/*
 * Plain data carried into the next scene by RaidEndState: the party type used for the raid, the
 * chosen boss, the helper and relief friends, and the selected spirit count.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.RaidBoss
{
  public class RaidRestorationData
  {
    public enum RestorationType
    {
      /// <summary>フレンドパーティレイドボス.</summary>
      kFriend = 0,
      /// <summary>救援パーティレイドボス.</summary>
      kRelief,
      /// <summary>プレイパーティレイドボス.</summary>
      kParty,
    }

    public RestorationType type_;
    public RaidBossData select_raid_boss_data_;
    public FriendData helper_data_;
    public List<FriendData> helper_data_list_ = new List<FriendData>();
    public List<FriendData> relief_data_list_ = new List<FriendData>();
    public int select_spirit_num_;
  }
}
