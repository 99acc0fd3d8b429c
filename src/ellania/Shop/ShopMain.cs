/*
 * Scene controller for the shop and the shared hub for its PlayMaker states. It owns the main FSM,
 * the item list, the popup texts, colliders, animations and the back-key handler. It also carries
 * the current selection between states: list_type, shop_id_, select_data, extention_num and the
 * item buffer. Menu buttons set the selection and send their state names as FSM events, and the
 * states read and write these members as they enter and exit. Awake wires up the buttons, the list
 * and the launcher and header events, and OnDestroy removes those event handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Shop
{
	public class ShopMain : SceneMain<ShopMain>
	{
		#region 変数
			[SerializeField]
			private ShopList_Item shop_list_item_;

			[SerializeField]
			private GameObject item_list_obejct_;
			
			[SerializeField]
			private GameObject popup_num_object_;
			
			[SerializeField]
			private GameObject final_popup_object_;
			
			[SerializeField]
			private FadeQuad list_fade_;
			
			[SerializeField]
			private ShopPopUpData popup_data_;

			[SerializeField]
			private tk2dSprite back_button_;

			[SerializeField]
			private PointMoveAnimation list_anime_top_;

			[SerializeField]
			private BoxCollider2D block_collider_;
			
			[SerializeField]
			private ShopItem shop_item_object_;
			
			[SerializeField]
			private ShopItemEventListner event_lisnener_;
			
			/// <summary>
			/// Current list type. ShopButton sets it, and the extension states read it to pick
			/// their messages and to decide which limit to raise.
			/// </summary>
			private ShopList    shop_type_;
			
			public ShopPopUpData popup_data
			{
				get{ return popup_data_; }
				set{ popup_data_ = value; }
			}
		
			public tk2dSprite back_button
			{
				get{ return back_button_; }
			}
			
			public ShopList list_type
			{
				set{ shop_type_ = value; }
				get{ return shop_type_; }
			}
			
			public MessageList popup_type
			{
				get{ return popup_type_; }
				set{ popup_type_ = value; }
			}
			
			public inputType current_input_type
			{
				get{ return current_input_type_; }
			}
			
			public ShopItemEventListner event_listener
			{
				get{ return event_lisnener_; }
			}
			
			/// <summary>
			/// Menu button entries. Awake copies each next_state_name_ into its ShopButton, and
			/// setButton_Eneble and setMove_Animation act on every entry.
			/// </summary>
			[SerializeField]
			private List<ShopButtonData> button_object_;

			public global::ShopItemData select_data
			{
				get{ return select_data_; }
				set{ select_data_ = value; }
			}
			
			public CpProductData select_maria_data
			{
				get{ return select_maria_; }
				set{ select_maria_ = value; }
			}
			
			public string next_scene_name
			{
				get{ return next_scene_name_; }
			}
			
			[SerializeField]
			private GameObject guard_collider_;
			
			[SerializeField]
			private AndroidBackKey android_back_key_;
			
			[SerializeField]
			private BoxCollider2D popup_collider_;
			
			[SerializeField]
			private PlayMakerFSM main_fsm_;

			/// <summary>
			/// Input-blocking collider that setHitMaskEnable raises while server requests run.
			/// </summary>
			[SerializeField]
			private BoxCollider2D hitmask_;
		#endregion
		
		/// <summary>
		/// Inspector entry that pairs a menu button with the FSM event name it sends, along with
		/// its collider and its move animation.
		/// </summary>
		[System.Serializable]
		public class ShopButtonData
		{
			public string next_state_name_ = string.Empty;
			public ShopButton shop_button;
			public int shopitem_id;
			public BoxCollider2D button_colider_;
			public PointMoveAnimation button_move_;
		}
		
		public PlayMakerFSM main_fsm 
		{
			 get { return main_fsm_;  }
		}

		public ShopList_Item shop_list_item
		{
			get { return shop_list_item_; }
		}
		
		public GameObject item_list_obejct
		{
			get { return item_list_obejct_; }
		}
		
		public GameObject popup_num_object
		{
			get { return popup_num_object_; }
		}

		public GameObject final_popup_object
		{
			get { return final_popup_object_; }
			set{ final_popup_object_ = value; }
		}

		public FadeQuad list_fade
		{
			get{ return list_fade_; }
		}

		public PointMoveAnimation list_anime_top
		{
			get { return list_anime_top_; }
		}

		public GameObject guard_collider
		{
			get { return guard_collider_; }
		}

		public BoxCollider2D block_collider
		{
			get{ return block_collider_; }
			set{ block_collider_ = value; }
		}
		
		/// <summary>
		/// Turns every menu button collider on or off; ShopItemMainState disables them while the
		/// item list is shown.
		/// </summary>
		public void setButton_Eneble( bool in_eneble )
		{
			foreach( var _button_data in button_object_ )
			{
				_button_data.button_colider_.enabled = in_eneble;
			}
		}
		
		/// <summary>
		/// Moves every menu button animation to the same point index.
		/// </summary>
		public void setMove_Animation( int in_move_point )
		{
			foreach( var _button_data in button_object_ )
			{
				_button_data.button_move_.setPoint( in_move_point );
			}
		}
		
		#region メンバ変数
			/// <summary>
			/// Shared item buffer. ItemConectionState appends to it and rebuilds the list from it,
			/// and ShopItemMainState and ShopItemFinalState clear it on exit.
			/// </summary>
			private List<global::ShopItemData>  l_item_list_ = new List<global::ShopItemData>();			
			public  List<global::ShopItemData>  l_item_list
			{
						set{ l_item_list_ = value; }
				get         {  return l_item_list_; }
			}	

			private List<CpProductData> l_maria_list_ = new List<CpProductData>();			
			public  List<CpProductData> l_maria_list
			{
						set{ l_maria_list_ = value; }
				get         {  return l_maria_list_; }
			}
			
			
			private global::ShopItemData		select_data_  = null;
			private CpProductData		select_maria_ = null;
			private inputType			current_input_type_;
			private MessageList 		popup_type_;	
			private string				next_scene_name_ = string.Empty;
		#endregion

		
		#region プロパティ
		
			public BoxCollider2D popup_collider
			{
				get{ return popup_collider_; }
			}
			
			public AndroidBackKey android_back_key
			{
				get{ return android_back_key_; }
			}

			/// <summary>
			/// Limit before extension; ExtentionPopUpState displays both this value and this value
			/// plus 5.
			/// </summary>
			public int base_extention
			{
				set;
				get;
			}
			
			public int rimit_exception
			{
				set;
				get;
			}
			
			/// <summary>
			/// New limit taken from the extension response and shown by ExtentionFinalState.
			/// </summary>
			public int extention_num
			{
				set;
				get;
			}
			
			/// <summary>
			/// Shop item id chosen by ShopButton and sent in the extension request.
			/// </summary>
			public int shop_id_
			{
				set;
				get;
			}
			
			public int maria_peace_num_
			{
				set;
				get;
			}

			public int limit_accounting_
			{
				set;
				get;
			}

			public int l_platform_
			{
				set;
				get;
			}
			
			public int l_store_
			{
				set;
				get;
			}

			public void setHitMaskEnable( bool in_enable )
			{
				hitmask_.enabled = in_enable;
			}
		#endregion

		public void platform_check_()
		{
			l_platform_ = 2;
			l_store_    = 2;
		}


		void Awake()
		{
			GameSystem.portal_manager.Init();
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
			
			// Each ShopButton sends these copied names as its FSM event, so they are set here
			// before any button can be pushed.
			foreach( var shop_button_data in button_object_ )
			{
				shop_button_data.shop_button.state_name = shop_button_data.next_state_name_;
			}
			
			// Rows are created using shop_item_object_ as the template.
			shop_list_item_.initialize<ShopItem>(shop_item_object_);
			// The block collider starts off; the final popup states turn it on and off.
			block_collider.enabled = false;
			playBgm(0);
		}
		
		private void _pushLauncherButton( string in_scene_name )
		{
			_pushHeaderAndLauncherEvent( in_scene_name );
		}
		
		private void _pushHeaderButton()
		{
			_pushHeaderAndLauncherEvent( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
		}
		
		private void _pushHeaderAndLauncherEvent( string in_scene_name )
		{
			// Ignores the push while the screen fade is still visible or running. Once the scene
			// change starts, the guard collider blocks further touches.
			if( GameSystem.instance.fade.color.a > 0 ){ return; }
			
			if( ! GameSystem.instance.fade.is_fadeing )
			{
				guard_collider_.SetActive( true );
				playSe("select");
				GameSystem.scene_manager.setScene( in_scene_name );

				// Any open popup is closed as the scene change starts.
				GameSystem.instance.popup_window.Close();
			}
		}
		
		/// <summary>
		/// Removes the handlers added in Awake so the launcher and header no longer call into this
		/// object after it is destroyed.
		/// </summary>
		void OnDestroy()
		{
			GameSystem.portal_manager._launcher_ctrl._push_event	   -= _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event   -= _pushHeaderButton;
		}

		/// <summary>
		/// Sends the same events, with the same sounds, as ExtentionPopUpState's YES and NO
		/// buttons.
		/// </summary>
		private void _push_buy()
		{
			playSe("dicide");	
			main_fsm_.SendEvent("Buy");

		}
		
		private void _push_cancel()
		{
			playSe("cancel");
			main_fsm_.SendEvent("Cancel");
		}
	}
}
