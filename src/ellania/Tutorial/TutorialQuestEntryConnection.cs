/*
 * PlayMaker action that sends a quest entry request for the quest id passed as the scene
 * parameter, then chooses the next scene from the response. When the response has an episode
 * title, it moves to EpisodeProduction with the title, plus the drama and Adventure as next scene
 * when the drama id is positive, or Battle otherwise. Without a title, a nonzero drama id opens
 * Adventure with Battle queued next; otherwise it goes straight to Battle.
 */
using UnityEngine;
using System;
using ellania;
using HutongGames.PlayMaker;
using ellania.State;
using ellania.EpisodeProduction;

namespace ellania.Tutorial
{
    [ActionCategory("Tutorial")]
    public class TutorialQuestEntryConnection : ConnectionBaseState
    {
        public override void OnEnter()
        {
            object paramerter = GameSystem.scene_manager.getParameter();
            Type type = paramerter.GetType();
            // Only an int parameter starts a request; any other type leaves the state without
            // sending one.
            if (type == typeof(int))
            {
                int quest_id = (int)paramerter;
                _request(QuestEntryRequest.Create(quest_id, 0, 0, 0));
            }
        }
        protected override void _requestSuccess(ServerWebResponse in_response)
        {
            QuestEntryResponse response = in_response as QuestEntryResponse;

            // Battle information is stored before any scene change, on every branch.
            GameSystem.instance.game_data.battle_infomation_ = response.battle_information;

            if (response.title.episode_title != null)
            {
                EpisodeProductionData data = new EpisodeProductionData();

                if (response.drama.drama_id > 0)
                {
                    data.drama_data_ = response.drama;
                    data.next_scene_name_ = "Adventure";
                }
                else
                {
                    data.next_scene_name_ = "Battle";
                }
                data.episode_title_data_ = response.title;

                GameSystem.scene_manager.setScene("EpisodeProduction", data);
            }
            else if (response.drama.drama_id != 0)
            {
                // The tutorial adventure object is removed before the Adventure scene opens.
                TutorialController.destroyTutorialAdventureObject();

                GameSystem.scene_manager.setScene("Adventure", response.drama);
                GameSystem.scene_manager.setNextScene("Battle", null);
            }
            else
            {
                GameSystem.scene_manager.setScene("Battle", null);
            }
        }
    }
}
