/*
 * Adds a parent link and an active flag to menu items that can be selected as the menu's current
 * group. The flag raises on_active or on_deactive only when it actually changes. LeaveFromGroup
 * detaches the item through its parent's RemoveChild, which also clears the link.
 */
using System;

namespace DebugMenu
{
    public abstract class SelectableItem : Item
    {
        public SelectableItem(string name) : base(name)
        {
            parent_ = null;
            active_ = false;
        }

        public bool active
        {
            set { SetActive(value); }
            get { return active_; }
        }

        public Group GetParent()
        {
            return parent_;
        }

        public override void SetParent(Group group)
        {
            parent_ = group;
        }

        public void LeaveFromGroup()
        {
            if(parent_ != null)
            {
                parent_.RemoveChild(this);
            }
        }

        private void SetActive(bool value)
        {
            if (active_ == value) { return; }

            active_ = value;
            if (active_)
            {
                if (on_active != null) { on_active(); }
            }
            else
            {
                if (on_deactive != null) { on_deactive(); }
            }
        }

        public event Action on_active;
        public event Action on_deactive;

        private Group parent_;
        private bool active_;
    }
}
