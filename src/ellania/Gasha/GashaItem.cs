/*
 * Shows one gacha banner: its title sprite, term message, info button, lot buttons and a featured
 * character panel. The panel rotates through the banner's pickup characters. Two GashaCharaItem
 * panels are kept: one is current and visible, while the other is loaded with the next pickup and
 * slid in by its point animation, after which their roles swap. GashaItemController drives this
 * rotation in order: loadObjNext, loadTextureNext, move, and then incCurrentIndex and moveBack
 * once the animations end. The click handlers write the chosen pack, type and count into GashaMain
 * and send a state-machine event.
 */
using UnityEngine;
using System.Collections.Generic;


namespace ellania.Gasha
{
    public class GashaItem : GashaBaseItem, ILoadObj
    {

        [SerializeField]
        private GameObject chara_item_prefab_;
        [SerializeField]
        private Transform chara_root_;
        [SerializeField]
        private GashaLotButtonGroup button_group_one_;
        public GashaLotButtonGroup button_group_one { get { return button_group_one_; } }

        [SerializeField]
        private GashaLotButtonGroup button_group_any_;
        public GashaLotButtonGroup button_group_any { get { return button_group_any_; } }

        [SerializeField]
        private tk2dSprite title_;

        [SerializeField]
        private GameObject info_button_;

        [SerializeField]
        private TextMesh term_message_;

        private GashaItemData item_data_;
        private GashaDef.GashaType gasha_type_;
        public GashaDef.GashaType gasha_type { get { return gasha_type_; } }

        /// <summary>
        /// Lot count for the banner's first pack, cached by setItem and used by the multi-draw
        /// handler.
        /// </summary>
        private int gasha_count_;

        /// <summary>
        /// Exactly two panels, created on the first setItem and reused afterwards.
        /// </summary>
        private List<GashaCharaItem> chara_item_ = new List<GashaCharaItem>();

        /// <summary>
        /// Index into item_data_.pickup_ of the character shown now.
        /// </summary>
        private int current_chara_index_;
        /// <summary>
        /// Which of the two panels is current, either 0 or 1.
        /// </summary>
        private int current_item_index_;

        private int height_ = 0;
        public override int getHeight()
        {
            return height_;
        }

