/*
 * Slides the move objects in or out, as is_move_in chooses. It finishes once the first object's
 * animation ends or that object is inactive. Unless the screen was opened from the menu, the back
 * button animation is reset at the start and then set and switched when the slide is done.
 */
using UnityEngine;
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
    public class TournamentSettingMoveState : FsmStateAction
    {
		public bool is_move_in = true;

        public override void OnEnter()
        {
            foreach (TranslationAnimation l_animation in Singleton<SettingMain>.instance.move_object_list)
            {
			if( is_move_in )
			{
                l_animation.play();
			}
			else
			{
                l_animation.reverse();
			}
            }
			if( !Singleton<SettingMain>.instance.is_from_menu )
			{
				Singleton<SettingMain>.instance.back_button_anim.setPoint(0);
			}
        }

        public override void OnUpdate()
        {
            // Only the first object is checked, so the list must not be empty.
            if ( Singleton<SettingMain>.instance.move_object_list[0].isEnd() || Singleton<SettingMain>.instance.move_object_list[0].gameObject.activeInHierarchy == false )
            {
				if( !Singleton<SettingMain>.instance.is_from_menu )
				{
					Singleton<SettingMain>.instance.changeBackButton(!is_move_in);
					Singleton<SettingMain>.instance.back_button_anim.setPoint(1);
				}
                Finish();
            }
        }
    }
}
