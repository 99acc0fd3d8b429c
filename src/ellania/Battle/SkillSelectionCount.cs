/*
 * Shows a count by forwarding the value given to Set to a SpriteNumberLite.
 */
using UnityEngine;

namespace ellania.Battle
{
public class SkillSelectionCount : MonoBehaviour
{
  [SerializeField] private SpriteNumberLite number_;

  public SkillSelectionCount()
  { }

  public void Set(int number)
  {
    this.number_.number = number;
  }
}
}
