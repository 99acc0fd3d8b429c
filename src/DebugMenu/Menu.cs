/*
 * Drives the debug menu. Initialize loads the GUI object factory from Resources, makes sure an
 * EventSystem exists and builds a hidden canvas with a black panel. The menu is open whenever a
 * current group is set: Open selects the root and Close clears it. Every change goes through
 * SetCurrent, which updates the active flags along the group chain, replaces the displayed object
 * with one built by the new group, and shows or hides the canvas while raising on_open or
 * on_close. Update forwards to the current group.
 */
using System.Runtime.CompilerServices;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DebugMenu
{
    public class Menu
    {
        public Menu() { }

        public Group root
        {
            get { return root_; }
        }

        public SelectableItem current_group
        {
            get { return current_; }
            set { this.SetCurrent(value); }
        }

        public bool is_open
        {
            get { return current_ != null; }
        }

        public float item_height
        {
            set { item_height_ = value; }
            get { return item_height_; }
        }

        public float item_space
        {
            set { item_space_ = value; }
            get { return item_space_; }
        }

        public float horizontal_spcae
        {
            set { horizontal_spcae_ = value; }
            get { return horizontal_spcae_; }
        }

        public float repeat_start_time
        {
            set { repeat_start_time_ = value; }
            get { return repeat_start_time_; }
        }

        public float repeat_interval
        {
            set { repeat_interval_ = value; }
            get { return repeat_interval_; }
        }

        public event Action on_open;
        public event Action on_close;

        public void Initialize(GameObject parent)
        {
            gui_object_creater_ = Resources.Load<DebugUGUI.GUIObjectCreater>("Debug/GUIObjectCreater");
            if(gui_object_creater_ == null)
            {
                Debug.LogWarning("Debug/GUIObjectCreater is not found.");
                // Returning here leaves the canvas and panel unbuilt, so Initialize has to succeed
                // before Open is used.
                return;
            }

            // Buttons and sliders need an EventSystem with input modules to receive clicks, so one
            // is created only when the scene has none.
            EventSystem[] event_systems = GameObject.FindObjectsOfType<EventSystem>();
            if(event_systems.Length <= 0)
            {
                GameObject event_system = new GameObject("EventSystem");
                event_system.AddComponent<EventSystem>();
                event_system.AddComponent<StandaloneInputModule>();
                event_system.AddComponent<TouchInputModule>();
            }

            GameObject canvas = gui_object_creater_.CreateCanvas();
            canvas.name = "DebugMenu";
            // The canvas starts hidden; SetCurrent shows it when the menu opens.
            canvas.SetActive(false);
            canvas_ = canvas.GetComponent<Canvas>();
            Transform canvas_transform = canvas_.transform;
            canvas_transform.SetParent(parent.transform, false);

            GameObject panel = gui_object_creater_.CreatePanel();
            panel.name = "Panel";
            panel_transform_ = panel.GetComponent<RectTransform>();
            panel_transform_.SetParent(canvas_transform, false);
            Image image = panel.GetComponent<Image>();
            Color color = image.color;
            // Keeps the panel's configured alpha and changes only its color to black.
            image.color = new Color(0.0f, 0.0f, 0.0f, color.a);
        }

        public void Update()
        {
            if(current_ != null)
            {
                current_.Update(this);
            }
        }

        public void Open()
        {
            if(!is_open)
            {
                SetCurrent(root_);
            }
        }

        public void Close()
        {
            SetCurrent(null);
        }

        private void SetCurrent(SelectableItem item)
        {
            // Reselecting the current group does nothing, so there is no rebuild and no event.
            if (current_ == item) { return; }

            bool last_open = is_open;

            // ルート方向に非アクティブ化
            if(current_ != null)
            {
                // is_child is true when the new item lies below the current one in the tree. In
                // that case nothing is deactivated, and active keeps marking the path from the
                // root down.
                bool is_child = false;
                {
                    SelectableItem p = item;
                    while(p != null)
                    {
                        if(p == current_)
                        {
                            is_child = true;
                            break;
                        }
                        p = p.GetParent();
                    }
                }

                if(!is_child)
                {
                    SelectableItem p = current_;
                    // Otherwise items are deactivated from the current one toward the root,
                    // stopping at the new item if it is an ancestor. Example: current B under A
                    // under root, new item A: only B is deactivated, and A's later active=true
                    // raises no event because A is already active.
                    while (p != null && p != item)
                    {
                        p.active = false;
                        p = p.GetParent();
                    }
                }
            }

            // Only one group's GUI exists at a time; the old object tree is destroyed before the
            // new group builds its own under the panel.
            if(group_object_ != null)
            {
                GameObject.Destroy(group_object_);
                group_object_ = null;
            }

            current_ = item;

            if (current_ != null)
            {
                current_.active = true;
                group_object_ = current_.CreateGUIObject(this, gui_object_creater_, panel_transform_);
            }

            bool now_open = is_open;
            // The canvas and the open and close events react only to a change of open state, not
            // to moving between groups.
            if (now_open != last_open)
            {
                canvas_.gameObject.SetActive(now_open);

                if (now_open)
                {
                    if (on_open != null) { on_open(); }
                }
                else
                {
                    if (on_close != null) { on_close(); }
                }
            }
        }

        private Group root_ = new Group("DebugMenu");
        private SelectableItem current_ = null;
        private float item_height_ = 40.0f;
        private float item_space_ = 10.0f;
        private float horizontal_spcae_ = 20.0f;
        private float repeat_start_time_ = 0.5f;
        private float repeat_interval_ = 0.06125f;
        private DebugUGUI.GUIObjectCreater gui_object_creater_ = null;
        private Canvas canvas_ = null;
        private RectTransform panel_transform_ = null;
        private GameObject group_object_;
    }
}