        public override void setItem( object in_item )
        {
            GashaItemData data;
            bool is_init = false;

            // A null argument re-applies the stored item_data_ without resetting the panels, so it
            // needs an earlier non-null call.
            if( in_item != null )
            {
                data = in_item as GashaItemData;
                item_data_ = data;

                is_init = true;

                current_item_index_ = 0;
                if( chara_item_.Count == 0 )
                {
                    for( int i = 0; i < 2; ++i )
                    {
                        GameObject chara_item = Instantiate(chara_item_prefab_) as GameObject;
                        chara_item.transform.parent = chara_root_;
                        chara_item_.Add( chara_item.GetComponent<GashaCharaItem>() );
                    }
                }
                for( int i = 0; i < 2; ++i )
                {
                    GameObject chara_item = chara_item_[i].gameObject;
                    chara_item.transform.localPosition = Vector3.zero;
                    chara_item_[i].anim.enabled = false;
                    // The current panel starts at animation point 0 and the other at point 2. move
                    // sends the next panel to 0 and the current one to 1, and moveBack returns the
                    // next panel to 2.
                    chara_item_[i].anim.current_idx = i==0?0:2;
                    chara_item_[i].anim.resetCurrentdPoint();

                    // Only the first panel is visible after a fresh setup.
                    chara_item_[i].root.SetActive(i==0);

                }
            }else
            {
                data = item_data_;
            }

            // The starting pickup is chosen at random on every setItem: with three pickups, any of
            // them may be shown first. With no pickups, index 0 is kept and the fallback id below
            // is used.
            current_chara_index_ = data.pickup_.Count>0?Random.Range( 0, data.pickup_.Count ):0;

            gasha_type_ = GashaUtility.getGashaType( data.pack_[0] );

            gasha_count_ = Singleton<GashaMain>.instance.getLotNum( data.pack_[0] );

            //天井ガシャ情報
            term_message_.text = data.pack_[0].term_message;

            ComponentEnableController<BoxCollider2D>.setForcedEnableAll(gameObject, true);

            //タイトルを設定
            setTitle( gasha_type_, data.pack_[0] );

            info_button_.SetActive( data.pack_[0].lineup_list != null && data.pack_[0].lineup_list.Length > 0 && data.pack_[0].is_view_lineup != 0 );

            height_ = 535;

            // Fallback character id used when the banner has no pickup characters.
            int base_chara_id = 13100300;
            if( data.pickup_.Count > 0 ) base_chara_id = data.pickup_[current_chara_index_];

            getCurrentCharaItem().setItem( base_chara_id );

            // Normal and Raid banners choose their button group by lot count; all other types
            // choose by how many packs the banner has.
            if( gasha_type_ == GashaDef.GashaType.Normal || gasha_type_ == GashaDef.GashaType.Raid )
            {
                setNormalItem( data );
            }
            else
            {
                setRareItem( data );
            }

            // Here moveBack parks and unloads the second panel, so only the current panel stays
            // loaded.
            moveBack();

            // On a fresh setup the card stays hidden until loadTexture enables it after loading.
            if( is_init ) getCurrentCharaItem().enableCard( false );
        }
        public void loadObj()
        {
            getCurrentCharaItem().loadCard( getCurrentCharaItem().base_id );
        }
        public void loadTexture()
        {
            getCurrentCharaItem().loadCardTexture();
            getCurrentCharaItem().enableCard( true );
        }
        public bool isLoadError()
        {
            return getCurrentCharaItem().isError();
        }
        /// <summary>
        /// Preloads the card for the pickup after the current one into the hidden panel. It does
        /// nothing with fewer than two pickups.
        /// </summary>
        public void loadObjNext()
        {
            int next_index = getNextIndex();
            if( next_index < 0 ) return;

            int base_chara_id = item_data_.pickup_[next_index];
            getNextCharaItem().loadCard( base_chara_id );
        }
        public void loadTextureNext()
        {
            int next_index = getNextIndex();
            if( next_index < 0 ) return;

            getNextCharaItem().loadCardTexture();
        }
        public bool isLoadErrorNext()
        {
            return getNextCharaItem().isError();
        }
        public void enableCard(bool in_enable)
        {
            getCurrentCharaItem().enableCard( in_enable );
        }
        public void enableCardNext( bool in_enable )
        {
            getNextCharaItem().enableCard( in_enable );
        }
        /// <summary>
        /// True while either panel's point animation has not yet reached its end.
        /// </summary>
        public bool isMoving()
        {
            return !getCurrentCharaItem().anim.isEnd()||!getNextCharaItem().anim.isEnd();
        }
        /// <summary>
        /// Shows and fills the next panel, then animates it to the current slot (point 0) while the
        /// current panel moves away to point 1.
        /// </summary>
        public void move()
        {
            int next_index = getNextIndex();
            if( next_index < 0 ) return;

            enableCardNext( true );
            setItemNext();
            getNextCharaItem().anim.setPoint(0);
            getCurrentCharaItem().anim.setPoint( 1 );
        }
        /// <summary>
        /// Releases the hidden panel's card, hides the panel, returns it to point 2, and asks Unity
        /// to unload unused assets.
        /// </summary>
        public void moveBack()
        {
            int next_index = getNextIndex();
            if( next_index < 0 ) return;

            getNextCharaItem().release();
            getNextCharaItem().root.SetActive(false);
            getNextCharaItem().anim.setPoint(2);
            Resources.UnloadUnusedAssets();
        }
        /// <summary>
        /// Used when the rotation is stopped partway through a change; only banners that rotate
        /// hide their current panel.
        /// </summary>
        public void hideCurrent()
        {
            int next_index = getNextIndex();
            if( next_index < 0 ) return;

            getCurrentCharaItem().root.SetActive(false);
        }
        public void setItemNext()
        {
            int next_index = getNextIndex();
            if( next_index < 0 ) return;

            int base_chara_id = item_data_.pickup_[next_index];
            getNextCharaItem().setItem( base_chara_id );
        }
        /// <summary>
        /// Must run after the move animations end. The pickup index advances and the panel index
        /// flips (0 to 1, or 1 to 0), so the panel that slid in becomes current.
        /// </summary>
        public void incCurrentIndex()
        {
            current_chara_index_ = getNextIndex();
            current_item_index_ = (current_item_index_-1)*-1;
        }
        /// <summary>
        /// The next pickup wraps around: with 3 pickups and a current index of 2, it returns 0. A
        /// result of -1 means fewer than two pickups, so there is no rotation.
        /// </summary>
        public int getNextIndex()
        {
            if( item_data_.pickup_.Count < 2 ) return -1;
            return (current_chara_index_ + 1)%item_data_.pickup_.Count;
        }

