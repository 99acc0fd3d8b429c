/*
 * Holds the tab buttons and the number of the tab last pressed. A value of -1 in push_tab_button
 * means no press is pending, and tab presses also turn off the sortie button collider that this
 * group exposes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Tournament.Setting
{
    public class TabButtonGroup : MonoBehaviour
    {
        public int push_tab_button { get; set; }

        [SerializeField]
        List<TabButton> tab_button_list_;

        [SerializeField]
        BoxCollider2D sortie_button_collider_;
        public BoxCollider2D sortie_button_collider { get { return sortie_button_collider_; } }

        public void setCurrentTab(int in_index)
        {
            for (int i = 0; i < tab_button_list_.Count; ++i)
            {
                // Only the tab at in_index is marked current, and every other tab is enabled.
                tab_button_list_[i].setButtonEnable(in_index != i);
            }
        }

        /// <summary>
        /// 外部用の値が何故か押せなくなるので以下を使用.
        /// </summary>
        public void setColliderEnable(bool enable)
        {
            foreach (TabButton button in tab_button_list_)
            {
                button.setColliderEnable(enable);
            }
        }
    }
}
