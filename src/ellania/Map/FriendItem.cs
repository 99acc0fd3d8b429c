/*
 * Shows one friend entry in a scrolling list. setItem fills the icon, name, rank, last-login text,
 * profile message, follower mark and coin reward from a FriendData. Taps are forwarded by message
 * name to a receiver object set in the inspector. FriendList switches this item's colliders
 * through the two collider methods.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Map
{
    public class FriendItem : BaseItem<FriendData>
    {
        [SerializeField]
        private CharacterInfomation icon_;

        [SerializeField]
        private TextMesh name_;
        
        [SerializeField]
        private TextMesh time_;

        [SerializeField]
        private TextMesh rank_;

        [SerializeField]
        private tk2dSprite follower_;

        [SerializeField]
        private tk2dClippedSprite user_data_;

        [SerializeField]
        private GameObject get_coin_;

        [SerializeField]
        private TextMesh coin_;

        [SerializeField]
        private BoxCollider2D frame_collider_;

        [SerializeField]
        private BoxCollider2D chara_collider_;
	
        [SerializeField]
        private TextMesh profile_message_;

        [SerializeField]
        private GameObject send_object_;

        private FriendData friend_data_;

        /// <summary>
        /// Fixed row height that getHeight reports to the list. It is set in the inspector and is
        /// 300 by default.
        /// </summary>
        [SerializeField]
        private int height_ = 300;

        //--------------------------------------------------
        // callbacks
        //--------------------------------------------------
        public override int getHeight()
        {
            return this.height_;
        }

        public override void setItem( FriendData in_item )
        {
            this.friend_data_ = in_item;

            this.icon_.setInfomation( this.friend_data_.card.base_id, this.friend_data_.card.level );
            this.name_.text = this.friend_data_.name;
            // A user_id of 0 shows the rank as a dash and hides the login time. It also clips the
            // user-data sprite to start halfway up, whereas real users show the whole sprite.
            if( this.friend_data_.user_id != 0 ){
                this.rank_.text = "" + this.friend_data_.rank;
                this.time_.gameObject.SetActive( true );
                this.time_.text = _getLoginTime( this.friend_data_.last_time );    
                this.user_data_.ClipRect = new Rect( 0f, 0f, 1f, 1f );
            } else {
                this.rank_.text = "-";
                this.time_.gameObject.SetActive( false );
                this.user_data_.ClipRect = new Rect( 0f, 0.5f, 1f, 1f );
            }
            this.profile_message_.text = this.friend_data_.user_message;

            
            // The follower mark is shown only when is_follow is exactly 1.
            bool l_is_follow = this.friend_data_.is_follow == 1 ? true : false;
            this.follower_.gameObject.SetActive( l_is_follow );

            CardData l_card_data = this.friend_data_.card;
            this.icon_.setInfomation( l_card_data.base_id, l_card_data.level );

            // Outside the tutorial the coin reward shows +25 for a followed friend and +10
            // otherwise. During the tutorial it is hidden.
            if( ellania.Tutorial.TutorialController.isTutorial(
                    ellania.Tutorial.TutorialController.sequential_id ) == false ){
                this.get_coin_.SetActive( true );
                this.coin_.text = "+";
                this.coin_.text += ( this.friend_data_.is_follow == 1 ? 25 : 10 );
            } else {
                this.get_coin_.SetActive( false );
            }
        }

        //--------------------------------------------------
        // instance methods
        //--------------------------------------------------
        public void setColliderEnable( bool in_enabled )
        {
            // setColliderEnable switches both the frame and the character collider, while
            // setFrameColliderEnable switches only the frame.
            this.frame_collider_.enabled = in_enabled;
            this.chara_collider_.enabled = in_enabled;
        }

        public void setFrameColliderEnable( bool in_enabled )
        {
            this.frame_collider_.enabled = in_enabled;
        }

        public FriendData getFriendData() { return this.friend_data_; }

        //--------------------------------------------------
        // private
        //--------------------------------------------------
        protected override void onClick()
        {
            // A tap sends _pushFriendItem, with this item as argument, to send_object_. Without a
            // receiver the tap is only logged.
            _push();
        }

        public string _getLoginTime( long in_time )
        {
            // Formats the last-login time through a new TimeLimitCalculation on each call.
            TimeLimitCalculation l_calc = new TimeLimitCalculation();
            return l_calc.getLastLoginText( in_time );
        }

        void _push()
        {
            Debug.Log( "push user:" + this.friend_data_.name + ", friend chara id : " + this.friend_data_.card.base_id );

            if( this.send_object_ == null ){
                Debug.LogError( "***** send_object_ is null *****" );
                return;
            }
            this.send_object_.SendMessage( "_pushFriendItem", this );
        }

        void _pushCharaInfo()
        {
            if( this.send_object_ == null ){
                Debug.LogError( "***** send_object_ is null *****" );
                return;
            }
            // Sends _pushExit to the same receiver, with the same null guard as _push.
            this.send_object_.SendMessage( "_pushExit", this );
        }

        // For AOT Compile Error
        void _adoidanceAOTCompileError(){
            // Creating this list makes the generic type get instantiated ahead of time.
            List<KeyValuePair<FriendData, Transform>> _a = new List<KeyValuePair<FriendData, Transform>>();
        }
    }
}
