/*
 * Stores the popup type chosen by the main scene and returns a message by the enum's integer
 * value, e.g. FriendLock (3) reads message_[3].
 */
using System;
using UnityEngine;

namespace ellania.CharacterInfo
{
    public class CharacterInfoPopup : MonoBehaviour
    {
        public enum Type : int
        {
            NotClearQuest = 0,
            AbilityLock = 1,
            AwakeningLock = 2,
            FriendLock = 3,
            FreeLock = 4
        }

        [SerializeField] private string[] message_;

        private Type current_type_; // 現在の内容

        public Type current_type
        {
            get { return current_type_; }
            set { current_type_ = value; }
        }

        public string getMessage( Type type )
        {
            return message_[ (int)type ];
        }
    }
}
