/*
 * Extends the generic list for friend entries with a current friend and a current data list. It
 * also passes collider switches on to every spawned FriendItem.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Map
{
    public class FriendList : BaseList<FriendData>
    {
        private List<FriendData> current_friend_data_list_ = new List<FriendData>();
        private FriendData current_friend_data_;

        public List<FriendData> current_friend_data_list { get{ return this.current_friend_data_list_;  }
            set{ this.current_friend_data_list_ = value; } }
        public FriendData       current_friend_data     { get{ return this.current_friend_data_;       }
            set{ this.current_friend_data_ = value; } }

        public void setColliderEnable( bool in_enabled )
        {
            // Each list entry pairs the data with its row Transform, and the FriendItem component
            // on that Transform receives the switch. Every row is expected to carry that
            // component.
            List<KeyValuePair<FriendData, Transform>> l_item_object_list = this.item_object_list;
            for( int i = 0; i < l_item_object_list.Count; ++ i ){
                FriendItem l_friend_item = l_item_object_list[ i ].Value.GetComponent<FriendItem>();
                l_friend_item.setColliderEnable( in_enabled );
            }
        }

        public void setFrameColliderEnable( bool in_enabled )
        {
            List<KeyValuePair<FriendData, Transform>> l_item_object_list = this.item_object_list;
            for( int i = 0; i < l_item_object_list.Count; ++ i ){
                FriendItem l_friend_item = l_item_object_list[ i ].Value.GetComponent<FriendItem>();
                l_friend_item.setFrameColliderEnable( in_enabled );
            }
        }
    }
}
