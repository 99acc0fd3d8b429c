/*
 * Sends the PvP menu request on entry. A successful response is stored in the shared PvPMain
 * singleton, the menu is initialised and rank achievements are reported. The state then either
 * sends Result, when the game data flag shows the player is returning from a PvP battle, or plays
 * the back button, title and medal slide animations and finishes. Failures go straight to the base
 * connection class.
 */
using System.Collections.Generic;
using ellania.State;
using HutongGames.PlayMaker;

namespace ellania.PvP
{
    /// <summary>
    /// アクションのカテゴリ名 アクションのメニュー上の名前
    /// </summary>
    [ActionCategory("PvP")]
    public class InitConnectionState : ConnectionLauncherDesableState
    {
        private PvPMain pvp_main_;

        public override void OnEnter()
        {
            pvp_main_ = Singleton<PvPMain>.instance;

            _request(PvpMenuRequest.Create ());
        }
        
        protected override void _requestSuccess(ServerWebResponse in_response)
        {
            GameSystem.instance.icon_manager.download();
            // The as cast yields null for a response of another type, and the achievement check
            // below reads pvp_data from this stored value.
            pvp_main_.menu_data_ = in_response as PvpMenuResponse;
            pvp_main_.Init();
            _googleplayCheckAchievement(pvp_main_.menu_data_.pvp_data);

            GameData game_data = GameSystem.instance.game_data;
            if (game_data.pvp_battle_flag_)
            {
                // Clearing the flag before sending Result means a later entry into this state
                // takes the normal menu path instead of showing results again.
                game_data.pvp_battle_flag_ = false;
                Fsm.Event("Result");

            }
            else
            {
                pvp_main_.back_button_trans_anime_.play();
                pvp_main_.title_trans_anime_.play();
                pvp_main_.medal_trans_anime_.play();

                base.Finish();
            }
        }

        protected override void _requestFailure(ServerWebResponse in_response)
        {
            base._requestFailure(in_response);
        }

        private void _googleplayCheckAchievement(PvpRankData in_data)
        {
            // Nothing is reported unless the social platform is both available and authenticated.
            if(!SingletonBase<SocialPlatformManager>.Instance.IsAvailable ||
               !SingletonBase<SocialPlatformManager>.Instance.IsAuthenticated)
            {
                return;
            }

            List<Achievement.AchievementID> AchievementList = new List<Achievement.AchievementID>();
            //　ランク１０到達
            if (10 <= in_data.rank)
            {
                AchievementList.Add(Achievement.AchievementID.PVP_RANK_10);
            }
            //　ランク２０到達
            if (20 <= in_data.rank)
            {
                AchievementList.Add(Achievement.AchievementID.PVP_RANK_20);
            }

            // The report call is skipped when no threshold was reached.
            if (0 < AchievementList.Count)
            {
                GameSystem.instance.system_data.achievement.ReportAchievements(AchievementList);
            }
        }
    }
}
