/*
 * Prepares the training list and restores the screen on entry. It builds the character list the
 * first time and updates the card counter. It then checks the scene parameter: come-back data
 * restores base, materials, list type and scroll, result data reselects the trained card, and
 * anything else clears the base. It finishes, or fires "ComeBack" when the come-back data asks for
 * the holder to stay open.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania
{
	namespace Training
	{
		// ==============================================================================
		// ステートクラス
		// ==============================================================================

		// 育成訓練リスト読み込みアクション
		[ActionCategory("Party")]
		public class TrainingLoadIconState : HutongGames.PlayMaker.FsmStateAction
		{
			public override void OnEnter() {
				TrainingListHolder holder = Singleton<TrainingMain>.instance.training_list_holder;
				TrainingTop top = Singleton<TrainingMain>.instance.training_top;

				GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);

				holder.party_data = GameSystem.instance.game_data.party_;
				holder.count_directory.SetActive(false);
				// The list is created and spawned only while it is empty, so re-entering this
				// state keeps the existing entries.
				if (holder.character_list.character_list.Count <= 0) {
					GameData game_data = GameSystem.instance.game_data;
					holder.character_list.createCharacterList(game_data.card_list_);
					holder.setLock();
					holder.character_list.startSpawn();
				}

				Singleton<TrainingMain>.instance.card_list_counter.setCardListCounter(
					holder.character_list.character_list.Count,
					GameSystem.instance.game_data.user_data.character_card_max
					);
				
                // A cast with "as" gives null for any other parameter type, which sends control to
                // the result/none branch.
                TrainingComeBackData comeback = GameSystem.scene_manager.getParameter() as TrainingComeBackData;
				if (comeback != null) {
					holder.setTrainingType(comeback.training_type);
					if (comeback.base_instance_id > 0) {
						top.setBaseCharacter(comeback.base_instance_id);
						holder.setBaseCharacter(comeback.base_instance_id);
						// The material selection on the top screen is cleared before the saved
						// materials are reapplied below.
						top.setMaterialCharacters(new List<ListCharacterData>());

                        foreach (ListCharacterData data in holder.character_list.character_list)
						{
							if (data.card_entity.base_.card_id == comeback.base_instance_id) {
								data.is_select_base = false;
								break;
							}
						}
					} else {
						top.setBaseCharacter((CardEntity)null);
					}					
					
					if (comeback.material_instance_id_list.Count > 0) {
						foreach (long id in comeback.material_instance_id_list)
						{
                            holder.setMaterialCharacter(id);

							if (!comeback.holder_flag) {
								// When holder_flag is false, the material selection is reset after
								// each restored id.
								holder.resetMaterialCharacter(false);
							}
						}
					}

					// Restores the scroll position saved before leaving, then reapplies the sort.
					holder.character_list.scroll_area.Value = comeback.scroll_value;
					holder.setSort();
					
					if (!comeback.holder_flag) {
						Finish();
					} else {
						// The holder is moved to animation point 1 before "ComeBack", which leads
						// the FSM to another state instead of the normal finish.
						holder.move_animation.resetPoint(1);
						Fsm.Event("ComeBack");
					}
				} else {
					TrainingResultData result = GameSystem.scene_manager.getParameter() as TrainingResultData;
					if (result != null) {
						// After training, the trained card, looked up by after_data.card_id,
						// becomes the base again, and materials are emptied.
						top.setBaseCharacter(result.after_data.card_id);
						top.setMaterialCharacters(new List<ListCharacterData>());
					} else {
						top.setBaseCharacter((CardEntity)null);
					}

					// The id is read back from TrainingTop so the holder mirrors whatever base was
					// just set, including none.
					long base_id = top.training_data.base_instance_id;
					if (0 < base_id) {
						holder.setBaseCharacter(base_id);
					}

					holder.setSort();
					top.checkTrainingButton();
					Finish();
				}
			}

		}
	}
}
