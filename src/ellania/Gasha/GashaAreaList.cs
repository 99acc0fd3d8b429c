/*
 * Builds a vertically stacked, scrollable list of pooled item prefabs. Awake makes a spawn pool
 * named after the GameObject and registers one prefab per master entry. addItem spawns the prefab
 * for an ItemType, places it below the earlier items and grows the scroll content by its height.
 * clearList releases and despawns everything and restarts the stack at zero. Scroll positions are
 * kept per ListType in save_position_, keyed by list_type_ unless a type is passed.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using ellania.Menu;

namespace ellania.Gasha
{
public class GashaAreaList : MonoBehaviour
{
	public enum ListType
	{
		None = -1,
		Top,
		Ability,
		FriendTicket,
		Info,
		RingChara,
		RingItem,
		RingGasha,
		Max,
	}
	
	public enum ItemType
	{
		Gasha,
		Info,
		RingItem,
		Banner,
		Explain,
		Max
	}

	[System.Serializable]
	class SpawmObject
	{
		public ItemType		type;
		
		public Transform	item;
	}

	[SerializeField]
	tk2dUIScrollableArea 	scroll_area_;

	[SerializeField]
	ScrollbarResize 		scrollbar_resize_;

	[SerializeField]
	Transform 				area_parent_;

	[SerializeField]
	private List<SpawmObject>			master_object_;

	SpawnPool 				spawn_pool_;
	ListType				list_type_ 	= ListType.None;
	/// <summary>
	/// One slot per ListType from Top to RingGasha; None is -1, so list_type_ must be set before
	/// the no-argument save or load calls.
	/// </summary>
	float[]					save_position_ 			= new float[(int)(ListType.Max)];
	int		 				height_;	// 面倒だから自分で計算しちゃう
	float 					default_visible_length_;
	
	List<GameObject>		gasha_item_list_ = new List<GameObject>();

	public tk2dUIScrollableArea scroll_area { get { return scroll_area_; } }
	public ScrollbarResize scrollbar_resize { get { return scrollbar_resize_; } }
	public Transform area_parent { get { return area_parent_; } }
	public float[] save_position { get { return save_position_; } }

	public ListType list_type { get { return list_type_; } set { list_type_ = value; } }
	public float default_visible_length { get { return default_visible_length_; } }
	public List<GameObject> gasha_item_list { get { return gasha_item_list_; } }
	
	void Awake()
	{
		spawn_pool_ = PoolManager.Pools.Create( "spawnpool_" + gameObject.name );
		foreach (var spawn in master_object_)
		{
			spawn_pool_.CreatePrefabPool( new PrefabPool( spawn.item.transform ) );
		}
		// vertialが0から始まらないことがある
		default_visible_length_ = scroll_area_.VisibleAreaLength;
	}
	
	public void clearList()
	{
		
		var l_item_list = area_parent_.GetComponentsInChildren<GashaBaseItem>();
		foreach( var item in l_item_list )
		{
			// Release runs before DespawnAll, while the items are still active children that
			// GetComponentsInChildren can find.
			item.release();
		}
		Resources.UnloadUnusedAssets();
		
		
		height_ = 0;
		// gasha_item_list_ is emptied here, so it only holds items spawned since the last clear.
		gasha_item_list_.Clear();
		spawn_pool_.DespawnAll();
	}
	
	public T addItem<T>( ItemType in_spawn_type, object in_object ) where T : BaseItem<object>
	{
		Transform item_transform = spawn_pool_.Spawn( _getTransform( in_spawn_type ).name );
		item_transform.parent = area_parent_;
		// Items grow downward: with two items of height 171, the second sits at y = -171 and
		// ContentLength becomes 342.
		item_transform.localPosition = new Vector3( 0, -height_, 0 );
		
		T item = item_transform.GetComponent<T>();
		item.setItem( in_object );
		
		height_ += item.getHeight();
		scroll_area_.ContentLength = height_;
		
		scrollbar_resize_.ResizeScrollBar( scroll_area_ );

		if (in_spawn_type == ItemType.Gasha) 
		{
			gasha_item_list_.Add( item_transform.gameObject );
		}
		
		return item;
	}

	public void updateList()
	{
		var item_list = area_parent_.GetComponentsInChildren<BaseItem<object>>();
		foreach( var item in item_list )
		{
			item.setItem( null );
		}
	}
	
	/// <summary>
	/// Returns the first master entry with a matching type; for an unregistered type it logs and
	/// returns null, and addItem then cannot spawn.
	/// </summary>
	Transform _getTransform( ItemType in_type )
	{
		foreach( var spawn_info in master_object_ )
		{
			if (spawn_info.type == in_type)
			{
				return spawn_info.item.transform;
			}
		}
		
		Debug.LogError( "The object which isn't registered." );
		return null;
	}
	
	public void savePosition()
	{
		savePosition( list_type_ );
	}
	
	public void savePosition( ListType in_type )
	{
		save_position_[(int)in_type] = scroll_area_.Value;
	}
	
	public void loadPosition()
	{
		loadPosition( list_type_ );
	}
	
	public void loadPosition( ListType in_type )
	{
		scroll_area_.Value = save_position_[(int)in_type];
	}
}
}
