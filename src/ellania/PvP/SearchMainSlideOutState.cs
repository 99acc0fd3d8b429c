/*
 * Reverses the slide-in animations inherited from SearchMainSlideInState and hides the versus
 * object at once. When the inherited end check passes, it sends the event name held in
 * PvPMain.next_state_name, and it deactivates the panel object on exit.
 */
using ellania.Portal;
using HutongGames.PlayMaker;

namespace ellania.PvP
{
    /// <summary>
    /// アクションのカテゴリ名 アクションのメニュー上の名前
    /// </summary>
    [ActionCategory("PvP")]
    public class SearchMainSlideOutState : SearchMainSlideInState
    {
        public override void OnEnter()
        {
            vs_object_.SetActive(false);
            player_.reverse();
            enemy_.reverse();
            button_.reverse();
        }

        public override void OnExit()
        {
            active_object_.SetActive(false);
        }

        public override void OnUpdate()
        {
            if (IsEnd())
            {
                Fsm.Event( Singleton<PvPMain>.instance.next_state_name );
            }
        }
    }
}
