/*
 * Models a menu group: an ordered list of child items, plus a GUI that depends on whether the
 * group is the menu's current one. The current group builds a back-title button, a vertical scroll
 * view and a scrollbar. It then has each child build its own object inside the scroll contents and
 * stacks them top to bottom. Any other group draws as one button that makes it current. Navigation
 * works by Menu rebuilding the whole view from the newly selected group, and only the current
 * group forwards Update to its children.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DebugMenu
{
    public class Group : SelectableItem
    {
        public Group(string name) : base(name) { }

        public override GameObject CreateGUIObject(Menu menu, DebugUGUI.GUIObjectCreater creater, RectTransform parent)
        {
            GameObject obj = null;

            // Reference comparison picks the layout: a group nested in the current one shows only
            // an entry button, while the current group draws its full contents.
            if (!ReferenceEquals(this, menu.current_group))
            {
                Button button = creater.CreateButton();
                button.name = name;
                RectTransform button_rtf = button.GetComponent<RectTransform>();
                button_rtf.SetParent(parent, false);
                button_rtf.pivot = new Vector2(0.5f, 1.0f);
                button_rtf.anchorMin = new Vector2(0.0f, 1.0f);
                button_rtf.anchorMax = new Vector2(1.0f, 1.0f);
                // Both anchors are on the parent's top edge and the pivot is on top, so the button
                // is exactly item_height tall (40 by default) and spans the full width. The
                // stacking loop of the enclosing group then moves it down.
                button_rtf.offsetMin = new Vector2(0.0f, -menu.item_height);
                button_rtf.offsetMax = new Vector2(0.0f, 0.0f);
                // Clicking sets this group as current; Menu.SetCurrent then destroys the displayed
                // objects and rebuilds the view starting from this group.
                button.onClick.AddListener(() => { menu.current_group = this; });
                Text text = creater.CreateText();
                text.name = "Text";
                RectTransform text_rtf = text.GetComponent<RectTransform>();
                text_rtf.SetParent(button_rtf, false);
                text_rtf.anchorMin = new Vector2(0.0f, 0.0f);
                text_rtf.anchorMax = new Vector2(1.0f, 1.0f);
                text_rtf.offsetMin = new Vector2(0.0f, 0.0f);
                text_rtf.offsetMax = new Vector2(0.0f, 0.0f);
                text.text = name + " >>";
                text.alignment = TextAnchor.MiddleCenter;
                obj = button.gameObject;
            }
            else
            {
                GameObject self_obj = new GameObject(name);
                RectTransform self_rtf = self_obj.AddComponent<RectTransform>();
                self_rtf.SetParent(parent, false);
                self_rtf.anchorMin = new Vector2(0.0f, 0.0f);
                self_rtf.anchorMax = new Vector2(1.0f, 1.0f);
                self_rtf.offsetMin = new Vector2(0.0f, 0.0f);
                self_rtf.offsetMax = new Vector2(0.0f, 0.0f);
                Button title_button = creater.CreateButton();
                title_button.name = "GroupTitle";
                RectTransform title_button_rtf = title_button.GetComponent<RectTransform>();
                title_button_rtf.SetParent(self_rtf, false);
                title_button_rtf.pivot = new Vector2(0.5f, 1.0f);
                title_button_rtf.anchorMin = new Vector2(0.0f, 1.0f);
                title_button_rtf.anchorMax = new Vector2(1.0f, 1.0f);
                title_button_rtf.offsetMin = new Vector2(0.0f, -menu.item_height);
                // The title stops two horizontal_spcae short of the right edge. With the default
                // 20 it ends 40 units in, clearing the scrollbar column, which is horizontal_spcae
                // wide.
                title_button_rtf.offsetMax = new Vector2(-(menu.horizontal_spcae + menu.horizontal_spcae), 0.0f);
                // Going back selects the parent group. For the root, GetParent returns null, and
                // setting a null current group closes the menu.
                title_button.onClick.AddListener(() => { menu.current_group = this.GetParent(); });
                Text title_text = creater.CreateText();
                title_text.name = "Text";
                RectTransform title_text_rtf = title_text.GetComponent<RectTransform>();
                title_text_rtf.SetParent(title_button_rtf, false);
                title_text_rtf.anchorMin = new Vector2(0.0f, 0.0f);
                title_text_rtf.anchorMax = new Vector2(1.0f, 1.0f);
                title_text_rtf.offsetMin = new Vector2(0.0f, 0.0f);
                title_text_rtf.offsetMax = new Vector2(0.0f, 0.0f);
                title_text.text = "<< " + name;
                title_text.alignment = TextAnchor.MiddleCenter;
                GameObject scroll_rect_obj = new GameObject("ScrollRect");
                RectTransform scroll_rect_rtf = scroll_rect_obj.AddComponent<RectTransform>();
                scroll_rect_rtf.SetParent(self_rtf, false);
                scroll_rect_rtf.anchorMin = new Vector2(0.0f, 0.0f);
                scroll_rect_rtf.anchorMax = new Vector2(1.0f, 1.0f);
                scroll_rect_rtf.offsetMin = new Vector2(menu.horizontal_spcae, 0.0f);
                // The scroll view is inset by horizontal_spcae on both sides and starts
                // item_height plus item_space below the top (50 units with defaults), under the
                // title.
                scroll_rect_rtf.offsetMax = new Vector2(-menu.horizontal_spcae, -(menu.item_height + menu.item_space));
                ScrollRect scroll_rect = scroll_rect_obj.AddComponent<ScrollRect>();
                scroll_rect.horizontal = false;
                scroll_rect.vertical = true;
                GameObject contents_obj = new GameObject("Contents");
                RectTransform contents_rtf = contents_obj.AddComponent<RectTransform>();
                contents_rtf.SetParent(scroll_rect_rtf, false);
                scroll_rect.content = contents_rtf;
                contents_rtf.pivot = new Vector2(0.5f, 1.0f);
                contents_rtf.anchorMin = new Vector2(0.0f, 1.0f);
                contents_rtf.anchorMax = new Vector2(1.0f, 1.0f);
                contents_rtf.offsetMin = new Vector2(0.0f, 0.0f);
                contents_rtf.offsetMax = new Vector2(0.0f, 0.0f);

                float contents_height = 0.0f;
                foreach (Item child in children_)
                {
                    GameObject child_obj = child.CreateGUIObject(menu, creater, contents_rtf);
                    RectTransform child_rtf = child_obj.GetComponent<RectTransform>();
                    Vector2 child_position = child_rtf.anchoredPosition;
                    // Each child is placed at minus the height consumed so far. Children build
                    // with top pivots, so this is the distance of its top edge below the contents
                    // top.
                    child_position.y = -contents_height;
                    child_rtf.anchoredPosition = child_position;
                    // Example with defaults: a nested group button (40) then a Number item (90)
                    // gives y = 0 and y = -50, and a total of 40+10+90+10 = 150, including a
                    // trailing item_space.
                    contents_height += child_rtf.rect.height + menu.item_space;
                }

                // Sizing the contents after the loop tells the ScrollRect how far it can scroll;
                // with no children the height stays 0.
                contents_rtf.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, contents_height); 
                Scrollbar scroll_bar = creater.CreateScrollbar();
                scroll_bar.name = "Scrollbar";
                scroll_bar.direction = Scrollbar.Direction.BottomToTop;
                RectTransform scroll_bar_rtf = scroll_bar.GetComponent<RectTransform>();
                scroll_bar_rtf.SetParent(self_rtf, false);
                scroll_bar_rtf.anchorMin = new Vector2(1.0f, 0.0f);
                scroll_bar_rtf.anchorMax = new Vector2(1.0f, 1.0f);
                scroll_bar_rtf.offsetMin = new Vector2(-menu.horizontal_spcae, 0.0f);
                scroll_bar_rtf.offsetMax = new Vector2(0.0f, -(menu.item_height + menu.item_space));
                scroll_rect.verticalScrollbar = scroll_bar;

                obj = self_obj;
            }

            return obj;
        }

        public override void Update(Menu menu)
        {
            if(ReferenceEquals(this, menu.current_group))
            {
                foreach (Item child in children_)
                {
                    child.Update(menu);
                }
            }
        }

        public Group AddChild(Item child)
        {
            // The child's own LinkedListNode is inserted, so an item can be in only one list at a
            // time; adding a node already in a list makes LinkedList throw. Returning this allows
            // chained AddChild calls.
            children_.AddLast(child.node);
            child.SetParent(this);
            return this;
        }

        public void RemoveChild(Item child)
        {
            child.SetParent(null);
            // The item must be a child of this group. LinkedList.Remove throws for a node from
            // another list, and by then the parent link has already been cleared.
            children_.Remove(child.node);
        }

        public void RemoveChild(string name)
        {
            LinkedListNode<Item> child = children_.First;
            while (child != null)
            {
                // The successor is read before removal, because removing a node detaches it and
                // its Next becomes null. This lets every child with a matching name be removed,
                // not only the first.
                var next_child = child;
                child = child.Next;
                if (next_child.Value.name == name)
                {
                    RemoveChild(next_child.Value);
                }
            }
        }

        public void RemoveAllChildren()
        {
            while (children_.First != null)
            {
                RemoveChild(children_.First.Value);
            }
        }

        private Item FindChildByName(string name)
        {
            LinkedListNode<Item> child = children_.First;
            while (child != null && child.Value.name != name)
            {
                child = child.Next;
            }

            return child != null ? child.Value : null;
        }

        private LinkedList<Item> children_ = new LinkedList<Item>();
    }
}
