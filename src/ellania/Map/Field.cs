/*
 * Builds and runs the world-map field for one area. It spawns a PlacePoint for each place from a
 * pooled prefab, adds one fixed shared-quest point, gives quests and popups to those points, and
 * positions the player and camera. It also drives the sequence that reveals newly opened places.
 * loadAssetBundle must run and finish before makeField, because makeField turns the loaded
 * background textures into sprites. Inside makeField the place points must exist before quests,
 * popups and the player position can be looked up by place id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// Groups an area id, a quest id and a place id as public fields.
/// </summary>
public class MapCharacterQuestData
{
    public int area_id_;
    public int quest_id_;
    public int place_id_;
}

namespace ellania.Map
{
    public class Field : MonoBehaviour
    {
        /// <summary>
        /// Reserved place id for the synthetic shared-quest point built in _createPlacePoint. Event
        /// quests are attached to that point, and several methods skip or treat specially any point
        /// with this id.
        /// </summary>
        const int extra_quest_place_id_ = 99;

        //--------------------------------------------------
        // serialize parameter
        //--------------------------------------------------
        [SerializeField]
        private Transform place_master_object_;

        [SerializeField]
        private GameObject popup_master_object_;

        [SerializeField]
        private ScrollAreaCamera scroll_area_camera_;

        [SerializeField]
        private MapPlayerController map_player_contoller_;

        [SerializeField]
        private tk2dSprite[] background_;

        [SerializeField]
        private NextQuestInfomation next_quest_info_;

        [SerializeField]
        private Transform map_scale_;

        /// <summary>
        /// Point placed in the scene and reused as the shared-quest location. It is not spawned
        /// from the pool, and it is appended last to place_point_list_.
        /// </summary>
        [SerializeField]
        private PlacePoint extra_quest_place_point_;

        //--------------------------------------------------
        // private parameter
        //--------------------------------------------------
        private SpawnPool spawn_pool_;
        /// <summary>
        /// Both pools are created in Awake. popup_pool_ serves spawnPopup and is emptied in
        /// OnDestroy.
        /// </summary>
        private SpawnPool popup_pool_;

        private MapData map_data_;

        /// <summary>
        /// Color animations of the backgrounds that were active after sprite setup. They play
        /// forward to fade the map during a reveal and are reversed afterwards.
        /// </summary>
        private List<tk2dSpriteColorAnimation> map_color_list_ = new List<tk2dSpriteColorAnimation>();

        private PlacePoint current_place_point_;
        /// <summary>
        /// Place points of this area in spawn order, with the shared-quest point appended after
        /// them. Lookups by place id walk this list linearly and return the first match.
        /// </summary>
        private List<PlacePoint> place_point_list_= new List<PlacePoint>();
        /// <summary>
        /// Quest data collected across makeField calls. Nothing in this class removes entries, so
        /// each call adds to what is already here.
        /// </summary>
        private List<QuestData> quest_data_list_ = new List<QuestData>();

        private int area_id_;
        private int next_map_area_id_;
        /// <summary>
        /// Place id of the last main-quest point found by _updateFieldInfomation, or 0 when there
        /// is none. _playerSetting uses it as the player's fallback position.
        /// </summary>
        private int next_place_id_ = -1;
        /// <summary>
        /// Set true only when enableEvent has run to its end. playOpenNewPlaceNotice clears it
        /// first, so callers can poll isPlayOpenNewPlaceNotice to learn when the reveal has
        /// finished.
        /// </summary>
        private bool is_play_notice_;
        /// <summary>
        /// Marks that the forward color fade has already played, so later new places in enableEvent
        /// skip it.
        /// </summary>
        private bool is_map_color_fade_;

        /// <summary>
        /// Sprite collection built from the last background texture processed in
        /// _setAssetMapSprite. OnDestroy unloads its textures.
        /// </summary>
        private tk2dSpriteCollectionData collection_data_;
        /// <summary>
        /// Background bundles requested by _loadBackgroundAssetBundle, one for each background
        /// sprite slot. OnDestroy disposes them.
        /// </summary>
        private List<AssetBundleInterface> background_asset_bundle_list_;
        private bool is_load_end_;


        //--------------------------------------------------
        // accessor
        //--------------------------------------------------
        public MapData      map_data           { get { return this.map_data_; } }
        public List<PlacePoint> place_point_list { get { return this.place_point_list_; } }
        public List<QuestData> quest_data_list { get { return this.quest_data_list_; } }
        public NextQuestInfomation next_quest_info { get { return this.next_quest_info_; } }

        public PlacePoint current_place_point {
            get { return this.current_place_point_; }
            set { this.current_place_point_ = value; } }

        public int area_id {
            get { return this.area_id_; }
            set { this.area_id_ = value; }
        }

        public int next_map_area_id {
            get { return this.next_map_area_id_; }
            set { this.next_map_area_id_ = value; }
        }

        public int extra_quest_place_id { get { return extra_quest_place_id_; } }
        public bool is_load_end { get{ return this.is_load_end_; } }

        //--------------------------------------------------
        // instance methods
        //--------------------------------------------------
        // フィールド作成
        public void makeField( MapData in_map_data, QuestData[] in_quest_data_list,
                               MapPlacePopup[] in_popup )
        {
            this.map_data_ = in_map_data;

            // Quests are appended first, so _setQuest and _setExtraQuest see both the earlier
            // entries and the new ones.
            this._AddQuestDataList( in_quest_data_list );
            // Place points must exist before the following steps, because those steps look points
            // up by place id.
            this._createPlacePoint( this.map_data_ );
            // Open non-event quests go to their own place, then open event quests go to the shared
            // point. Both steps work on an array snapshot of the collected list.
            this._setQuest( this.quest_data_list_.ToArray(), this.map_data_.place_data );
            this._setExtraQuest( this.quest_data_list_.ToArray() );
            // Popups are attached first, then their colliders are switched off until the map
            // enables them through setPlacePopupEnable.
            this._setPopup( this.map_data_.place_data, in_popup );
            this._setPlacePopupEnable( false );

            // Computes next_place_id_, which _playerSetting needs as a fallback, so this call must
            // come before it.
            this._updateFieldInfomation();
            this._playerSetting( GameSystem.instance.game_data.player_place_id_ );

            // Needs the background bundles from loadAssetBundle to be loaded. The color animation
            // list is then built only from the backgrounds that this step activated.
            this._setAssetMapSprite();
            this._setMapColorAnimation();

            // Area 2 loads two background textures (see _loadBackgroundAssetBundle) and uses a
            // taller scroll rectangle.
            if( area_id_ == 2 ){
                this.scroll_area_camera_.setRect( new Rect( 0, -700, 76.8f, 1931 ) );
            }
            // The camera target is the player's local position multiplied by the map scale. For
            // example, a player at x 400 with scale 0.5 centers the camera at x 200.
            float l_camera_pos_x = this.map_player_contoller_.gameObject.transform.localPosition.x * this.map_scale_.localScale.x;
            float l_camera_pos_y = this.map_player_contoller_.gameObject.transform.localPosition.y * this.map_scale_.localScale.y;
            Singleton<MapMain>.instance.scroll_area_camera.setTarget( new Vector3( l_camera_pos_x, l_camera_pos_y ) );
        }

        //--------------------------------------------------
        // AssetBundle
        //--------------------------------------------------
        public void loadAssetBundle()
        {
            // Order of steps: release the old character, abort pending loads, register the success
            // and failure callbacks, request the character and the backgrounds, then start loading
            // with the final call.
            this.unloadAssetBundle();

            AssetBundleManager.Abort();
            AssetBundleManager.Load( null, null, this._loadSeccess, this._loadFailed );
            this.map_player_contoller_.setCharacter( GameSystem.instance.game_data.party_leader_character_id_ );

            this._loadBackgroundAssetBundle();

            AssetBundleManager.LoadStorageOrDownloadStart();
        }

        public void unloadAssetBundle()
        {
            // Passes false here, while OnDestroy passes true to the same dispose call.
            this.map_player_contoller_.dispose( false );
        }

        //--------------------------------------------------
        // instance methods
        //--------------------------------------------------
        // エリアの解放
        public void setPlaceOpen( int in_place_id )
        {
            // Enables every point whose id matches. An id with no matching point does nothing.
            foreach( PlacePoint l_place_point in this.place_point_list_ ){
                if( l_place_point.place_data.place_id == in_place_id ){
                    l_place_point.setEnables( true );
                }
            }
        }

        // ボタンの動作可否の設定
        public void setButtonEnables( bool in_enables )
        {
            // A closed place keeps its collider off whatever in_enables says, so only open places
            // can be tapped.
            foreach( PlacePoint l_place_point in this.place_point_list_ ){
                BoxCollider2D l_place_collider = l_place_point.place_collider;
                if( l_place_collider != null ){
                    if( l_place_point.place_data.is_open != 0 ){
                        l_place_collider.enabled = in_enables;
                    } else {
                        l_place_collider.enabled = false;
                    }
                }

                // The shared-quest point is skipped here, so its popup controller is never
                // touched.
                if( l_place_point.place_data.place_id != extra_quest_place_id_ ){

                    // ポップアップのBoxColliderの取得
                    List<PlacePopupObject> l_popup_list = l_place_point.place_popup_controller.place_popup_object_list;
                    foreach( PlacePopupObject l_data in l_popup_list ){
                        BoxCollider2D l_box = l_data.GetComponent<BoxCollider2D>();
                        if( l_box != null ){
                            l_box.enabled = in_enables;
                        }
                    }

                }
            }
        }
        
        public void movePlayer( PlacePoint in_target_point )
        {
            this.map_player_contoller_.setPosition( in_target_point );
        }

        public void setCharacterEnables( bool in_enabled )
        {
            this.map_player_contoller_.setEnable( in_enabled );
        }

        public void playOpenNewPlaceNotice()
        {
            // Cleared before the coroutine starts, so isPlayOpenNewPlaceNotice reports false until
            // the whole reveal, popup included, has finished.
            this.is_play_notice_ = false;
            this.StartCoroutine( this.enableEvent() );
        }

        public bool isPlayOpenNewPlaceNotice()
        {
            return this.is_play_notice_;
        }

        // 次に移動するエリアに展開する
        public void playMoveNextPlacePoint()
        {
            // Picks the last main-quest point in list order. If there is none, null is passed on,
            // and moveCameraEvent logs an error and stops.
            PlacePoint l_place_point = null;
            foreach( PlacePoint l_data in this.place_point_list_ ){
                if( l_data.is_main_quest_place ){
                    l_place_point = l_data;
                }
            }

            this.StartCoroutine( this.moveCameraEvent( l_place_point ) );
        }

        public void setPlacePopupEnable( bool in_enabled )
        {
            this._setPlacePopupEnable( in_enabled );
        }

        public bool isNewPlace(){
            // Only spawned points can report new, because the shared point's is_new is set to 0.
            for( int i = 0; i < this.place_point_list_.Count; ++ i ){
                PlaceData l_place_data = this.place_point_list_[ i ].place_data;
                if( l_place_data.is_new != 0 ){
                    return true;
                }
            }
            return false;
        }

        public bool isExtraQuestPlacePoint()
        {
            // The caller must have assigned current_place_point_ before this is used.
            if( this.current_place_point_.place_data.place_id == extra_quest_place_id_ ){
                return true;
            }else{
                return false;
            }
        }

        public Transform spawnPopup()
        {
            // Spawns by the master object's name, which is the key of the prefab pool created in
            // Awake.
            return this.popup_pool_.Spawn( this.popup_master_object_.name );
        }

        //--------------------------------------------------
        // アニメーション
        //--------------------------------------------------
        //エリア解放時の展開
        IEnumerator enableEvent()
        {
            // Walks the points in list order and reveals only those flagged new. Points that are
            // not new are skipped without waiting any frames.
            foreach( PlacePoint l_data in this.place_point_list_ )
            {

                PlaceData l_place_data = l_data.place_data;
                if( l_place_data.is_new == 0 ){
                    continue;
                }

                yield return null;
                // The camera move runs as its own coroutine and is not awaited, so the color fade
                // and the open effect can start while the camera is still moving.
                this.StartCoroutine( this.moveCameraEvent( l_data ) ); // カメラ移動
                yield return null;
                // Only the first new place starts the forward color fade, and the loop then waits
                // until every background animation has ended.
                if( !this.is_map_color_fade_ ){
                    this._playMapColorAnimation( false );
                    this.is_map_color_fade_ = true;
                    while( true ){
                        if( this._isEndMapColorAnimation() ){
                            break;
                        }
                        yield return null;
                    }
                }
                yield return null;
                // Waits for this point's open effect before moving on, so places open one at a
                // time.
                l_data.playOpenEffect();
                while( true ){
                    if( l_data.isOpenAnimEnd() ){
                        break;
                    }
                    yield return null;
                }

                yield return null;
            }

            // After all places, the color fade is reversed. This also runs when no place was new.
            this._playMapColorAnimation( true );
            while( true ){
                if( this._isEndMapColorAnimation() ){
                    break;
                }
                yield return null;
            }

            yield return null;
            // Waits until the popup is hidden and the screen fade has stopped, then marks the
            // notice as finished.
            this._openPopupWindow();
            while( true ){
                if( this._isClosePopupWindow() ){
                    break;
                }
                yield return null;
            }

            yield return null;
            this.is_play_notice_ = true;
        }

        IEnumerator moveCameraEvent( PlacePoint in_place_point )
        {
            if( in_place_point == null ){
                Debug.LogError( " in_place_point is null " );
                yield break;
            }

            // Uses the same scaling as makeField to turn the point's local position into a camera
            // target.
            float l_camera_pos_x = in_place_point.transform.localPosition.x * this.map_scale_.localScale.x;
            float l_camera_pos_y = in_place_point.transform.localPosition.y * this.map_scale_.localScale.y;

            // Enables the camera so it can perform the automatic move. The coroutine then waits
            // until the camera reports the move has ended, with single-frame yields before and
            // after.
            this.scroll_area_camera_.enabled = true;
            this.scroll_area_camera_.setTargetToMove( new Vector3( l_camera_pos_x, l_camera_pos_y ) );
            yield return null;
            while( true ){
                if( !this.scroll_area_camera_.is_auto_moving ){
                    break;
                }
                yield return null;
            }
            yield return null;
        }

        //--------------------------------------------------
        // MonoBehaviourMethods
        //--------------------------------------------------
        private void Awake()
        {
            // Creates two named pools, each holding one prefab pool keyed by its master object's
            // name. Spawning later uses those names.
            this.spawn_pool_ = PoolManager.Pools.Create( "Place" );
            PrefabPool l_place_pool = new PrefabPool( this.place_master_object_ );
            this.spawn_pool_.CreatePrefabPool( l_place_pool );

            this.popup_pool_ = PoolManager.Pools.Create( "Popup" );
            PrefabPool l_popup_pool = new PrefabPool( this.popup_master_object_.transform );
            this.popup_pool_.CreatePrefabPool( l_popup_pool );
        }

        private void OnDestroy()
        {
            // Bundles are disposed and the list is dropped before popups are despawned, textures
            // are unloaded and the player character is released.
            if( this.background_asset_bundle_list_ != null ){
                for( int i = 0; i < this.background_asset_bundle_list_.Count; ++ i ){
                    this.background_asset_bundle_list_[ i ].Dispose();
                    this.background_asset_bundle_list_[ i ] = null;
                }
                this.background_asset_bundle_list_.Clear();
                this.background_asset_bundle_list_ = null;
            }

            this.popup_pool_.DespawnAll();

            if( this.collection_data_ != null ){
                this.collection_data_.UnloadTextures();
            }

            this.map_player_contoller_.dispose( true );
        }

        //--------------------------------------------------
        // private
        //--------------------------------------------------
        // PlacePointの作成
        private void _createPlacePoint( MapData in_map_data )
        {
            MapData l_map_data = in_map_data;

            // The area check compares the map data's area with area_id_, and its result is the
            // same for every place. So either all places are spawned or none are.
            foreach( PlaceData l_data in l_map_data.place_data ){
                if( l_map_data.area_id == this.area_id_ ){
                    PlacePoint l_place_point = null;
                    Transform l_place_transform = null;

                    l_place_transform = this.spawn_pool_.Spawn(
                        this.place_master_object_.name );
                    // Spawned points are parented to the field and take its local scale.
                    l_place_transform.parent = this.transform;
                    l_place_transform.localScale = this.transform.localScale;
                    l_place_point = l_place_transform.gameObject.GetComponent<PlacePoint>();
                    l_place_point.setPlaceData( l_data );
                    this.place_point_list_.Add( l_place_point );
                }
            }

            // The shared-quest point gets a synthetic PlaceData that is not new and is open, so
            // setButtonEnables leaves its collider usable.
            PlaceData l_place_data = new PlaceData();
            l_place_data.place_id = extra_quest_place_id_;
            l_place_data.name = "共通クエスト";
            l_place_data.is_new = 0;
            l_place_data.is_open = 1;
            this.extra_quest_place_point_.setPlaceData( l_place_data );
            this.place_point_list_.Add( this.extra_quest_place_point_ );
        }

        private void _AddQuestDataList( QuestData[] in_quest_data_list )
        {
            foreach( QuestData l_data in in_quest_data_list ){
                this.quest_data_list_.Add( l_data );
            }
        }

        private PlacePoint _getPlacePoint( int in_place_id )
        {
            // Linear search in list order. Returns the first match, or logs an error and returns
            // null when the id is absent.
            foreach( PlacePoint l_data in  this.place_point_list_ ){
                if( l_data.place_data.place_id == in_place_id ){
                    return l_data;
                }
            }
            Debug.LogError( "not found. > place id : " + in_place_id );
            return null;
        }

        // クエストの配置
        private void _setQuest( QuestData[] in_quest_data_list, PlaceData[] in_place_data_list )
        {
            // Every place is checked against every quest, so the cost grows with places times
            // quests. A quest whose place id is not among the map's places is not placed anywhere.
            foreach( PlaceData l_place_data in  in_place_data_list ){
                foreach( QuestData l_quest_data in in_quest_data_list ){

                    if( l_quest_data.place_id != l_place_data.place_id ){
                        continue;
                    }
                    // Event quests go to the extra quest point in _setExtraQuest, not to their
                    // own place.
                    if( l_quest_data.type == GameDef.QUEST_TYPE_EVENT ){
                        continue;
                    }
                    // Closed quests (is_open 0) are left out.
                    if( l_quest_data.is_open != 0 ){
                        Debug.Log( "quest name:" + l_quest_data.name );
                        PlacePoint l_place_point = this._getPlacePoint( l_place_data.place_id );
                        l_place_point.quest_data_list.Add( l_quest_data );
                    }
                }
            }
        }

        private void _setExtraQuest( QuestData[] in_quest_data_list )
        {
            // An open event quest is added to the shared point whatever its place_id.
            foreach( QuestData l_data in in_quest_data_list ){
                if( l_data.type != GameDef.QUEST_TYPE_EVENT ){
                    continue;
                }

                if( l_data.is_open != 0 ){
                
                    PlacePoint l_place_point = this.extra_quest_place_point_;
                    l_place_point.quest_data_list.Add( l_data );
                }
            }
        }

        //--------------------------------------------------
        // AssetBundle
        //--------------------------------------------------
        private void _loadBackgroundAssetBundle()
        {
            // Builds each path from the area id. For example, area 3 requests
            // world/event_map_3.png, while area 2 requests the _0 and _1 variants for two
            // background slots.
            List<AssetBundleInterface> l_list = new List<AssetBundleInterface>();
            if( area_id_ == 2 ){
                l_list.Add( AssetBundleLoader2.Load( "world/" + "event_map_" + this.area_id_.ToString() + "_0" + ".png"  ) );
                l_list.Add( AssetBundleLoader2.Load( "world/" + "event_map_" + this.area_id_.ToString() + "_1" + ".png"  ) );
            } else {
                l_list.Add( AssetBundleLoader2.Load( "world/" + "event_map_" + this.area_id_.ToString() + ".png"  ) );
            }
            this.background_asset_bundle_list_ = l_list;
        }

        private void _setAssetMapSprite()
        {
            int l_index = 0;
            // Each bundle fills the background slot with the same index, so background_ must have
            // at least as many slots as there are bundles.
            foreach( AssetBundleInterface l_data in this.background_asset_bundle_list_ ){

                Texture2D l_texture = l_data.mainAsset as Texture2D;

                // Builds the collection at one pixel per meter with the anchor at the texture
                // center. For example, a 2048 by 1024 texture is anchored at 1024, 512.
                this.collection_data_ = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(
                   l_texture,
                   tk2dSpriteCollectionSize.PixelsPerMeter( 1.0f ),
                   new Rect( 0, 0, l_texture.width, l_texture.height ),
                   new Vector2( l_texture.width * 0.5f, l_texture.height * 0.5f )
                );

                this.collection_data_.transform.parent = this.background_[ l_index ].gameObject.transform;
                this.collection_data_.transform.localPosition = Vector3.zero;
    
                background_[ l_index ].SetSprite( this.collection_data_, 0 );
                // Activating the slot is what lets _setMapColorAnimation include it.
                background_[ l_index ].gameObject.SetActive( true );

                ++ l_index;
            }
        }

        private void _loadSeccess()
        {
        }

        private void _loadFailed()
        {
            // A failed load sends the Error event to the map's main state machine. The success
            // callback does nothing.
            Singleton<MapMain>.instance.main_fsm.SendEvent( "Error" );
        }

        //--------------------------------------------------
        // SetData
        //--------------------------------------------------
        private void _setPopup( PlaceData[] in_place_data_list, MapPlacePopup[] in_popup )
        {
            Debug.Log( ("_setPopup:" + in_popup.Length) );

            // A popup whose place id has no point is logged and skipped. Each matched point
            // receives the popup data and then has setPopupPlaceOpen called.
            foreach( MapPlacePopup l_data in in_popup ){
                PlacePoint l_place_point = this._getPlacePoint( l_data.place_id );
                if( l_place_point == null ){
                    Debug.LogError( "ポップアップに指定されたマップポイントが見つからない." );        
                    continue;
                }
                l_place_point.place_popup_controller.addPlacePopupData( l_data, l_place_point );
                l_place_point.setPopupPlaceOpen();
            }

            // Starts another load, with no callbacks, after the popups are added, so its outcome
            // is not reported back here.
            AssetBundleManager.Load( null, null, null, null );
            AssetBundleManager.LoadStorageOrDownloadStart();
        }

        private void _setPlacePopupEnable( bool in_enabled )
        {
            foreach( PlacePoint l_data in  this.place_point_list_ ){
                // Returns instead of continuing at the shared point. Because that point is
                // appended last, every spawned point has already been handled by then.
                if( l_data.place_data.place_id == extra_quest_place_id_ ){
                    return;
                }
                l_data.place_popup_controller.setColliderEnable( in_enabled );
            }
        }

        private void _setMapColorAnimation()
        {
            for( int i = 0; i < this.background_.Length; ++ i ){
                // Only backgrounds left active by _setAssetMapSprite are collected, so slots that
                // were not filled do not animate.
                tk2dSpriteColorAnimation l_anim = this.background_[ i ].gameObject.GetComponent<tk2dSpriteColorAnimation>();
                if( this.background_[ i ].gameObject.activeSelf == true ){
                    this.map_color_list_.Add( l_anim );
                }
            }
        }

        private void _playMapColorAnimation( bool in_is_reverse )
        {
            foreach( tk2dSpriteColorAnimation l_anim in this.map_color_list_ ){
                if( in_is_reverse ){
                    l_anim.reverse();
                } else {
                    l_anim.play();
                }
            }
        }

        private bool _isEndMapColorAnimation()
        {
            // Returns true when every animation has ended, and also when the list is empty.
            foreach( tk2dSpriteColorAnimation l_anim in this.map_color_list_ ){
                if( !l_anim.isEnd() ){
                    return false;
                }
            }
            return true;
        }
        
        //--------------------------------------------------
        // Utility
        //--------------------------------------------------
        // フィールドの情報取得
        private void _updateFieldInfomation()
        {
            // Reset to 0 so that a map with no main-quest point gives _playerSetting its fallback.
            // If several points are main-quest places, the last one in list order wins.
            this.next_place_id_ = 0;
            foreach( PlacePoint l_point in this.place_point_list_ ){
                // Each point refreshes its quest information before its main-quest flag is read.
                l_point.setQuestInfomation();
                if( l_point.is_main_quest_place ){
                    this.next_place_id_ = l_point.place_data.place_id;
                }
            }
        }

        // プレイヤーの設定
        private void _playerSetting( int in_place_id )
        {
            // A saved place id of 0 falls back to the main-quest place, and otherwise to place 1.
            // For example, a saved 0 with the main quest at place 4 puts the player on place 4.
            if( in_place_id == 0 ){
                if( this.next_place_id_ > 0 ){
                    in_place_id = this.next_place_id_;
                } else {
                    in_place_id = 1;
                }
            }
            PlacePoint l_point = this._getPlacePoint( in_place_id );

            this.map_player_contoller_.setPosition( l_point );
        }

        //-----------------------------
        //  open popup
        //-----------------------------
        void _openPopupWindow()
        {
            // The back-key handler added here is removed in _pushOkCallBack, which both the OK
            // button and the back key reach.
            Singleton<MapMain>.instance.android_back_key.back += _pushBackKey;
            Singleton<MapMain>.instance.scene_fade.FadeAlphaTo( Constants.kPopupFadeAlpha );
            string l_message = "新しいエリアが開放されました!!";

            List< KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> l_button_list =
                new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();

            l_button_list.Add(
                new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK,
                                                                                            this._pushOkCallBack ) );

            Singleton<MapMain>.instance.map_popup_window_custom.openPopupWindow(
                MapPopupWindowCustom.WindowType.ReleaseNewPlacePoint, string.Empty,
                l_message, l_button_list  );
        }

        void _pushOkCallBack( tk2dButton in_source )
        {
            // Also called from _pushBackKey with a null source. It undoes the back-key hook and
            // the fade set up in _openPopupWindow.
            Singleton<MapMain>.instance.android_back_key.back -= _pushBackKey;
            Singleton<MapMain>.instance.scene_fade.FadeAlphaTo( 0.0f );
            Singleton<MapMain>.instance.playSe( "select" );
        }

        void _pushBackKey()
        {
            this._pushOkCallBack( null );
            // After the same cleanup as OK, the back-key path closes the window explicitly.
            Singleton<MapMain>.instance.map_popup_window_custom.Close();
        }

        bool _isClosePopupWindow()
        {
            // Both conditions must hold: the window is hidden and the fade has finished. Only then
            // can enableEvent end.
            if( !Singleton<MapMain>.instance.map_popup_window_custom.gameObject.activeSelf &&
                !Singleton<MapMain>.instance.scene_fade.is_fading ){
                return true;
            }
            return false;
        }
    }
}
