/*
 * Scene singleton for the friend screen that holds the inspector-wired list, popups, text meshes
 * and colliders for the FSM actions and rows to reach. It keeps the list type, which picks follow
 * or follower behaviour, and the current sort type and order, which are stored per list type
 * through CardUtility under a prefix from getSavePrefix. Awake initializes the list with its
 * master row and reads follow limits from the user data; Start subscribes to the portal's launcher
 * and header buttons, and OnDestroy unsubscribes them and saves the sort settings. Either portal
 * button leads to one scene-change routine that ignores input while the global fade is visible or
 * running.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Friend
{
	public class FriendMain : SceneMain<FriendMain>
	{
		[SerializeField]		private FriendItem master_object_ = null;
		[SerializeField]		private FriendList		friend_list_;
		[SerializeField]		private FriendEventListener	event_lisnener_ = null;
		/// <summary>
		/// Indexed by the integer value of FriendSort.SortType: 0 play time, 1 rank, 2 level.
		/// </summary>
		[SerializeField]		private string[] sort_name_ = {"最終プレイ順", "ランク順", "レベル順"};
		[SerializeField]		private FriendPopup friend_popup_ = null;
		[SerializeField]		private FadeQuad list_mask_ = null;
		[SerializeField]		private PointMoveAnimation list_anime_top_ = null;
		[SerializeField]		private ScaleAnimation popup_window_ = null;
		[SerializeField]		private ScaleAnimation profill_window_ = null;
		[SerializeField]		private TextMesh popup_text_ = null;
		[SerializeField]		private TextMesh profill_text_ = null;
		[SerializeField]		private BoxCollider2D block_collider_ = null;
		[SerializeField]		private FriendItem select_friend_data_ = null;
		[SerializeField]		private GameObject popup_obj_ = null;
		[SerializeField]		private InfoSlide slide_object_ = null;
		[SerializeField]		private GameObject guard_collider_ = null;
		[SerializeField]		private TextMesh sort_text_ = null;
		[SerializeField]		private CharacterListSortOrderButton	sort_order_button_ = null;
		[SerializeField]		private AndroidBackKey	android_back_key_ = null;
		
		/// <summary>
		/// Chooses follow or follower behaviour in rows and popups and the prefix used to store
		/// sort settings.
		/// </summary>
		protected ListType list_type_ = ListType.kFollower;
		private FriendSort.SortType	current_sort_;
		private SortOrder			current_sort_order_;
		private FriendData			select_data_;
		private List<FriendData>	l_friend_list_ = new List<FriendData> ();
		private UserData	l_user_data_;
		
		public FriendList friend_list			{	get { return friend_list_; } }
		public FriendEventListener	event_listener	{	get { return event_lisnener_; } }
		public ListType	list_type {
			get { return list_type_; }
			set { list_type_ = value; }
		}
		public FriendSort.SortType current_sort {
			get { return current_sort_; }
			set { current_sort_ = value; }
		}
		public SortOrder current_sort_order {
			get { return current_sort_order_; }
			set { current_sort_order_ = value; }
		}
		public FriendData select_data {
			get { return select_data_; }
			set { select_data_ = value; }
		}
		
		public FriendPopup friend_popup {
			get { return friend_popup_; }
			set { friend_popup_ = value; }
		}
		
		public FadeQuad list_mask {
			get { return list_mask_; }
		}
		
		public PointMoveAnimation list_anime_top {
			get { return list_anime_top_; }
		}
		
		public ScaleAnimation popup_window {
			get { return popup_window_; }
		}
		public ScaleAnimation profill_window {
			get { return profill_window_; }
		}
		
		public TextMesh popup_text {
			get { return popup_text_; }
			set { popup_text_ = value; }
		}
		
		public BoxCollider2D block_collider {
			get { return block_collider_;}
			set { block_collider_ = value; }
		}
		public FriendItem select_friend_data {
			get { return select_friend_data_; }
			set { select_friend_data_ = value; }
		}
		/// <summary>
		/// now_follow_count is raised by EndPopUpState after a successful follow.
		/// </summary>
		public int now_follow_count { get; set; }
		public int max_follow_count { get; set; }
		public int max_follower_count { get; set; }
		public GameObject popup_obj {
			get { return popup_obj_; }
		}
		
		public List<FriendData> l_friend_list {
			get {
			  return l_friend_list_; 
			}
			set {
				l_friend_list_ = value;
			}
		}
		
		public TextMesh profill_text {
			get {
				return profill_text_; 
			}
			set {
				profill_text_ = value;
			}
		}
		
		public InfoSlide slide_object {
			get { return slide_object_; }
		}
		
		public GameObject guard_collider {
			get { return guard_collider_; }
		}
		
		public void setSortText( int in_sort_type ){
			// Only 0 to 2 are valid indexes; kMax or any larger value throws
			// IndexOutOfRangeException.
			sort_text_.text = sort_name_[ in_sort_type ];
		}
		
		public void setSortOrder( SortOrder in_sort_order ){
			sort_order_button_.setSortOrder( in_sort_order );
		}
		
		
		/////////////////////////////
		public void loadSortType() {
			// The prefix keeps separate saved sort settings for the follow and follower lists.
			string prefix = this.getSavePrefix();
			
			this.current_sort_       = (FriendSort.SortType)CardUtility.getSortType ( prefix );
			this.current_sort_order_ = (SortOrder) CardUtility.getSortOrder( prefix );
		}
		
		public void saveSortType() {
			
			string prefix = this.getSavePrefix();
			
			// 保存.
			CardUtility.setSortType ( prefix, (int)this.current_sort_ );
			CardUtility.setSortOrder( prefix, (int)this.current_sort_order_ );
		}
		
		public AndroidBackKey android_back_key{	get{ return android_back_key_; } }
		
		private string getSavePrefix() {
			if ( this.list_type_ == ListType.kFollow ){	return "FriendFollow";	}
			// Any other list type logs an error and yields an empty prefix, so its settings are
			// stored under that empty prefix.
			if ( this.list_type_ == ListType.kFollower ){	return "FriendFollower";	}
			
			Debug.LogError("list_type was not found. " + this.list_type_);
			return string.Empty;
		}
		///////////////////////////
		
		void Awake ()
		{
			// The list must be initialized with the master row before any state creates items in
			// it.
			this.friend_list_.initialize< FriendItem >( this.master_object_ );
			
			l_user_data_ = GameSystem.instance.game_data.user_data;
			max_follow_count = l_user_data_.follow_max;
			// The follower limit is read from the user's follower_num.
			max_follower_count = l_user_data_.follower_num;
		}
		
		void Start()
		{
			GameSystem.portal_manager.Init();
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
			
			// Fades the list mask to fully transparent at scene start.
			list_mask.FadeAlphaTo(0);
			playBgm(0);
		}
		
		void OnDestroy()
		{
			// Unsubscribes the handlers added in Start, so the portal controllers stop calling
			// into this destroyed scene.
			GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
			// Sort choices are saved here, when the scene is torn down.
			saveSortType();
		}
		
		private void _pushLauncherButton( string in_scene_name )
		{
			_pushHeaderAndLauncherEvent( in_scene_name );
		}
		
		private void _pushHeaderButton()
		{
			// The header button always leads to the scene named by the strongest-finals header
			// control.
			_pushHeaderAndLauncherEvent( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
		}
		
		private void _pushHeaderAndLauncherEvent( string in_scene_name )
		{
			// Ignores the press while the fade overlay is visible (alpha above 0) or still
			// running, so a scene change cannot be requested twice.
			if ( GameSystem.instance.fade.color.a > 0 ){	return;	}
			
			if ( !GameSystem.instance.fade.is_fadeing )
			{
				// The guard collider blocks further input while the scene changes.
				guard_collider_.SetActive( true );
				playSe ("select");
				GameSystem.scene_manager.setScene( in_scene_name, null );
				GameSystem.instance.popup_window.Close();
			}
		}
		
	}
}
