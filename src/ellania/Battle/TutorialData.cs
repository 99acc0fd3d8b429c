/*
 * Carries a single tutorial flag, false by default.
 */
namespace ellania.Battle {
public class TutorialData {
  public bool stop_skill_selection_timer_;

}

}
// namespace ellania.Battle
