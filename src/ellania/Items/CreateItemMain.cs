/*
 * The scene root for the item screen. Awake builds the item list from the row prefab. Start
 * subscribes to the portal's launcher and header buttons and starts the BGM, and OnDestroy removes
 * those handlers. Apart from that, it exposes shared scene objects (list, mask, colliders,
 * buttons, event listener, back key) and shared state (list type, item list, selected item) to the
 * FSM states. select_data is written by ItemsMainState before it sends Select or Descript, and is
 * read by the use popup and the description popup.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania.Portal;

namespace ellania.Items
{
	public class CreateItemMain : SceneMain<CreateItemMain>
	{
		
		/// <summary>
		/// アイテムのマスター.
		/// </summary>
		[SerializeField]
		private	CreateItem				master_object_;

		/// <summary>
		/// アイテムのリスト.
		/// </summary>
		[SerializeField]
		private CreateItemList			item_list_;
		public CreateItemList item_list
		{
			get
			{
				return item_list_;
			}
		}
		
		/// <summary>
		/// アイテムのリストのタイプ.
		/// </summary>
		protected	ListType	list_type_ = ListType.kAPrecover;
		public	ListType	list_type
		{
			get
			{
				return list_type_;
			}
			set
			{
				list_type_ = value;
			}
		}
		
		/// <summary>
		/// The values are explicit, so casting to or from int keeps 0, 1 and 2 stable.
		/// </summary>
		public enum ListType
		{
			kNone			= 0,
			kAPrecover		= 1,
			kBPrecover		= 2,
		}
		
		/// <summary>
		/// アイテムのリスト.
		/// </summary>
		private List< ItemData >	l_item_list_= new List< ItemData >();
		public List< ItemData > l_item_list
		{
			get
			{
				return l_item_list_;
			}
			set
			{
				l_item_list_ = value;
			}
		}
		
		/// <summary>
		/// リスト用のイベントリスナー.
		/// </summary>
		[SerializeField]
		private ItemEventEistner	event_lisnener_ = null;
		public ItemEventEistner event_listenr
		{
			get
			{
				return event_lisnener_;
			}
		}
		
		/// <summary>
		/// Null until ItemsMainState stores a chosen item.
		/// </summary>
		private ItemData	select_data_	= null;
		public ItemData select_data
		{
			get
			{
				return select_data_;
			}
			set
			{
				select_data_ = value;
			}
		}
		
		[SerializeField]
		private	FadeQuad				list_mask_ = null;
		public FadeQuad list_mask
		{
			get
			{
				return list_mask_;
			}
		}
		
		/// <summary>
		/// スクロール用のマスクの当たり判定.
		/// </summary>
		[SerializeField]
		private BoxCollider2D			list_mask_collider_ = null;
		public BoxCollider2D list_mask_collider
		{
			get
			{
				return list_mask_collider_;
			}
			set
			{
				list_mask_collider_ = value;
			}
		}
		
		[SerializeField]
		private BoxCollider2D	popup_collider_ = null;
		public BoxCollider2D popup_collider
		{
			get
			{
				return popup_collider_;
			}
		}
		
		/// <summary>
		/// リスト移動用.
		/// </summary>
		[SerializeField]
		private PointMoveAnimation		move_list_ = null;
		public PointMoveAnimation move_list
		{
			get
			{
				return move_list_;
			}
			set
			{
				move_list_ = value;
			}
		}
		
		/// <summary>
		/// 戻るボタン.
		/// </summary>
		[SerializeField]
		private tk2dUIItem				back_button_ = null;
		public tk2dUIItem back_button
		{
			get
			{
				return back_button_;
			}
		}
		
		[SerializeField]
		private AndroidBackKey			android_back_key_;
		public AndroidBackKey android_back_key
		{
			get
			{
				return android_back_key_;
			}
		}

		/// <summary>
		/// Activated when the scene is left through a portal button.
		/// </summary>
		[SerializeField]
		private	GameObject				guard_collider_;

		private void Awake()
		{
			// The row prefab is handed to the list with CreateItem as the row type.
			item_list_.initialize< CreateItem >( master_object_ );
		}
		
		private void Start()
		{
			GameSystem.portal_manager.Init();
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;

			//	BGM再生
			playBgm( 0 );
		}
		
		/// <summary>
		/// The portal handlers are removed only here, unlike in InviteCodeMain, which also removes
		/// them as soon as the scene changes.
		/// </summary>
		void OnDestroy()
		{
			GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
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
			//	フェード中なら処理しない
			if(GameSystem.instance.fade.is_fadeing == false)
			{
				//	ランチャーとの当たり判定を外す
				GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
				guard_collider_.SetActive( true );
				
				playSe( "select" );
				
				GameSystem.scene_manager.setScene( in_scene_name, null );
				GameSystem.instance.popup_window.Close();
			}
		}
	}
}
