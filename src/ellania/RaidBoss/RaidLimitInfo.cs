/*
 * Asset that stores a debug limit type, a selected limit and a limit list.
 */
using UnityEngine;

namespace ellania.RaidBoss
{
  public class RaidLimitInfo : ScriptableObject
  {
    public int debug_limit_type_ = 0;
    public int debug_select_limit_ = 0;

    public int[] debug_limit_list_ = new int[0];
  }
}
