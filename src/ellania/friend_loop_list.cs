/*
 * Shows a scrolling list of friends, spawning list items from a PoolManager pool only near the
 * view. Each FriendData gets a fixed slot item_size_ below the previous one. Only slots within the
 * visible area, plus a margin of space_ on each side, have a spawned Transform. Start builds the
 * slots and sets the scroll length. Whenever the content parent moves, Update first despawns items
 * that left the window and then spawns those that entered. current_list_ pairs each such slot with
 * its Transform.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

namespace ellania
{
	public class friend_loop_list : MonoBehaviour
	{
		/// <summary>
		/// A fixed slot for one entry: its y offset under area_parent_ and the data it shows.
		/// </summary>
		private class SpawnObject
		{
			public float position_y = 0.0f;
			public FriendData data = null;
			public SpawnObject( float in_position_y, FriendData in_data )
			{ 
				position_y = in_position_y;
				data = in_data;
			}

			public bool checkData( FriendData in_data )
			{ 
				// Uses reference equality, so the same FriendData listed twice counts as one
				// spawned item.
				return (data == in_data);
			}

			public bool checkPosition( float in_min, float in_max ){
				// Inclusive at both ends.
				return ( in_min <= position_y && position_y <= in_max );
			}
		};
		[SerializeField]
		private Transform master_object_ = null;
		[SerializeField]
		private tk2dUIScrollableArea scroll_area_ = null;
		[SerializeField]
		private Transform area_parent_ = null;
		[SerializeField]
		private float item_size_ = 256;
		[SerializeField]
		private float area_size_ = 600;
		[SerializeField]
		private float space_ = 300;
		[SerializeField]
		private List<FriendData> follower_list_ = null;

		private SpawnPool spawn_pool_ = null;
		private float top_position_ = 0.0f;

		private List<SpawnObject> spawn_object_list_ = new List<SpawnObject>();
		private List<KeyValuePair<SpawnObject,Transform>> current_list_ = new List<KeyValuePair<SpawnObject,Transform>>();

//=====================================================================
//public function :

		public void createList()
		{
			// Slots go downward from 0. With item_size_ 256 and three friends, they sit at 0, -256
			// and -512.
			float object_y = 0.0f;

			for( int i = 0; i < follower_list_.Count;++i )
			{
				spawn_object_list_.Add( new SpawnObject( object_y, follower_list_[i] ) );
				object_y -= item_size_;
			}

			scroll_area_.Value = 0.0f;
			// The content length is the depth of the last slot, 512 in that example, so
			// follower_list_ needs at least one entry.
			scroll_area_.ContentLength = -(spawn_object_list_[spawn_object_list_.Count-1].position_y );

			// The negated parent y is taken as the slot y at the top edge of the view.
			top_position_ = area_parent_.localPosition.y;

			_spawn( -top_position_ );
		}

//=====================================================================
//unity method : 

		void Awake()
		{
			//ぷーる作り出し
			spawn_pool_ = PoolManager.Pools.Create( "list" );
			// Registers master_object_ as the pool's prefab; _spawn asks for it by name.
			spawn_pool_.CreatePrefabPool( new PrefabPool( master_object_ ) );
		}

		void Start()
		{
			createList();
		}


		void Update()
		{
			// An exact comparison: any change in the parent's y triggers one refresh, and a frame
			// with no movement does nothing.
			if( top_position_ != area_parent_.localPosition.y )
			{
				top_position_ = area_parent_.localPosition.y;
				_reflesh( -top_position_ );
				_spawn( -top_position_ );
			}
		}

		//=====================================================================
		//private function :

		private void _reflesh( float in_top_position )
		{
			for( int i = 0; i < current_list_.Count; ++i )
			{
				// Keeps slots between top - area_size_ - space_ and top + space_. With a top of
				// -1000, an area of 600 and a space of 300, slots from -1900 to -700 stay.
				if( !( current_list_[i].Key.checkPosition( ( in_top_position - area_size_) - space_, in_top_position + space_ ) ) )
				{
					spawn_pool_.Despawn( current_list_[i].Value );
					current_list_.RemoveAt(i);
					// Steps back after RemoveAt so the element that shifted into index i is
					// checked too.
					--i;
				}
			}
		}

		private void _spawn( float in_top_position )
		{
			// Starts at the first slot no higher than top + space_, the same upper edge that
			// _reflesh uses.
			int top_index = _getTopIndex( in_top_position );
	
			for( int i = top_index; i < spawn_object_list_.Count;++i )
			{
				// Slots are in descending y, so the first one at or below the lower edge ends the
				// loop.
				if( spawn_object_list_[i].position_y <= (in_top_position - area_size_ ) - space_ )
				{ 
					break;
				}

				// Skips slots that already have a spawned item, matched by their data.
				if( _getCreateCheck( spawn_object_list_[i].data ) )
				{
					continue;
				}

				Transform spawn_object = spawn_pool_.Spawn( master_object_.name );
				spawn_object.parent = area_parent_;
				spawn_object.localPosition = new Vector3( 0, spawn_object_list_[i].position_y, -8 );

				current_list_.Add( new KeyValuePair<SpawnObject,Transform>( spawn_object_list_[i], spawn_object ) );
			}
		}

		private bool _getCreateCheck( FriendData in_data )
		{
			for( int i = 0; i < current_list_.Count; ++i )
			{
				if( current_list_[i].Key.checkData( in_data ) )
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// A linear scan. When every slot is above top + space_, the last index is returned, and
		/// _spawn then tests only that slot.
		/// </summary>
		private int _getTopIndex( float in_object_y )
		{ 
			for( int i = 0; i < spawn_object_list_.Count; ++i )
			{
				if( spawn_object_list_[i].position_y <= in_object_y + space_ )
				{
					return i;
				}
			}

			return ( spawn_object_list_.Count - 1 );
		}
	}
}
