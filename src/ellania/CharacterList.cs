/*
 * Builds a scrollable grid of character icons from card data, and spawns pooled icon objects only
 * for the rows near the visible part of the scroll area, despawning icons that drift out of range.
 * CharacterList keeps the ordered entry list and sorts it through comparer subclasses. Each frame
 * it compares the content offset with the last one seen; on a change or a forced refresh it
 * restarts a coroutine that spawns missing icons, starts the icon atlas download once, then culls
 * distant icons. Spawned icons are paired with their entries and named by grid index, so a rescan
 * can skip icons already present. CharacterListHolder is a scene-side base that drives sorting and
 * lock mode, wires the icon tap events, and stores the sort settings per scene between Awake and
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace ellania
{
	public class CharacterList : MonoBehaviour
	{
		/// <summary>
		/// Handlers receive the tapped icon; CharacterListHolder subscribes to both events in Awake
		/// and unsubscribes in OnDestroy.
		/// </summary>
		public delegate void pushIconDelgate( ListCharacterIcon in_icon );
		public pushIconDelgate push_icon_event_  = null ;
		public pushIconDelgate push_long_icon_event_  = null ;

		[SerializeField] private Transform icon_master_object_ = null ;
		[SerializeField] private tk2dUIScrollableArea scroll_area_ = null ;
		[SerializeField] private Menu.ScrollbarResize scrollbar_resize_ = null ;
		[SerializeField] private Transform area_parent_ = null;
		/// <summary>
		/// Grid step in local units: each column moves right by space_x_ and each row moves by
		/// space_y_, so with the negative default, rows stack downward.
		/// </summary>
		[SerializeField] private int space_x_ = 123 ;
		[SerializeField] private int space_y_ = -120 ;
		[SerializeField] private string layer_name_ = "Scroll" ;
		/// <summary>
		/// Icons per row; also divides the entry count when the scroll content is sized.
		/// </summary>
		[SerializeField] private int column_ = 5 ;
		/// <summary>
		/// Number of rows kept spawned beyond the view edges; _spawn and _reflesh both scale
		/// space_y_ by it.
		/// </summary>
		[SerializeField] private int margin_icon_y_ = 3 ;

		private List<ListCharacterData> character_list_ = new List<ListCharacterData>();
		private PathologicalGames.SpawnPool spawn_pool_;
		/// <summary>
		/// Set by sortCharacterList or from outside; the next Update despawns every icon and lays
		/// the grid out again from scratch.
		/// </summary>
		private bool force_update_ = false ;
		/// <summary>
		/// Last view offset handled by Update; starting at -1 makes the first Update differ from a
		/// zero offset, which triggers the first spawn.
		/// </summary>
		private float top_position_ = -1.0f ;
		/// <summary>
		/// Each live icon paired with the entry it shows, in spawn order rather than grid order.
		/// </summary>
		private List<KeyValuePair<ListCharacterData,Transform>> item_object_list_;
		/// <summary>
		/// Guards the atlas download so that it starts once per list instance.
		/// </summary>
		private bool is_downloaded_ = false;
		/// <summary>
		/// One-shot scroll position, applied by the next _setScrollSize and then reset to zero.
		/// </summary>
		private float start_scroll_value_  = 0.0f;

		public List<KeyValuePair<ListCharacterData,Transform>> item_object_list { get { return item_object_list_; } }
		public List<ListCharacterData> character_list { get { return character_list_; } }
		public Transform area_parent { get { return area_parent_; } }

		public bool force_update { set {
				force_update_ = value ;
			}
		}
		public tk2dUIScrollableArea scroll_area { get {
				return scroll_area_;
			}
		}
		public float start_scroll_value { set {
				start_scroll_value_ = value ;
			}
		}

		/// <summary>
		/// Rebuilds the entries from cards of type 0 only, keeping input order, then resizes the
		/// scroll content; icons are not respawned here.
		/// </summary>
		public void createCharacterList( CardData[] in_card_list ) {
			List<CardEntity> card_entity_list = _createCardEntityList( in_card_list , 0 );
			character_list_.Clear() ;
			foreach (var item in card_entity_list) {
				var l_character = new ListCharacterData();
				// Example: friendship level 3 with one ability open gives 1, level 4 with two open
				// gives 2, and level 4 with one open still gives 1; any other mix leaves 0.
				if ( 2 <= item.base_.friendship_level  && item.base_.open_ability_num == 1 ) { l_character.clear_quest_count = 1 ; }
				if ( 4 <= item.base_.friendship_level  && item.base_.open_ability_num == 2 ) { l_character.clear_quest_count = 2 ; }
				
				l_character.card_entity = item ;
				character_list_.Add( l_character );
			}
			_setScrollSize( character_list_ );
		}

		/// <summary>
		/// Linear search that matches the id against each entry's card_id; returns the first match,
		/// or logs and returns null.
		/// </summary>
		public ListCharacterData getCharacter( long in_instance_id ) {
			foreach (var item in character_list_) {
				if ( in_instance_id == item.card_entity.base_.card_id ) {
					return item ;
				}
			}
			Debug.LogWarning( "in_instance_id not found." + in_instance_id );
			return null ;
		}

		/// <summary>
		/// The index is a position in item_object_list_, which is spawn order, not the sorted entry
		/// order.
		/// </summary>
		public ListCharacterIcon getCharacterIcon( int index ) {
			if ( item_object_list_.Count <= index ) {
				return null ;
			}
			return item_object_list_[index].Value.GetComponent<ListCharacterIcon>() ;
		}

		/// <summary>
		/// Passes the stored offset as the coroutine argument; starting the coroutine by name is
		/// what lets stopSpawn stop it by the same name.
		/// </summary>
		public void startSpawn() {
			force_update_ = false ;
			StartCoroutine( "_spawnCoroutine" , top_position_ );
		}

		public void stopSpawn() {
			StopCoroutine( "_spawnCoroutine" );
		}

		public void enablesLockIcon( bool in_enables  ) {
			foreach (var item in character_list_) {
				item.is_lock_icon = in_enables ;
			}
		}

		/// <summary>
		/// Clears entries and live icons together, so the pairs in item_object_list_ never point at
		/// despawned objects.
		/// </summary>
		public void deleteCharacterList() {
			spawn_pool_.DespawnAll();
			character_list_.Clear();
			item_object_list_.Clear();
		}

		/// <summary>
		/// Each case sorts a copy ascending and replaces character_list_; an unlisted type leaves
		/// the order as it is. Spawned icons are not moved, so force_update_ is set at the end to
		/// rebuild the grid.
		/// </summary>
		public void sortCharacterList( IconInfomation in_type , SortOrder in_sort_order , long in_top_instance_id = 0 ) {
			switch ( in_type ) {
			case IconInfomation.Id: character_list_ = _sortCharacterIconList<_idComparer>(character_list_ ); break;
			case IconInfomation.Class: character_list_ = _sortCharacterIconList<_classComparer>(character_list_ ); break;
			case IconInfomation.Level: character_list_ = _sortCharacterIconList<_levelComparer>(character_list_ ); break;
			case IconInfomation.Hp: character_list_ = _sortCharacterIconList<_hpComparer>(character_list_ ); break;
			case IconInfomation.Attack: character_list_ = _sortCharacterIconList<_attackComparer>(character_list_ ); break;
			case IconInfomation.Defense: character_list_ = _sortCharacterIconList<_defenseComparer>(character_list_ ); break;
			case IconInfomation.Recovery: character_list_ = _sortCharacterIconList<_recoveryComparer>(character_list_ ); break;
			case IconInfomation.Cost: character_list_ = _sortCharacterIconList<_costComparer>(character_list_ ); break;
			case IconInfomation.Rarity: character_list_ = _sortCharacterIconList<_rarityComparer>(character_list_ ); break;
			}

			// 降順は逆順にして終了
			if ( in_sort_order == SortOrder.Descending ) {
				character_list_.Reverse();
			}
			// 最上位指定の場合は移動して終了
			if ( 0 < in_top_instance_id ) {
				// Only ids above zero are looked up; the entry is moved to the front after sorting
				// and reversing, so it stays first in both orders.
				var data = getCharacter(in_top_instance_id) ;
				character_list_.Remove( data );
				character_list_.Insert( 0 , data );
			}
			force_update_ = true ;
		}

		// Use this for initialization
		void Awake () {
			// The pool name is fixed, the prefab pool is built from the master icon, and the live
			// list is created here, so the other members rely on Awake having run.
			spawn_pool_ = PathologicalGames.PoolManager.Pools.Create("CharacterList") ;
			spawn_pool_.CreatePrefabPool( new PathologicalGames.PrefabPool( icon_master_object_ ) );
			item_object_list_ = new List<KeyValuePair<ListCharacterData, Transform>>();
		}

		/// <summary>
		/// Wraps each card whose card_type equals the given type, in input order.
		/// </summary>
		private List<CardEntity> _createCardEntityList( CardData[] in_card_list , int in_card_type ) {
			List<CardEntity> card_entity_list = new List<CardEntity>() ;
			foreach (var item in in_card_list) {
				if ( item.card_type == in_card_type ) {
					card_entity_list.Add( new CardEntity( item ) ) ;
				}
			}
			return card_entity_list ;
		}

		/// <summary>
		/// Non-generic IComparer for Array.Sort: the subclass key decides first, and equal keys
		/// fall back to ascending character base_id.
		/// </summary>
		private class _baseComparer : IComparer {
			public int Compare( object x , object y ) {
				int result = compareCard( (ListCharacterData) x , (ListCharacterData) y ) ;
				if ( result == 0 ) {
					result = compareBaseId( (ListCharacterData) x , (ListCharacterData) y ) ;
				}
				return result;
			}
			protected virtual int compareCard( ListCharacterData in_x , ListCharacterData in_y ) { return 0 ; }
			protected int compareBaseId( ListCharacterData in_x , ListCharacterData in_y ) {
				// Plain subtraction gives the sign; for example, base ids 12 and 30 give -18, so
				// 12 sorts first.
				return in_x.card_entity.chara_.base_id - in_y.card_entity.chara_.base_id ;
			}
		}
		private class _idComparer : _baseComparer {
			protected override int compareCard( ListCharacterData in_x , ListCharacterData in_y ) {
				if ( in_x.card_entity.base_.card_id < in_y.card_entity.base_.card_id ) { return -1 ; }
				if ( in_x.card_entity.base_.card_id > in_y.card_entity.base_.card_id ) { return 1 ; }
				return 0 ;
			}
		}
		private class _classComparer : _baseComparer { protected override int compareCard( ListCharacterData in_x , ListCharacterData in_y ) {
			// Orders by job type, then by rarity within a job, before the shared base_id
			// tie-break.
			var result = in_x.card_entity.chara_.job_type - in_y.card_entity.chara_.job_type ;
			if ( result == 0 ) {
				result = in_x.card_entity.chara_.rarity - in_y.card_entity.chara_.rarity ;
			}
			return result ;
		} }
		private class _characteridComparer : _baseComparer { protected override int compareCard( ListCharacterData in_x , ListCharacterData in_y ) { return in_x.card_entity.chara_.base_id - in_y.card_entity.chara_.base_id ; } }
		private class _levelComparer : _baseComparer { protected override int compareCard( ListCharacterData in_x , ListCharacterData in_y ) { return in_x.card_entity.base_.level - in_y.card_entity.base_.level ; } }
		private class _hpComparer : _baseComparer { protected override int compareCard( ListCharacterData in_x , ListCharacterData in_y ) { return in_x.card_entity.base_.hp - in_y.card_entity.base_.hp ; } }
		private class _attackComparer : _baseComparer { protected override int compareCard( ListCharacterData in_x , ListCharacterData in_y ) { return in_x.card_entity.base_.atk - in_y.card_entity.base_.atk ; } }
		private class _defenseComparer : _baseComparer { protected override int compareCard( ListCharacterData in_x , ListCharacterData in_y ) { return in_x.card_entity.base_.def - in_y.card_entity.base_.def ; } }
		private class _recoveryComparer : _baseComparer { protected override int compareCard( ListCharacterData in_x , ListCharacterData in_y ) { return in_x.card_entity.base_.rec - in_y.card_entity.base_.rec ; } }
		private class _costComparer : _baseComparer { protected override int compareCard( ListCharacterData in_x , ListCharacterData in_y ) { return in_x.card_entity.chara_.cost - in_y.card_entity.chara_.cost ; } }
		private class _rarityComparer : _baseComparer { protected override int compareCard( ListCharacterData in_x , ListCharacterData in_y ) { return in_x.card_entity.chara_.rarity - in_y.card_entity.chara_.rarity ; } }

		/// <summary>
		/// Sorts an array copy with a fresh comparer and returns a new list, leaving the input
		/// list's order unchanged.
		/// </summary>
		private List<ListCharacterData> _sortCharacterIconList<SortType>( List<ListCharacterData> in_list ) where SortType : _baseComparer , new() {
			var l_array = in_list.ToArray() ;

			var comparer = new SortType() ;
			Array.Sort( (Array) l_array , (IComparer) comparer ) ;
			var l_sort_list = new List<ListCharacterData>( l_array ) ;

			return l_sort_list ;
		}

		/// <summary>
		/// The row count is floor((count-1)/column_)+1 with integer division; for example, 12
		/// entries over 5 columns give 11/5=2, plus 1 is 3 rows, and |-120×3| = 360. An empty list
		/// gives -1/5=0, so one row.
		/// </summary>
		private void _setScrollSize( List<ListCharacterData> l_list ) {
			scroll_area_.ContentLength = Mathf.Abs( space_y_*(Mathf.Floor((l_list.Count-1)/column_)+1 ) ) ;
			// A pending start position is applied after the length changes, so it is measured
			// against the new content length.
			if ( start_scroll_value_ != 0.0f ) {
				scroll_area_.Value = start_scroll_value_ ;
				start_scroll_value_ = 0.0f ;
			}
			if ( scrollbar_resize_ != null ) {
				scrollbar_resize_.ResizeScrollBar( scroll_area_ );
			}
		}

		/// <summary>
		/// The view offset is the negated local y of the content parent; a change or a forced
		/// refresh restarts spawning from that offset, and a forced refresh first despawns every
		/// icon.
		/// </summary>
		private void Update() {
			float view_center_position = -area_parent_.localPosition.y ;

			if ( (top_position_ != view_center_position) || force_update_ ) {
				top_position_ = view_center_position ;
				stopSpawn() ;
				if ( force_update_ ) {
					spawn_pool_.DespawnAll();
					item_object_list_.Clear();
					force_update_ = false ;
				}
				startSpawn() ;
			}
		}

		/// <summary>
		/// Spawns missing icons, waits a frame, starts the atlas download on the first run, then
		/// culls icons outside the kept band; a restart cancels any step not yet reached.
		/// </summary>
		private IEnumerator _spawnCoroutine( float in_top_position ) {
			_spawn( in_top_position );
			yield return 0;
			if ( ! is_downloaded_ ) {
				IconManager l_icon_manager = GameSystem.instance.icon_manager;
				l_icon_manager.download();
				is_downloaded_ = true ;
			}
			_reflesh( in_top_position );
			yield return 0;
		}
		
		/// <summary>
		/// Walks every entry in grid order, computing its cell position, and spawns only cells
		/// inside the margin around the view offset that are not already live.
		/// </summary>
		private void _spawn( float in_top_position ) {
		
			float l_x = 0 ;
			float l_y = 0 ;
			int l_column = 0 ;

			IconManager l_icon_manager = GameSystem.instance.icon_manager;
			for (int ii=0 ; ii < character_list_.Count ; ii++ ) {
				// The name is the master's runtime type name plus the index in three digits; for
				// example, index 7 ends in 007. _checkIdentical uses this name to skip icons that
				// are already live.
				string l_str = icon_master_object_.GetType().Name + ii.ToString("D3");
				// With the defaults (space_y_ -120, margin 3) and an offset of -360, only rows
				// with y at or below -120 qualify.
				if ( ( l_y <= (in_top_position - space_y_*(margin_icon_y_-1) )) && ( ! _checkIdentical( l_str ) )) {
					// Stops the scan once a row lies more than a row below the visible area, since
					// with a negative space_y_ later rows only go lower; for example, an offset of
					// 0 and a visible length of 600 stop at rows below y -840.
					if ( (l_y - space_y_) < ( in_top_position - scroll_area_.VisibleAreaLength + space_y_ ) ) break ;
					Transform obj = spawn_pool_.Spawn( icon_master_object_.name );
					obj.parent = area_parent_ ;
					obj.name = l_str;
					obj.localPosition = new Vector3( l_x , l_y , 0 );

					ListCharacterIcon icon = obj.GetComponent<ListCharacterIcon>() ;
					// Entries without character data get the empty icon and skip the layer setup
					// and the atlas callback.
					if ( character_list_[ii].card_entity.chara_ != null ) {
						icon.setCharacterData( character_list_[ii] ) ;
						icon.owner = gameObject ;
						if ( 0 < layer_name_.Length ) {
							int layer = LayerMask.NameToLayer( layer_name_ ) ;
							icon.gameObject.layer = layer ;
							ScriptHelper.SetLayerAllChildren( icon.gameObject.transform , layer );
						}
						// The sprite is filled in when the atlas is ready, at once if it is
						// already loaded.
						l_icon_manager.addUpdateCallback( icon.loadCallback );
					} else {
						icon.setNoneCharacterIcon();
					}

					item_object_list_.Add( new KeyValuePair<ListCharacterData, Transform>( character_list_[ii] , obj ));
				}
				// Column and row advance for every entry, spawned or not, so each position stays
				// tied to its index.
				l_column ++ ;
				if ( l_column >= column_ ) {
					l_column = 0 ;
					l_y += space_y_ ;
					l_x = 0 ;
				} else {
					l_x += space_x_ ;
				}
			}
		}

		/// <summary>
		/// Collects the live icons outside the kept band and despawns them afterwards, because
		/// item_object_list_ cannot change while it is being enumerated.
		/// </summary>
		private void _reflesh( float in_top_position ) {
			List<KeyValuePair<ListCharacterData, Transform>> wk_list = new List<KeyValuePair<ListCharacterData, Transform>>();
			// With the defaults, an icon is dropped if its y is above offset+240 or below
			// offset-240 minus the visible length.
			foreach (var item in item_object_list_) {
				// アイコンの上端が表示エリアかチェック
				if (( in_top_position - space_y_*margin_icon_y_) < (item.Value.localPosition.y - space_y_) ) {
					wk_list.Add(item);
				}
				// アイコンの下端が表示エリアかチェック
				if ( ( item.Value.localPosition.y - space_y_ ) < ( in_top_position + space_y_ - scroll_area_.VisibleAreaLength ) ) {
					wk_list.Add(item);
				}
			}
			foreach (var item in wk_list) {
				spawn_pool_.Despawn(item.Value);
				item_object_list_.Remove(item);
			}
		}

		/// <summary>
		/// Linear scan comparing object names, so its cost grows with the number of live icons.
		/// </summary>
		private bool _checkIdentical( string in_name ) {
			foreach (var item in item_object_list_) {
				if ( item.Value.name.Equals( in_name ) ) return true;
			}
			return false;
		}

		/// <summary>
		/// Forwards to the subscribed handler, or logs a warning when none is attached.
		/// </summary>
		private void _pushIcon( ListCharacterIcon in_icon ) {
			if ( null != push_icon_event_ ) {
				push_icon_event_( in_icon );
			} else {
				Debug.LogWarning("push icon event not found...");
			}
		}

		/// <summary>
		/// Same as _pushIcon, for the long-press event.
		/// </summary>
		private void _pushLongIcon( ListCharacterIcon in_icon ) {
			if ( null != push_long_icon_event_ ) {
				push_long_icon_event_( in_icon );
			} else {
				Debug.LogWarning("push long icon event not found...");
			}
		}
	}

	/// <summary>
	/// Base for scene scripts that own a CharacterList: it cycles the sort type and order, toggles
	/// lock mode, and keeps the sort per scene name. Subclasses override the virtual hooks for
	/// taps, lock and back.
	/// </summary>
	[Serializable]
	public class CharacterListHolder<T> : MonoBehaviour where T : SceneMain<T>
	{
		[SerializeField] protected CharacterList character_list_ = null; 
		[SerializeField] protected CharacterListSortButton sort_button_ = null;
		[SerializeField] protected CharacterListSortOrderButton sort_order_button_ = null;
		[SerializeField] protected tk2dSprite lock_button_ = null;
		[SerializeField] protected PlayMakerFSM event_sends_fsm_ = null;
		[SerializeField] protected TranslationAnimation[] trans_anim_list_ = null;

		protected SceneMain<T> se_holder_ ;
		protected bool lock_mode_ = false ;
		protected bool is_longtap_ = false ;
		protected string scene_name_ ;
		protected SortOrder sort_order_ ;
		protected int sort_type_ = 0 ;
		/// <summary>
		/// Index order matches sort_type_ and the label order in CharacterListSortButton, with nine
		/// entries in each.
		/// </summary>
		protected IconInfomation[] sort_list_ = new IconInfomation[]{ IconInfomation.Id,IconInfomation.Class,
			IconInfomation.Level, IconInfomation.Hp, IconInfomation.Attack, IconInfomation.Defense, IconInfomation.Recovery, IconInfomation.Cost, IconInfomation.Rarity } ;
		
		public CharacterList character_list { get { return character_list_; } }

		public int sort_type { get { return sort_type_; } set { sort_type_ = value ; } }

		public void playAnim() {
			if (trans_anim_list_ != null) {
				foreach (var item in trans_anim_list_) {
					item.play() ;
				}
			}
		}
		public void reverseAnim() {
			if (trans_anim_list_ != null) {
				foreach (var item in trans_anim_list_) {
					item.reverse() ;
				}
			}
		}
		/// <summary>
		/// Only the first animation's end state is checked; with no array, it reports finished.
		/// </summary>
		public bool isAnimEnd() {
			if( trans_anim_list_ == null ) return true ;
			return trans_anim_list_[0].isEnd() ;
		}

		public void setSort() {
			_setSort( sort_type_ , sort_order_ );
		}
		public void setLock() {
			_setLock( lock_mode_ );
		}

		protected virtual void _setBack() {
			se_holder_.playSe( "cancel" ) ;
			event_sends_fsm_.SendEvent("Back" );
		}
		
		/// <summary>
		/// Updates the label and the arrow, re-sorts with no top entry, and stamps the chosen key
		/// on every entry; sortCharacterList also sets force_update_, so the grid rebuilds on the
		/// next Update.
		/// </summary>
		protected virtual void _setSort( int in_sort_type , SortOrder in_sort_order ) {
			sort_button_.setSortText( in_sort_type );
			if ( sort_order_button_ != null ) {
				sort_order_button_.setSortOrder( in_sort_order );
			}
			character_list_.sortCharacterList( sort_list_[in_sort_type], in_sort_order, 0 );
			foreach (var item in character_list_.character_list) {
				item.sort_type = sort_list_[in_sort_type];
			}
		}
		
		protected virtual void _setLock( bool in_lock_mode ) {
		}
		
		protected virtual void _pushIconEvent( ListCharacterIcon in_icon ) {
			Debug.LogWarning( "please carry out an override. > CharacterListHolder._pushIconEvent() ;" ) ;
		}
		
		protected virtual void _pushLongIconEvent( ListCharacterIcon in_icon ) {
			Debug.LogWarning( "please carry out an override. > CharacterListHolder._pushLongIconEvent() ;" ) ;
		}
		
		protected void _sort() {
			se_holder_.playSe( "select" );
			// Cycles from 0 through 8 and wraps, so the press after 8 gives 0.
			sort_type_ = ( sort_type_ < ( sort_list_.Length - 1 ) ? sort_type_ + 1 : 0 );
			_setSort( sort_type_ , sort_order_ );
		}
		
		protected void _sort_order() {
			se_holder_.playSe( "select" );
			sort_order_ = ( sort_order_ == SortOrder.Descending ? SortOrder.Ascending : SortOrder.Descending );
			_setSort( sort_type_ , sort_order_ ); 
		}
		
		/// <summary>
		/// Toggles the mode, swaps the button sprite, sets every entry's lock flag, and then calls
		/// the subclass hook.
		/// </summary>
		protected void _lock() {
			lock_mode_ = ( lock_mode_ ? false : true );
			if ( lock_mode_ ) {
				lock_button_.spriteId = lock_button_.GetSpriteIdByName( "button_goback_2" );
			} else {
				lock_button_.spriteId = lock_button_.GetSpriteIdByName( "maseki_BTN_lock0" );
			}

			character_list_.enablesLockIcon( lock_mode_ );
			_setLock( lock_mode_ ) ;
		}
		
		protected void _back() {
			_setBack() ;
		}

		/// <summary>
		/// Subscribes the virtual tap handlers and loads the saved sort type and order keyed by the
		/// loaded scene name; OnDestroy writes them back under the same name.
		/// </summary>
		protected virtual void Awake () {
			character_list_.push_icon_event_ += _pushIconEvent;
			character_list_.push_long_icon_event_ += _pushLongIconEvent;
			scene_name_ = Application.loadedLevelName ;
			sort_type_ = CardUtility.getSortType( scene_name_ ) ;
			sort_order_ = (SortOrder) CardUtility.getSortOrder( scene_name_ ) ;
		}

		protected virtual void OnDestroy() {
			character_list_.push_icon_event_ -= _pushIconEvent;
			character_list_.push_long_icon_event_ -= _pushLongIconEvent;
			CardUtility.setSortType( scene_name_ , sort_type_ ) ;
			CardUtility.setSortOrder( scene_name_ , (int) sort_order_ ) ;
		}

	}

}
