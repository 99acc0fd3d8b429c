/*
 * Exposes the pursuit button's move animation and lets callers turn its 2D collider on or off.
 */
using UnityEngine;

namespace ellania.RaidBoss
{
  public class RaidPursuitButtonContrller : MonoBehaviour
  {
    [SerializeField]
    PointMoveAnimation pursuit_button_move_ = null;
    public PointMoveAnimation pursuit_button_move { get { return pursuit_button_move_; } }

    [SerializeField]
    BoxCollider2D pursuit_collider_ = null;

    public void setPrsuitColliderEnable(bool in_enabled)
    {
      pursuit_collider_.enabled = in_enabled;
    }
  }
}
