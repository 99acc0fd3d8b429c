/*
 * Runs the gacha scene. It holds the server responses (packs, pickups and the ring shop list) and
 * rebuilds the scrolling list for whichever tab is chosen. createList is the entry point: each
 * branch clears the list, adds banner, gacha, info or ring rows to gasha_list_, and registers
 * their colliders with collider_controller_. Rows that need assets are queued in load_list_, and
 * _loadObjAll loads them one at a time. The lot helpers work out, from a pack's two payment
 * groups, how many draws the player can afford; item views and the popup call them through the
 * singleton. Button, launcher, header and back-key handlers forward to the sub-state FSM or change
 * scene.
 */
using UnityEngine;
using System.Collections;
using ellania.Portal;

namespace ellania.Gasha{

public class GashaMain : SceneMain<GashaMain> {

	[SerializeField] private SubStateController substate_controller_ = null;
	[SerializeField] private GashaAreaList gasha_list_ = null;
	[SerializeField] private ListAnimController list_anim_controller_ = null;
	[SerializeField] private GashaPopup popup_ = null;
	[SerializeField] private TextMesh gasha_point_text_ = null;
	[SerializeField] private GachaExecResponse gasha_exec_response_ = null;
	[SerializeField] private GashaItemController gasha_item_controller_ = null;
	[SerializeField] private CharacterAssetBundleController assetbundle_controller_ = null;
	[SerializeField] private GashaTopTabHolder top_tab_holder_ = null;
	[SerializeField] private GashaRingTabHolder ring_tab_holder_ = null;
	[SerializeField] private InfoSlide slide_object_ = null;
	[SerializeField] private TranslationAnimation point_anim_ = null;
	[SerializeField] private GashaBalloonWindow balloon_window_ = null;
	/// <summary>
	/// Extra length added to the scroll area's content after each list build, just before the
	/// scrollbar is resized to match.
	/// </summary>
	[SerializeField] private float list_adjust_value_ = 0f;
	[SerializeField] private AndroidBackKey android_back_key_ = null;
	[SerializeField] private GameObject cover_collider_ = null;
	[SerializeField] private GashaPopupWindow gasha_popup_window_ = null;

	/// <summary>
	/// Tracks the colliders of the current list rows so they can be switched together. It is
	/// cleared whenever the list is rebuilt or refreshed.
	/// </summary>
	private ColliderEnableController collider_controller_ = new ColliderEnableController();
	private GachaResponse gacha_response_ = null;
	private GachaExecResponse gacha_exec_response_ = null;
	private RingResponse ring_response_ = null;
	private GachaPack gacha_pack_ = null;
	private GashaDef.GashaType gasha_type_;
	private int gasha_count_;
	private bool gasha_any_ = false;
	private ShopItemData item_data_ = null;
	private PlayMakerFSM main_fsm_ = null;
	private int ring_num_ = 0;
	private int gasha_point_ = 0;

	/// <summary>
	/// Rows still waiting for _loadObjAll, which empties the list when done. createList treats a
	/// non-empty list as a load still in progress.
	/// </summary>
	private System.Collections.ArrayList load_list_ = new System.Collections.ArrayList();

	//----------------------------------------public

