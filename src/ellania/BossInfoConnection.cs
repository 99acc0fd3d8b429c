/*
 * When the scene is re-entered with recovery data naming the party or helper menu, jumps straight
 * to that menu. Otherwise it requests boss quest data for the cached quest and passes the response
 * to BossInfoMain.initialize. The battle flag in the boss cache is read on entry and cleared on
 * success, and it chooses between a NewScore event and Finish. BossInfoMain.is_launcher is false
 * while the request is pending and is set again after initialization.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

//---------------------------------
//! @breaf ボスシステムメインフロー
//---------------------------------

namespace ellania{
namespace Boss {
	[ActionCategory( "Boss" )]
	public class BossInfoConnection : ConnectionBaseState {
        /// <summary>
        /// Quest id taken from BossInfoMain's cache when the request is sent, then reused in
        /// _requestSuccess to initialize BossInfoMain.
        /// </summary>
        int quest_id_;
        /// <summary>
        /// Set when the boss cache's battle flag is on at entry, and decides NewScore versus Finish
        /// in _requestSuccess.
        /// </summary>
        bool is_new_score_;
		public override void OnEnter()
		{
			request ();
		}

		void request()
		{
            bool is_launcher = true;

            //---------------------
            // 戻り
            //---------------------
            object param = GameSystem.scene_manager.getParameter();
            if (param != null)
            {
                // An exact type match is required, so a subclass of BossSystemRecoveryData would
                // not take this path.
                if (param.GetType() == typeof(BossSystemRecoveryData))
                {
                    BossSystemRecoveryData data = (BossSystemRecoveryData)param;
                    if (data.scene_name_ == "BossSystemInfo")
                    {
                        if (data.menu_name_ == "BossSystemInfoParty")
                        {
                            is_launcher = false;
                            Fsm.Event("PartyMenu");
                        }
                        else if (data.menu_name_ == "BossSystemInfoHelper")
                        {
                            is_launcher = false;
                            Fsm.Event("HelperMenu");
                        }
                        
                    }

                }
            }

            // When a menu event was sent above, no request goes out, so _requestSuccess does not
            // run for this entry.
            if(is_launcher)
            {

                quest_id_ = Singleton<BossInfoMain>.instance.getCacheQuestID();
                Singleton<BossInfoMain>.instance.is_launcher = false;
			    _request(BossBattleGetQuestDataRequest.Create(quest_id_));
            }

            if (GameSystem.instance.game_data.boss_cache_data_.battle)
            {
                is_new_score_ = true;
            }
            
		}

		protected override void _requestSuccess(ServerWebResponse in_response)
		{
                // is_new_score_ was already captured in request(), so clearing the cache flag here
                // does not change this entry's branch.
                GameSystem.instance.game_data.boss_cache_data_.battle = false;

			BossBattleGetQuestDataResponse res = in_response as BossBattleGetQuestDataResponse;
			Singleton<BossInfoMain>.instance.initialize(res.boss_data, res.ranking, quest_id_);
			Singleton<BossInfoMain>.instance.is_launcher = true;
                        if (is_new_score_)
                        {
                            Fsm.Event("NewScore");
                        }
                        else
                        {
                            Finish();
                        }
		}
	
	}
}
}
