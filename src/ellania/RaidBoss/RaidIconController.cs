/*
 * Drives one raid icon: it loads a banner, exposes the spirit list and the quest-count label, and
 * shows a recovery countdown. setRecoveryTime turns a number of seconds into an absolute end time
 * and sets a flag. From then on, Update redraws the countdown every frame. It stops once the
 * countdown reaches zero while the spirit count is at most one below the maximum.
 */
using System;
using UnityEngine;

namespace ellania.RaidBoss
{
  public class RaidIconController : MonoBehaviour
  {
    const int recovery_time_range_ = 30;

    public SpiritList spirit_list { get { return spirit_list_; } }
    public TextMesh quest_num_text { get { return quest_num_text_; } }

    [SerializeField]
    SpiritList spirit_list_ = null;
    [SerializeField]
    TextMesh quest_num_text_ = null;
    [SerializeField]
    TextMesh time_limit_text_ = null;
    [SerializeField]
    GameObject time_limit_frame_ = null;
    [SerializeField]
    BannerObject banner_object_ = null;

    [SerializeField]
    private int max_spirit_ = 3;

    TimeLimitCalculation time_limit_calc_ = null;
    int spirit_count_ = 0; // 精霊数.
    long end_time_ = 0;
    bool is_update_ = false;

    public void load(string in_banner_name)
    {
      banner_object_.load(in_banner_name);
    }

    public void setRecoveryTime(int in_recovery_time)
    {
      // No countdown starts when the spirit count is already at max_spirit_.
      if (spirit_count_ == max_spirit_)
      {
        return;
      }

      time_limit_frame_.SetActive(true);
      time_limit_calc_ = new TimeLimitCalculation();
      DateTime end_time = DateTime.Now.AddSeconds(in_recovery_time);
      // end_time_ holds the current time plus in_recovery_time, counted in seconds from the
      // calculator's utc_time_default.
      end_time_ = (long)end_time.Subtract(time_limit_calc_.utc_time_default).TotalSeconds;

      is_update_ = true;
    }

    void Awake()
    {
      time_limit_frame_.SetActive(false);
    }

    void Update()
    {
      if (is_update_)
      {
        _setTimeCount();
      }
    }

    void OnDestroy()
    {
      banner_object_.Dispose();
    }

    void _setLayer()
    {
      // Copies this icon's layer onto every spirit transform in the list's stack.
      foreach(System.Collections.Generic.KeyValuePair<int, Transform> spirit in spirit_list_.stack.ToArray())
      {
        spirit.Value.gameObject.layer = gameObject.layer;
      }
    }

    /// <summary>
    /// 時間更新.
    /// </summary>
    private void _setTimeCount()
    {
      int min = 0;
      int sec = 0;
      time_limit_calc_.getTimeCountDown(end_time_, recovery_time_range_, out min, out sec);
      // Seconds are padded with a zero, so 2 minutes 5 seconds shows as 2:05.
      time_limit_text_.text = min.ToString() + ":" + ((sec < 10)? "0" + sec.ToString(): sec.ToString());

      if (min <= 0 && sec <= 0 && spirit_count_ + 1 >= max_spirit_)
      {
        time_limit_frame_.SetActive(false);
        is_update_ = false;
      }
    }
  }
}