	public PlayMakerFSM main_fsm { get{ return main_fsm_; } }
	public GachaResponse gacha_response { get{ return gacha_response_; } set{ gacha_response_ = value; } }
	public RingResponse ring_response { get{ return ring_response_; } set{ ring_response_ = value; } }
	public GachaPack gacha_pack { get{ return gacha_pack_; } set{ gacha_pack_ = value; } }
	public GashaDef.GashaType gasha_type { get{ return gasha_type_; } set{ gasha_type_ = value; } }
	public int gasha_count { get{ return gasha_count_; } set{ gasha_count_ = value; } }
	public bool gasha_any { get{ return gasha_any_; } set{ gasha_any_ = value; } }
	public SubStateController substate_controller { get{ return substate_controller_; } }
	public ListAnimController list_anim_controller { get{ return list_anim_controller_; } }
	public GashaPopup popup { get{ return popup_; } }
	public GachaExecResponse gasha_exec_response { get{ return gasha_exec_response_; } set{ gasha_exec_response_ = value; } }
	public GashaAreaList gasha_list{ get{ return gasha_list_; } }
	public ShopItemData item_data{ get{ return item_data_; } set{ item_data_ = value; } }
	public InfoSlide slide_object{ get{ return slide_object_; } }
	public int ring_num{ get{ return ring_num_; } }
	private int gasha_point{ get{ return gasha_point_; } }
	public GashaBalloonWindow balloon_window{ get{ return balloon_window_; } }
	public ColliderEnableController collider_controller{ get{ return collider_controller_; } }
	public GashaItemController gasha_item_controller{ get{ return gasha_item_controller_; } }
	public AndroidBackKey android_back_key{ get{ return android_back_key_; } }
	public CharacterAssetBundleController assetbundle_controller { get{ return assetbundle_controller_; } }
	public GameObject cover_collider{ get{ return cover_collider_; } }
	public GashaPopupWindow gasha_popup_window{ get{ return gasha_popup_window_; } }
	
	/// <summary>
	/// Keeps the ring count in step in four places: this field, the user data, the slot item data
	/// and the header display.
	/// </summary>
	public void setRingNum( int in_ring_num )
	{
		ring_num_ = in_ring_num;

		UserData user_data = GameSystem.instance.game_data.user_data;
		user_data.ring_num = in_ring_num;

		GameSystem.instance.game_data.slot_item_data_.ring_num = in_ring_num;

		HeaderController ctrl = GameSystem.portal_manager._header_ctrl;
		ctrl.SetRing( in_ring_num );
	}

	/// <summary>
	/// Stores the raw point count but displays at most Constants.kMaxGashaPoint. A value above the
	/// cap shows the cap, while gasha_point_ keeps the full number.
	/// </summary>
	public void setGashaPoint( int in_gasha_point )
	{
		gasha_point_ = in_gasha_point;
		int point = (in_gasha_point <= Constants.kMaxGashaPoint) ? in_gasha_point : Constants.kMaxGashaPoint;
		gasha_point_text_.text = point.ToString();
	}

	public void createList( GashaAreaList.ListType list_type )
	{
		// The item controller stays disabled and empty until _loadObjAll finishes. It is
		// re-enabled there only if the build added gacha rows, which only the Top and FriendTicket
		// branches do.
		gasha_item_controller_.enabled = false;
		gasha_item_controller_.item_list.Clear();

		gasha_list_.list_type = list_type;
		// Stops a running _loadObjAll before the rebuild clears load_list_, so the coroutine does
		// not go on iterating or loading rows that are gone. This also stops any other coroutine
		// on this component, such as the slide animation.
		if( load_list_.Count > 0 ){ StopAllCoroutines(); }

		switch( list_type ){
		case GashaAreaList.ListType.Top:
			{
				// Top lists packs of types Rare and Animation, and FriendTicket lists Normal, Raid
				// and Ticket. Both tabs go through the same grouped builder.
				GashaDef.GashaType[] type_list = { GashaDef.GashaType.Rare, GashaDef.GashaType.Animation };
				createGashaList( list_type, gacha_response_.packs, gacha_response_.pickup_list, type_list );
			}
			break;
		// The Ability tab only empties the list.
		case GashaAreaList.ListType.Ability:
			clearList();
			break;
		case GashaAreaList.ListType.FriendTicket:
			{
				GashaDef.GashaType[] type_list = { GashaDef.GashaType.Normal, GashaDef.GashaType.Raid, GashaDef.GashaType.Ticket };
				createGashaList( list_type, gacha_response_.packs, gacha_response_.pickup_list, type_list );
			}
			break;
		case GashaAreaList.ListType.Info:
			createInfoList( list_type, gacha_pack_ );
			break;
		case GashaAreaList.ListType.RingChara:
			createRingCharaList( list_type, ring_response_.list );
			break;
		case GashaAreaList.ListType.RingItem:
			createRingItemList( list_type, ring_response_.list );
			break;
		case GashaAreaList.ListType.RingGasha:
			{
				// The ring gacha tab shows the first pack of type Ring. With no such pack, the old
				// rows are left in place.
				GachaPack pack = searchPackByType( GashaDef.GashaType.Ring );
				if( pack != null ){ createRingGashaList( list_type, pack ); }
			}
			break;
		}

		// Every tab except Info restores a saved scroll position for its list type.
		if( list_type != GashaAreaList.ListType.Info ){ gasha_list_.loadPosition(); }
	}

