/*
 * Plain holder for support-attack friend names, counts and reward item totals.
 */
namespace ellania.RaidBoss
{
  public class SupportAttackData
  {
    public string[] friend_name_list = null;
    public int support_attack_count = 0;
    public int reward_item_unit = 0;
    public int total_item_count = 0;
  }
}
