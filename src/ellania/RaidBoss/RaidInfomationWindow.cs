/*
 * Holds the raid information window's discovery counter, destroy counter and move animation, and
 * exposes each one through a read-only property.
 */
using UnityEngine;

namespace ellania.RaidBoss
{
  public class RaidInfomationWindow : MonoBehaviour
  {
    [SerializeField]
    TextMesh discovery_counter_ = null;
    public TextMesh discovery_counter { get { return discovery_counter_; } }

    [SerializeField]
    TextMesh destroy_counter_ = null;
    public TextMesh destroy_counter { get { return destroy_counter_; } }

    [SerializeField]
    PointMoveAnimation info_move_ = null;
    public PointMoveAnimation info_move { get { return info_move_; } }
  }
}