	/// <summary>
	/// Refreshes the existing rows and re-registers their colliders from area_parent, without
	/// rebuilding them.
	/// </summary>
	public void updateList()
	{
		collider_controller_.clearList();
		gasha_list_.updateList();
		addColliderList( gasha_list_.area_parent.gameObject );
	}

	public void openTopButton()
	{
		top_tab_holder_.open();
	}

	public void closeTopButton()
	{
		top_tab_holder_.close();
	}

	public void openRingButton()
	{
		ring_tab_holder_.open();
	}

	public void closeRingButton()
	{
		ring_tab_holder_.close();
	}

	/// <summary>
	/// Returns the larger draw count of the two payment groups. Each group counts as its multi_num
	/// when affordable and 0 otherwise. Example: group 1 costs 3, 5 are held and g1_multi_num is
	/// 10, while group 2 is unaffordable, so the result is 10.
	/// </summary>
	public int getLotNum( GachaPack in_pack )
	{
		int glot_num = getLotNumG1( in_pack );
		int blot_num = getLotNumG2( in_pack );
		return ( glot_num >= blot_num ) ? glot_num : blot_num;
	}

	/// <summary>
	/// Works like getLotNum, but a group counts only when its type is 2 and its ticket id equals
	/// in_ticket_id; otherwise it adds 0.
	/// </summary>
	public int getLotNumByTicket( GachaPack in_pack, int in_ticket_id )
	{
		int glot_num = 0;
		int blot_num = 0;

		if( in_pack.g1_type == 2 && in_pack.g1_ticket_id == in_ticket_id ){
			glot_num = getLotNumG1( in_pack );
		}

		if( in_pack.g2_type == 2 && in_pack.g2_ticket_id == in_ticket_id ){
			blot_num = getLotNumG2( in_pack );
		}

		return ( glot_num >= blot_num ) ? glot_num : blot_num;
	}

	/// <summary>
	/// Chooses which payment group a draw uses. An affordable group paid with ticket id 7 wins
	/// first, then group 1 if affordable, then group 2. With neither group affordable it still
	/// returns 1.
	/// </summary>
	public int getLotGNo( GachaPack in_pack )
	{
		if( getLotNumByTicket( in_pack, 7 ) > 0 ){
			return ( in_pack.g1_ticket_id == 7 ) ? 1 : 2;
		}

		if( getLotNumG1( in_pack ) > 0 ){ return 1; }
		if( getLotNumG2( in_pack ) > 0 ){ return 2; }

		return 1;
	}

	/// <summary>
	/// Linear search that returns the first pack whose derived type matches, or null when none
	/// does.
	/// </summary>
	public GachaPack searchPackByType( GashaDef.GashaType gasha_type )
	{
		foreach( GachaPack pack in gacha_response_.packs ){
			if( GashaUtility.getGashaType( pack ) == gasha_type ){
				return pack;
			}
		}

		return null;
	}

	/// <summary>
	/// Counts the ring shop entries that are not characters, using the same filter
	/// createRingItemList uses to build rows.
	/// </summary>
	public int getRingItemNum()
	{
		int item_num = 0;
		foreach( ShopItemData data in ring_response_.list ){
			//指輪(ガチャキャラ)は除外
			if( data.shopitem_effect != GameDef.SHOPITEM_EFFECT_CHARACTER ){ ++item_num; }
		}

		return item_num;
	}

	//持っているポイントの取得
	public int getPossessionItemNum( GachaPack in_pack )
	{
		// Reads the group chosen by getLotGNo, so when neither group is affordable the group 1
		// count is returned.
		int g_no = Singleton<GashaMain>.instance.getLotGNo( in_pack );

		int item_num = 0;
		if( g_no == 1 ){
			item_num = getItemNum( in_pack.g1_type, in_pack.g1_ticket_id, in_pack.ticket_num );
		}
		else{
			item_num = getItemNum( in_pack.g2_type, in_pack.g2_ticket_id, in_pack.ticket_num );
		}

		return item_num;
	}

