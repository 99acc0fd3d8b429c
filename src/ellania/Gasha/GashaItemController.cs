/*
 * Rotates the featured character of every banner in item_list_ on a timer, using a three-state
 * machine run from Update. Stand waits count_max_ seconds. Load preloads each banner's next card
 * one banner at a time, waiting for the asset bundle manager between banners. Change waits for all
 * slide animations to finish, then advances the indices and returns to Stand. A load error ends
 * the round and restarts the wait.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania.Gasha;
namespace ellania.Gasha
{
    public class GashaItemController : MonoBehaviour
    {

        private enum State
        {
            Stand,
            Load,
            Change,
        }

        private State state_ = State.Stand;

        private List<GashaItem> item_list_ = new List<GashaItem>();
        public List<GashaItem> item_list { get { return item_list_; } }

        /// <summary>
        /// Seconds spent in Stand before a rotation round starts.
        /// </summary>
        private float count_max_ = 3f;
        private float count_ = 0f;
        /// <summary>
        /// The banner currently being loaded during the Load state.
        /// </summary>
        private int current_index_;

        public void init()
        {
            current_index_ = 0;
            state_ = State.Stand;
            count_ = 0f;
        }

        /// <summary>
        /// Disabling the component stops Update. If it is stopped during Change, each banner hides
        /// its current panel.
        /// </summary>
        public void stop()
        {
            enabled = false;
            if( state_ == State.Change )
            {
                foreach( var item in item_list_ )
                {
                    item.hideCurrent();
                }
            }
        }
        void Update()
        {
            switch( state_ )
            {
            case State.Stand:
                updateStand();
                break;
            case State.Load:
                updateLoad();
                break;
            case State.Change:
                updateChange();
                break;
            }
        }
        private void updateStand()
        {
            count_ += Time.deltaTime;
            if( count_ < count_max_ ) return;

            if( item_list_.Count == 0 ) return;

            current_index_ = 0;
            item_list_[ current_index_ ].loadObjNext();
            state_ = State.Load;
        }
        private void updateLoad()
        {
            // Waits for the previous banner's load to finish, including an abort triggered by a
            // load error.
            if( !AssetBundleManager.IsDone ) return;

            // A failure in any banner sends the controller back to Stand and restarts the timer,
            // so no banner moves this round.
            if( item_list_[ current_index_ ].isLoadErrorNext() )
            {
                state_ = State.Stand;
                count_ = 0f;
                return;
            }

            item_list_[ current_index_ ].loadTextureNext();
            ++current_index_;

            // Once the last banner has loaded, all rotating banners start moving together.
            if( current_index_ == item_list_.Count )
            {
                current_index_ = 0;
                // ガシャ切り替え開始
                foreach( var gasha in item_list_ )
                {

                    if( gasha.getNextIndex() >= 0 ) gasha.move();
                }
                state_ = State.Change;
            }else
            {
                item_list_[ current_index_ ].loadObjNext();
                state_ = State.Load;
            }
        }
        private void updateChange()
        {
            bool is_moving = false;
            foreach( var item in item_list_ )
            {
                // Banners with fewer than two pickups never moved, so they are skipped.
                if( item.getNextIndex() >= 0 && item.isMoving() ) is_moving = true;
            }
            // 切り替え終了
            if( !is_moving )
            {
                foreach( var item in item_list_ )
                {
                    if( item.getNextIndex() >= 0 )
                    {
                        item.incCurrentIndex();
                        item.moveBack();
                    }
                }
                state_ = State.Stand;
                count_ = 0f;
            }

        }
    }
}