        public GashaCharaItem getCurrentCharaItem()
        {
            return chara_item_[current_item_index_];
        }

        public GashaCharaItem getNextCharaItem()
        {
            return chara_item_[(current_item_index_ + 1)%2];
        }
        /// <summary>
        /// Releases both panels' cards but keeps the panel objects for reuse.
        /// </summary>
        public override void release()
        {
            foreach( var item in chara_item_ )
            {
                item.release();
            }
        }

        /// <summary>
        /// Disposes both card objects before the base exit logic runs.
        /// </summary>
        protected override void exit()
        {
            foreach( var item in chara_item_ )
            {
                item.dispose();
            }
            base.exit();
        }
        /// <summary>
        /// Types not listed keep the friend title; ticket banners choose their sprite by the first
        /// pack's ticket id.
        /// </summary>
        private void setTitle(GashaDef.GashaType in_gasha_type, GachaPack in_pack )
        {
            string sprite_str = "gasha_name_friend";

            switch( in_gasha_type )
            {
				case GashaDef.GashaType.Rare:
					sprite_str = "gasha_name_rare";
					break;

				case GashaDef.GashaType.Ticket:
					if( in_pack.g1_ticket_id == 8 )
					{
						sprite_str = "gasha_name_rare4";
					}
					else if( in_pack.g1_ticket_id == 9 )
					{
						sprite_str = "gasha_name_rare5";
					}
					else if( in_pack.g1_ticket_id == 50 )
					{
						sprite_str = "gasha_name_silver";
					}
					else
					{
						sprite_str = "gasha_name_ticket";
					}
					break;

				case GashaDef.GashaType.Animation:
					sprite_str = "gasha_name_battle";
					break;

				case GashaDef.GashaType.Raid:
					sprite_str = "gasha_name_chronus";
					break;
            }

            title_.SetSprite( sprite_str );
        }

        /// <summary>
        /// A lot count below two shows the single button group; two or more shows the multi group.
        /// </summary>
        private void setNormalItem(GashaItemData in_item)
        {
            int lot_num = Singleton<GashaMain>.instance.getLotNum( in_item.pack_[0] );

            bool is_one = lot_num < 2;

            button_group_one_.gameObject.SetActive( is_one );
            button_group_any_.gameObject.SetActive( is_one?false:true );

            if(is_one)
            {
                button_group_one_.setItem(in_item.pack_, gasha_type_);
            }else
            {
                button_group_any_.setItem( in_item.pack_, gasha_type_ );
            }
        }