	/// <summary>
	/// Scrolls so the first row of the given type sits at the top. The offset is the sum of the
	/// heights of the rows before it: rows of 200 and 150 ahead of the match give 350. If no row
	/// matches, the scroll position is unchanged.
	/// </summary>
	public void TurnOnGashaItem( GashaDef.GashaType gasha_type )
	{
		float height = 0f;

		foreach( GameObject obj in gasha_list_.gasha_item_list ){
			GashaItem item = obj.GetComponent<GashaItem>();
			if( item.gasha_type == gasha_type ){
				gasha_list_.scroll_area.Value = height;
				return;
			}
			height += item.getHeight();
		}
	}

	/// <summary>
	/// The slide and point animations start in the same frame.
	/// </summary>
	public void startSlideAnim()
	{
		StartCoroutine( _slideAnim() );
	}

	/// <summary>
	/// Each regist call adds the handler once more, so it must be paired with its unregist.
	/// OnDestroy and the scene-change handler both unregister.
	/// </summary>
	public void registLauncherEvent()
	{
		GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
	}

	public void unregistLauncherEvent()
	{
		GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
	}

	public void enableLauncher( bool enable )
	{
		GameSystem.portal_manager._launcher_ctrl.EnablePanel( enable );
	}

	public void registHeaderEvent()
	{
		GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
	}

	public void unregistHeaderEvent()
	{
		GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
	}

	public void registAndroidBackKeyEvent()
	{
		android_back_key_.back += _pushBack;
	}

	public void unregistAndroidBackKeyEvent()
	{
		android_back_key_.back -= _pushBack;
	}

	//----------------------------------------private

	void Awake()
	{
		// Caches this object's FSM and initialises the portal manager during Awake, ahead of
		// Start.
		main_fsm_ = gameObject.GetComponent<PlayMakerFSM>();
		GameSystem.portal_manager.Init();
	}

	// Use this for initialization
	void Start () {
		playBgm( 0 );
	}

	/// <summary>
	/// Detaches from the shared launcher and header so they stop calling into this scene, and
	/// leaves the launcher enabled for whatever comes next.
	/// </summary>
	void OnDestroy()
	{
		unregistLauncherEvent();
		unregistHeaderEvent();
		enableLauncher( true );
	}

	/// <summary>
	/// Builds one banner and one gacha row per group_gacha_id among packs of the wanted types.
	/// Packs that share a group are gathered into that single row.
	/// </summary>
	private void createGashaList( GashaAreaList.ListType list_type, GachaPack[] in_packs, GachaPickup[] pickup_list, GashaDef.GashaType[] gasha_type_list )
	{
		clearList();

		//作成済みグループID登録用リスト
		System.Collections.Generic.List<int> group_id_list = new System.Collections.Generic.List<int>();

		//セッタと登録の二重登録を防ぐ為にはここでやりたい
		foreach( GachaPack in_pack in in_packs ){

			GashaDef.GashaType type = GashaUtility.getGashaType( in_pack );
			bool find_type = false;
			foreach( GashaDef.GashaType target_type in gasha_type_list ){
				if( type == target_type ){
					find_type = true;
					break;
				}
			}

			//作成対象外or作成済み
			if( !find_type || group_id_list.IndexOf( in_pack.group_gacha_id ) >= 0 ){ continue; }

			// The banner takes the first pack met for the group. The gacha row gets every pack of
			// that group plus its pickup character ids.
			GashaBannerItem banner_item = gasha_list_.addItem<GashaBannerItem>( GashaAreaList.ItemType.Banner, in_pack );
			load_list_.Add( banner_item );

			GashaItemData in_item = new GashaItemData();

			extractPack( in_pack.group_gacha_id, in_packs, in_item.pack_ );	
			extractPickup( in_pack.group_gacha_id, pickup_list, in_item.pickup_ );
			// Recording the group id makes later packs of the same group skip the build.
			group_id_list.Add( in_pack.group_gacha_id );

			GashaItem item = gasha_list_.addItem<GashaItem>( GashaAreaList.ItemType.Gasha, in_item );
			load_list_.Add( item );

			gasha_item_controller_.item_list.Add( item );
			addColliderList( item.gameObject );
		}

		// Loading starts only after all rows are queued, since _loadObjAll walks load_list_.
		StartCoroutine( _loadObjAll() );

		gasha_list_.scroll_area.ContentLength += list_adjust_value_;
		gasha_list_.scrollbar_resize.ResizeScrollBar( gasha_list_.scroll_area );

		// init runs on the filled item list while the controller is still disabled.
		gasha_item_controller_.init();
	}

