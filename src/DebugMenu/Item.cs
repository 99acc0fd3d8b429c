/*
 * Base of all menu entries: holds a name and a LinkedListNode wrapping the item itself, which a
 * Group links into its child list. Subclasses build the item's GUI and may override Update and
 * SetParent, which do nothing here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DebugMenu
{
    public abstract class Item
    {
        public abstract GameObject CreateGUIObject(Menu menu, DebugUGUI.GUIObjectCreater creater, RectTransform parent);

        public Item(string name)
        {
            node_ = new LinkedListNode<Item>(this);
            name_ = name;
        }

        public LinkedListNode<Item> node
        {
            get { return node_; }
        }

        public string name
        {
            get { return name_; }
        }

        public virtual void SetParent(Group group) { }

        public virtual void Update(Menu menu) { }

        private LinkedListNode<Item> node_;
        private string name_;
    }
}
