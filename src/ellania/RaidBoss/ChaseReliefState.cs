/*
 * Two PlayMaker actions handle the chase-relief step of the raid screen. The initialize action
 * reads is_enable_support_attack from the shared raid event data. A value above 0 finishes the
 * state; 0 or less raises NoChaseRelief. The connection action sends a support-attack reply
 * request. On success it copies the friend names, reward unit, support count and total item count
 * into the shared support_attack_data, and then sets the flag to 0, so a later pass through the
 * initialize action raises NoChaseRelief.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;

namespace ellania.RaidBoss {
    /// <summary>
    /// 追撃救援処理初期化clasd.
    /// </summary>
    [ActionCategory("RaidBoss/ChaseRelief")]
    public class RaidChaseReliefInitializeState : FsmStateAction {
        public override void OnEnter() {
            RaidBossMain raid_boss_main_         = Singleton<RaidBossMain>.instance;

            RaidEventData raid_event_data_       = raid_boss_main_.raid_event_data;

            if( raid_event_data_.is_enable_support_attack > 0 ){
                Finish();
            } else {
                Fsm.Event("NoChaseRelief");
            }
        }
    } // class RaidChaseReliefInitializeState

    /// <summary>
    /// 追撃救援コネクションclass.
    /// </summary>
    [ActionCategory("RaidBoss/ChaseRelief")]
    public class RaidChaseReliefConnectionState : State.ConnectionLauncherDesableState {
        public override void OnEnter() {
            // The request takes no arguments, and its result arrives in _requestSuccess or
            // _requestFailure.
            _request(RaidFriendSupportAttackReplyRequest.Create());
        }

        protected override void _requestSuccess( ServerWebResponse in_response ){
            if( in_response == null ){
                Debug.LogError(string.Empty);
            }

            RaidFriendSupportAttackReplyResponse    pResponse   = in_response as RaidFriendSupportAttackReplyResponse;

            if( pResponse == null ){
                Debug.LogError(string.Empty);
            }

            RaidBossMain    raid_boss_main_                     = Singleton<RaidBossMain>.instance;

            SupportAttackData   support_attack_data_            = raid_boss_main_.support_attack_data;

            support_attack_data_.friend_name_list       = pResponse.friend_name_list;
            support_attack_data_.reward_item_unit       = pResponse.reward_item_unit;
            support_attack_data_.support_attack_count   = pResponse.support_attack_count;
            support_attack_data_.total_item_count       = pResponse.total_item_count;

            // The flag is cleared only after all four fields are copied. base._requestSuccess runs
            // last, so the next state already sees the filled support_attack_data.
            raid_boss_main_.raid_event_data.is_enable_support_attack = 0;

            base._requestSuccess(in_response);
        }

        protected override void _requestFailure( ServerWebResponse in_response ){
            base._requestFailure(in_response);
        }
    } // class RaidChaseReliefConnectionState

} // namespace RaidBoss