	private void extractPack( int group_id, GachaPack[] in_packs, System.Collections.Generic.List<GachaPack> pack_list )
	{
		foreach( GachaPack pack in in_packs ){
			if( pack.group_gacha_id == group_id ){ pack_list.Add( pack ); }
		}
	}

	/// <summary>
	/// Uses only the first pickup entry for the group. It adds that entry's character ids that are
	/// above zero, so empty slots are skipped.
	/// </summary>
	private void extractPickup( int group_id, GachaPickup[] pickup_list, System.Collections.Generic.List<int> out_pickup )
	{
		foreach( GachaPickup pickup in pickup_list ){
			if( pickup.group_gacha_id == group_id ){
				if( pickup.character_id1 > 0 ){ out_pickup.Add( pickup.character_id1 ); }
				if( pickup.character_id2 > 0 ){ out_pickup.Add( pickup.character_id2 ); }
				if( pickup.character_id3 > 0 ){ out_pickup.Add( pickup.character_id3 ); }
				if( pickup.character_id4 > 0 ){ out_pickup.Add( pickup.character_id4 ); }
				if( pickup.character_id5 > 0 ){ out_pickup.Add( pickup.character_id5 ); }
				return;
			}
		}
	}

	/// <summary>
	/// Lays out a pack's detail page: an explanation header, then one info row per lineup entry of
	/// rarity SR or higher, then a rate footer.
	/// </summary>
	private void createInfoList( GashaAreaList.ListType list_type, GachaPack in_pack )
	{
		clearList();

		GashaExplainData info_explain = new GashaExplainData();
		info_explain.type_ = GashaExplainData.Type.Explain;
		info_explain.index_ = 0;
		info_explain.pack_ = in_pack;
		gasha_list_.addItem<GashaExplainItem>( GashaAreaList.ItemType.Explain, info_explain );

		foreach( GachaLineup item in in_pack.lineup_list ){
			// Lineup entries below GameDef.RARITY_SR get no row.
			if( item.rarity < GameDef.RARITY_SR ){ continue; }
			GashaInfoData in_item = new GashaInfoData();
			in_item.base_id_ = item.id;
			in_item.type_ = GashaInfoData.Type.Info;
			InfomationItem create_item = gasha_list_.addItem<InfomationItem>( GashaAreaList.ItemType.Info, in_item );
			load_list_.Add( create_item );
			addColliderList( create_item.gameObject );
		}

		info_explain = new GashaExplainData();
		info_explain.type_ = GashaExplainData.Type.RateInfo;
		info_explain.pack_ = in_pack;
		gasha_list_.addItem<GashaExplainItem>( GashaAreaList.ItemType.Explain, info_explain );

		gasha_list_.scroll_area.ContentLength += list_adjust_value_;
		gasha_list_.scrollbar_resize.ResizeScrollBar( gasha_list_.scroll_area );

		StartCoroutine( _loadObjAll() );
	}

