/*
 * Shows and edits the connect limit, which stays between 0 and 300. An arrow press adds that
 * arrow's step, clamps the result, then sends the new value to the display, the gauge, party data
 * and the Caltavan windows. While one arrow is held the other arrows are disabled, and on release
 * every arrow is checked again.
 */
using UnityEngine;

namespace ellania.Tournament.Setting
{
    public class ConnectChangeWindow : MonoBehaviour
    {
        [SerializeField]    NumberSpriteManager          pt_num_;
        [SerializeField]    ConnectArrowButton[]    arrow_button_;
        
        int connect_limit_;

        public void setPtNum(int num)
        {
            pt_num_.SetNumberSprite(num);
            connect_limit_ = num;

            //ゲージ.
            Singleton<SettingMain>.instance.characters_window_group.caltavan_gauge.setGuts(num, 300);
        }

        void _pushArrow(ConnectArrowButton in_arrow)
        {
            int pt = connect_limit_;

            pt += in_arrow.plus_value;

            // Example: a limit of 295 and a +10 arrow give 305, which is clamped to 300.
            if      (pt < 0)    pt = 0;
            else if (pt > 300)  pt = 300;

            // At a bound the press changes nothing, so there is no sound and no update.
            if (pt == connect_limit_) return;

            Singleton<SettingMain>.instance.playSe("select");
            setPtNum(pt);
            // The value is copied to the other window, to party_data and to the Caltavan windows so
            // they all agree.
            Singleton<SettingMain>.instance.characters_window_group.connect_window.setPtNum(pt);
            Singleton<SettingMain>.instance.party_data.connect_limit = pt;
            Singleton<SettingMain>.instance.characters_window_group.caltavan_characters_window_group.updateConnectLimit(pt);

            foreach (ConnectArrowButton arrow in arrow_button_)
            {
                if (in_arrow != arrow)
                {
                    arrow.setColliderEnable(false);
                }
            }

            updateArrow(in_arrow);
        }

        void _releaseArrow()
        {
            foreach (ConnectArrowButton arrow in arrow_button_)
            {
                updateArrow(arrow);
            }
        }

        void updateArrow(ConnectArrowButton in_arrow)
        {
            int plus_value = in_arrow.plus_value;
            // An arrow is disabled only when it points past a bound: minus arrows at 0 and plus
            // arrows at 300.
            in_arrow.setColliderEnable(!((plus_value < 0 && connect_limit_ == 0) || (plus_value > 0 && connect_limit_ == 300)));
        }
    }
}
