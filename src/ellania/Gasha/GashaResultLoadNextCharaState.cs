/*
 * PlayMaker action that starts loading the next result character, passing whether it is new, and
 * finishes at once without waiting. When no card follows, it just finishes.
 */
namespace ellania.Gasha
{
    [HutongGames.PlayMaker.ActionCategory ("Gasha")]
    public class GashaResultLoadNextCharaState : HutongGames.PlayMaker.FsmStateAction {
        public GashaResultLoadChara         result_load_chara_;
        public GashaDirecResult             direc_result_;
        
        public GashaResultLoadNextCharaState() {
        }
        
        public override void OnEnter() {
            GachaPrize prize = GashaUtility.getResultNextCharacter();
            if (prize != null) {
                result_load_chara_.load(prize.base_id, prize.is_new == 1);
            }
            Finish();
        }
    }
}
