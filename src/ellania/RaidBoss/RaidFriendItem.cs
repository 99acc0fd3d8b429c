/*
 * Shows one friend row in the raid friend list. setItem copies the friend's name, rank and
 * last-login text into the labels, shows or hides a follower mark, and shows the support-coin
 * reward. A click only plays the select sound through RaidBossMain.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.RaidBoss
{
  public class RaidFriendItem : BaseItem<FriendData>
  {
    [SerializeField]
    private TextMesh name_ = null;
    [SerializeField]
    private TextMesh time_ = null;
    [SerializeField]
    private TextMesh rank_ = null;
    [SerializeField]
    private tk2dSprite follower_ = null;
    [SerializeField]
    private int height_ = 300;

    [SerializeField]
    private GameObject get_coin_ = null;
    [SerializeField]
    private TextMesh coin_ = null;

    /// <summary>
    /// Returns the serialized row height, which is 300 unless it is changed in the inspector.
    /// </summary>
    public override int getHeight()
    {
      return height_;
    }

    public override void setItem(FriendData in_item)
    {
      friend_data_ = in_item;
      name_.text = friend_data_.name;
      time_.text = _getLoginTime(friend_data_.last_time);
      rank_.text = "" + friend_data_.rank;
      // A friend counts as followed only when is_follow equals 1; any other value hides the mark.
      bool is_follow = (friend_data_.is_follow == 1)?true:false;
      follower_.gameObject.SetActive(is_follow);

      // 応援ポイントがもらえる
      get_coin_.SetActive(true);
      coin_.text = "+";
      // A followed friend gives +25 and any other friend gives +10.
      coin_.text += (friend_data_.is_follow == 1)?"25":"10";
    }

    protected override void onClick()
    {
      _push();
    }

    public string _getLoginTime(long in_time)
    {
      TimeLimitCalculation time_limit_culculation = new TimeLimitCalculation();
      // A new calculator is created on each call.
      return time_limit_culculation.getLastLoginText(in_time);
    }

    private void _push()
    {
      RaidBossMain main = Singleton<RaidBossMain>.instance;
      main.playSe("select");
    }

    private void _adoidanceAOTCompileError()
    {
      List<KeyValuePair<FriendData, Transform>> dummy = new List<KeyValuePair<FriendData, Transform>>();
    }

    private FriendData friend_data_ = null;
  }
}
