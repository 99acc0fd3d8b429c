/*
 * Slides the back button, title and character list back to resting point 0. Once the list
 * animation finishes, it rebuilds the top screen's base character from the selected base card, or
 * clears it when none is set, and then finishes the state.
 */
using UnityEngine;

namespace ellania.Awakening
{
	[HutongGames.PlayMaker.ActionCategory("Party/Awakening")]
	public class AwakeningCharacterListOutState : HutongGames.PlayMaker.FsmStateAction
	{
		private AwakeningMain awakening_main_;

		public override void OnEnter()
		{
			awakening_main_ = Singleton<AwakeningMain>.instance;
			awakening_main_.back_button_animation.setPoint(0);
			awakening_main_.title_move.setPoint(0);

			awakening_main_.awakening_list_holder.point_move_animation.setPoint(0);
		}

		public override void OnUpdate()
		{
			if(awakening_main_.awakening_list_holder.point_move_animation.isEnd()) {
				AwakeningTop in_awake_top = awakening_main_.awakening_top;
				if(in_awake_top.awakening_data != null && in_awake_top.awakening_data.base_card_data != null) {
					in_awake_top.material_window_group.deleteAwakeningWindow();
					// The icon is looked up again by card_id in the character list, so
					// setBaseCharacter gets the list's own entry and recreates the material
					// windows deleted just above.
					long select_base_instance_id = in_awake_top.awakening_data.base_card_data.card_id;
					ListCharacterData create_icon = Singleton<AwakeningMain>.instance.awakening_list_holder.character_list.getCharacter(select_base_instance_id);
					in_awake_top.setBaseCharacter(create_icon);
				}else {
					in_awake_top.setBaseCharacter(null);
				}

				
				base.Finish();
			}else {
			}
		}
	}
}