	/// <summary>
	/// Lists only the ring shop entries with the character effect, each showing its first item's id
	/// and the entry's price.
	/// </summary>
	private void createRingCharaList( GashaAreaList.ListType list_type, ShopItemData[] in_item_list )
	{
		clearList();

		foreach( ShopItemData data in in_item_list ){
			if( data.shopitem_effect != GameDef.SHOPITEM_EFFECT_CHARACTER ){ continue; }

			GashaInfoData in_item = new GashaInfoData();
			// Each entry's item_list must hold at least one item.
			in_item.base_id_ = data.item_list[0].id;
			in_item.type_ = GashaInfoData.Type.RingChara;
			in_item.point_ = data.price;
			in_item.item_data_ = data;
			InfomationItem create_item = gasha_list_.addItem<InfomationItem>( GashaAreaList.ItemType.Info, in_item );
			load_list_.Add( create_item );
			addColliderList( create_item.gameObject );
		}

		gasha_list_.scroll_area.ContentLength += list_adjust_value_;
		gasha_list_.scrollbar_resize.ResizeScrollBar( gasha_list_.scroll_area );

		StartCoroutine( _loadObjAll() );
	}

	/// <summary>
	/// Ring item rows are built straight from the shop data and are not added to load_list_, so no
	/// load coroutine starts for them.
	/// </summary>
	private void createRingItemList( GashaAreaList.ListType list_type, ShopItemData[] in_item_list )
	{
		clearList();

		foreach( ShopItemData data in in_item_list ){
			if( data.shopitem_effect == GameDef.SHOPITEM_EFFECT_CHARACTER ){ continue; }
			GashaRingItem create_item = gasha_list_.addItem<GashaRingItem>( GashaAreaList.ItemType.RingItem, data );
			addColliderList( create_item.gameObject );
		}

		gasha_list_.scroll_area.ContentLength += list_adjust_value_;
		gasha_list_.scrollbar_resize.ResizeScrollBar( gasha_list_.scroll_area );
	}

	private void createRingGashaList( GashaAreaList.ListType list_type, GachaPack in_pack )
	{
		clearList();

		GashaBannerItem banner = gasha_list_.addItem<GashaBannerItem>( GashaAreaList.ItemType.Banner, in_pack );
		load_list_.Add( banner );

		// Only the first lineup entry is shown, so lineup_list must be non-empty. The point price
		// comes from group 1.
		GachaLineup item = in_pack.lineup_list[0];
		GashaInfoData in_item = new GashaInfoData();
		in_item.base_id_ = item.id;
		in_item.type_ = GashaInfoData.Type.RingGasha;
		in_item.point_ = in_pack.g1_point;
		in_item.pack_ = in_pack;
		InfomationItem create_item = gasha_list_.addItem<InfomationItem>( GashaAreaList.ItemType.Info, in_item );
		load_list_.Add( create_item );
		addColliderList( create_item.gameObject );

		gasha_list_.scroll_area.ContentLength += list_adjust_value_;
		gasha_list_.scrollbar_resize.ResizeScrollBar( gasha_list_.scroll_area );

		StartCoroutine( _loadObjAll() );
	}

	//--------------------------

	private void clearList()
	{
		// Empties the rows, the pending load queue and the collider registrations together, so
		// none of them refers to removed rows.
		gasha_list_.clearList();
		load_list_.Clear();
		collider_controller_.clearList();
	}

	private void addColliderList( GameObject in_root_object )
	{
		collider_controller_.addList( in_root_object );
	}

	//--------------------------

	IEnumerator _loadObjAll()
	{
		// Loads the queued rows strictly one after another. After each loadObj it yields frames
		// until AssetBundleManager.IsDone; on a load error it waits three seconds and calls
		// loadObj again until it succeeds. Only then does it call loadTexture for that row.
		foreach( ILoadObj l_item in load_list_ ){
			while( true ){
				l_item.loadObj();
				// The do-while yields at least one frame before IsDone is first checked.
				do{ yield return 0; } while( AssetBundleManager.IsDone == false );
				if( l_item.isLoadError() ){ yield return new WaitForSeconds(3f); }
				if( !l_item.isLoadError() ){ break; }
			}

			l_item.loadTexture();
		}

		load_list_.Clear();
		// Re-enables the item controller that createList turned off, but only when gacha rows
		// exist.
		if( gasha_item_controller_.item_list.Count > 0 ){ gasha_item_controller_.enabled = true; }
		yield return 0;
	}

	IEnumerator _slideAnim()
	{
		slide_object_.play();
		point_anim_.play();
		yield return new WaitForSeconds( 0.05f );
	}