        /// <summary>
        /// Banners that are not Normal or Raid use the multi group only when they have at least two
        /// packs.
        /// </summary>
        private void setRareItem(GashaItemData in_item)
        {
            bool is_one = in_item.pack_.Count < 2;

            button_group_one_.gameObject.SetActive( is_one );
            button_group_any_.gameObject.SetActive( is_one ? false : true );

            if( is_one )
            {
                button_group_one_.setItem(in_item.pack_, gasha_type_);
            }else
            {
                button_group_any_.setItem( in_item.pack_, gasha_type_ );
            }
        }

        // ガシャを引くOnClick
        private void _pushGashaOne()
        {
            Singleton<GashaMain>.instance.playSe("select");
            Singleton<GashaMain>.instance.gacha_pack = item_data_.pack_[ 0 ];
            Singleton<GashaMain>.instance.gasha_type = gasha_type_;
            Singleton<GashaMain>.instance.gasha_count = 1;
            Singleton<GashaMain>.instance.gasha_any = false;
            int lot_num = Singleton<GashaMain>.instance.getLotNum( Singleton<GashaMain>.instance.gacha_pack );
            if( lot_num > 0 )
            {
                Singleton<GashaMain>.instance.substate_controller.current_fsm.SendEvent("Lot");
            }
            else
            {
                Singleton<GashaMain>.instance.substate_controller.current_fsm.SendEvent("ShortageCP");
            }
            Debug.Log("_pushGashaOne");
        }
        private void _pushGashaAny()
        {
            Singleton<GashaMain>.instance.playSe("select");
            // Normal and Raid banners draw several times from the first pack. Other types use the
            // second pack for the multi draw, so pack_ must hold at least two entries.
            int set_index = gasha_type_ == GashaDef.GashaType.Normal||gasha_type_==GashaDef.GashaType.Raid?0:1;
            Singleton<GashaMain>.instance.gacha_pack = item_data_.pack_[ set_index ];
            Singleton<GashaMain>.instance.gasha_type = gasha_type_;
            Singleton<GashaMain>.instance.gasha_count = gasha_count_;
            Singleton<GashaMain>.instance.gasha_any = true;
            int lot_num = Singleton<GashaMain>.instance.getLotNum( Singleton<GashaMain>.instance.gacha_pack );
            // Pack 0 always proceeds to the lot. The second pack needs a positive lot count;
            // otherwise a shortage event is sent.
            if( set_index == 0 || lot_num > 0 )
            {
                Singleton<GashaMain>.instance.substate_controller.current_fsm.SendEvent("Lot");
            }
            else
            {
                Singleton<GashaMain>.instance.substate_controller.current_fsm.SendEvent("ShortageCP");
            }
            Debug.Log("_pushGashaAny");
        }
        // 詳細表示OnClick
        private void _pushInfo()
        {
            Singleton<GashaMain>.instance.playSe("select");
            Debug.Log("_pushInfo");
            Singleton<GashaMain>.instance.gacha_pack = item_data_.pack_[ 0 ];
            Singleton<GashaMain>.instance.gasha_type = gasha_type_;
            // The rotation is stopped before switching to the info state.
            Singleton<GashaMain>.instance.gasha_item_controller.stop();
            Singleton<GashaMain>.instance.substate_controller.current_fsm.SendEvent("Info");
        }
        // 確率表示OnClick
        private void _pushPercent()
        {
            Singleton<GashaMain>.instance.playSe("select");
            Singleton<GashaMain>.instance.balloon_window.Open( item_data_.pack_[0], null, Vector3.zero );
            // Subscribes to the close event; OnPopupWindowClose removes the subscription again
            // when the popup closes.
            Singleton<GashaMain>.instance.balloon_window.on_closed += OnPopupWindowClose;
        }
        
        // 確率表示ポップが閉じた時
        private void OnPopupWindowClose()
        {
            Singleton<GashaMain>.instance.balloon_window.on_closed -= OnPopupWindowClose;
        }

        private void _adoidanceAOTCompileError()
        {
            List<object> list = new List<object>();
        }
    }
}