	//--------------------------

	//何回回せるか
	int getLotNumG1( GachaPack in_pack )
	{
		// Group 1 counts only when its type is non-zero and the held amount reaches g1_point. It
		// then returns the whole g1_multi_num; otherwise it returns 0.
		if( in_pack.g1_type != 0 ){
			int item_num = getItemNum( in_pack.g1_type, in_pack.g1_ticket_id, in_pack.ticket_num );
			if( item_num >= in_pack.g1_point ){ return in_pack.g1_multi_num; }
		}
		return 0;
	}

	/// <summary>
	/// Applies the same rule to group 2, using the g2 fields.
	/// </summary>
	int getLotNumG2( GachaPack in_pack )
	{
		if( in_pack.g2_type != 0 ){
			int item_num = getItemNum( in_pack.g2_type, in_pack.g2_ticket_id, in_pack.ticket_num );
			if( item_num >= in_pack.g2_point ){ return in_pack.g2_multi_num; }
		}
		return 0;
	}

	//持っているポイントの取得
	int getItemNum( int point_type, int ticket_id, int ticket_num )
	{
		int item_num = 0;
		// Type 2 picks a count by ticket id: 11, 12 and 13 read the coin and ring counters of
		// gacha_response_, 0 gives 0, and any other id uses the pack's ticket_num. Type 3 reads
		// cp_num from the user data. Every other type gives 0.
		switch( point_type ){
		case 2:
			{
				if( ticket_id == 0 ){ return item_num; }

				switch( ticket_id )
				{
				case 11:
					item_num = gacha_response_.coin_normal_num;
					break;
				case 12:
					item_num = gacha_response_.coin_raid_num;
					break;
				case 13:
					item_num = gacha_response_.ring_num;
					break;
				default:
					item_num = ticket_num;
					break;
				}
			}
			break;
		case 3:
			item_num = GameSystem.instance.game_data.user_data.cp_num;
			break;
		}

		return item_num;
	}

	//---

	private void _pushLauncherButton( string in_scene_name )
	{
		_pushHeaderAndLauncherEvent( in_scene_name );
	}

	private void _pushHeaderButton()
	{
		// The header button uses the strongest finals scene name held by the header controller.
		_pushHeaderAndLauncherEvent( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
	}

	private void _pushHeaderAndLauncherEvent( string in_scene_name )
	{
		// Presses during a fade are ignored. Otherwise input is blocked by disabling the list
		// colliders and raising the cover collider, then the scene change is requested. Both
		// handlers are unregistered so a second press cannot request another change.
		if( !GameSystem.instance.fade.is_fadeing ){
			collider_controller_.setEnable( false );
			cover_collider_.SetActive( true );
			playSe( "select" );
			GameSystem.scene_manager.setScene( in_scene_name, null );
			unregistLauncherEvent();
			unregistHeaderEvent();
		}
	}

	//---

	private void _pushBack()
	{
		playSe( "cancel" );
		// Each push handler plays a sound and sends its named event to whichever sub-state FSM is
		// current, which decides the transition.
		substate_controller_.current_fsm.SendEvent( "Back" );
	}

	private void _pushTop()
	{
		playSe( "select" );
		substate_controller_.current_fsm.SendEvent( "Top" );
	}

	private void _pushAbility()
	{
		playSe( "select" );
		substate_controller_.current_fsm.SendEvent( "Ability" );
	}

	private void _pushFriendTicket()
	{
		playSe( "select" );
		substate_controller_.current_fsm.SendEvent( "FriendTicket" );
	}

	private void _pushRing()
	{
		playSe( "select" );
		substate_controller_.current_fsm.SendEvent( "Ring" );
	}

	private void _pushRingChara()
	{
		playSe( "select" );
		substate_controller_.current_fsm.SendEvent( "RingChara" );
	}

	private void _pushRingItem()
	{
		playSe( "select" );
		substate_controller_.current_fsm.SendEvent( "RingItem" );
	}

	private void _pushRingGasha()
	{
		playSe( "select" );
		substate_controller_.current_fsm.SendEvent( "RingGasha" );
	}
}

}//namespace ellania.Gasha
