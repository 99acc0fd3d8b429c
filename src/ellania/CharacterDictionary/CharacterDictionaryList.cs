/*
 * Lays out a pooled grid of dictionary cells inside a scroll area, spawning only cells near the
 * visible window. createItem sets the content length and spawns from the current scroll offset;
 * Update watches the content parent's y and, whenever it changes, spawns newly reached cells and
 * despawns those outside the margins. item_object_list_ pairs each spawned cell with its data, and
 * names item000, item001 and so on stop a cell spawning twice. initialize must run first to create
 * the pool and that list.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using PathologicalGames;

namespace ellania.CharacterDictionary {
public class CharacterDictionaryList : MonoBehaviour {
	
	[SerializeField]
	private tk2dUIScrollableArea				scroll_area_ = null;
	[SerializeField]
	private Transform							area_parent_ = null;
	private SpawnPool							spawn_pool_ = null;
	private CharacterDictionaryItem				spawn_master_object_;
	
	[SerializeField]
	private int									column_max = 5;
	
	[SerializeField]
	private int									reflesh_upper_ = 240;
	[SerializeField]
	private int									refleah_lower_ = 120;
	
	private List<CharacterDictionaryData> item_list_ = null;
	public List<CharacterDictionaryData> item_list {
		get {
			return item_list_;
		}
	}
	private List<KeyValuePair<CharacterDictionaryData,Transform>> 	item_object_list_ = null;
	private float top_position_ = 0f;

	public void initialize(CharacterDictionaryItem in_master_object)
	{
		spawn_master_object_ = in_master_object;
		
		spawn_pool_ = PathologicalGames.PoolManager.Pools.Create("ItemList");
		spawn_pool_.CreatePrefabPool(new PrefabPool(spawn_master_object_.transform));
		
		item_object_list_ = new List<KeyValuePair<CharacterDictionaryData, Transform>>();
	}
	
	public void createItem( List<CharacterDictionaryData> in_list )
	{
		item_list_ = in_list;
		
		// Rows round up: 11 items at 5 per row make 3 rows, so with a cell height of 120 the
		// content length is 360.
		float contents_length = spawn_master_object_.getHeight() * (int)Math.Ceiling((float)(in_list.Count) / column_max);
		
		scroll_area_.Value = 0f;
		scroll_area_.ContentLength = contents_length;

		top_position_ = - area_parent_.localPosition.y;

		_spawn(top_position_);
	}
	
	public void deleteItemList()
	{
		// item_list is the same list object passed to createItem, so the caller's list is emptied
		// as well.
		item_list.Clear();
		item_object_list_.Clear();
		
		spawn_pool_.DespawnAll();
	}
	
	private void _spawn( float in_top_position )
	{
		float now_area_y = 0;
		float now_area_x = 0;

		for( int i = 0; i < item_list_.Count; i++ ) {
			// D3 pads the index to three digits, giving item007; the name is the identity
			// _checkIdentical looks for.
			string spawn_name = "item"+i.ToString ("D3");

			if(now_area_y <= (in_top_position + spawn_master_object_.getHeight() - reflesh_upper_) && 
			   _checkIdentical(spawn_name) == false)
			{
				// Rows only move downward as i grows, so once a row falls below the lower margin
				// every later one does too and the loop can stop.
				if(now_area_y < (in_top_position - scroll_area_.VisibleAreaLength - refleah_lower_))
				{
					break;
				}
				else
				{
					Transform spawn_object = spawn_pool_.Spawn(spawn_master_object_.name);
					spawn_object.parent = area_parent_;
					spawn_object.name = spawn_name;
					spawn_object.localPosition = new Vector3(now_area_x, now_area_y, -1);
					
					CharacterDictionaryItem item_object = spawn_object.GetComponent<CharacterDictionaryItem>();
					// Pooled cells are blanked first and filled only when the character is
					// obtained, so unobtained entries show dashes.
					item_object.setNoneCharacter();

					if(item_list[i].obtaining_)
					{
						item_object.setItem(item_list[i]);
					}
					
					item_object_list_.Add(new KeyValuePair<CharacterDictionaryData, Transform>(item_list_[i], spawn_object));
				}
			}
			
			now_area_x += spawn_master_object_.getWidth ();
			// After every column_max cells x returns to 0 and y drops one cell height; with 5
			// columns, width 240 and height 120, the sixth cell sits at (0, -120).
			if(((i+1) % column_max) == 0)
			{
				now_area_x = 0;
				now_area_y -= spawn_master_object_.getHeight ();
			}
		}
	}
	private void _reflesh(float in_top_position)
	{
		// Deletions are collected first because removing from item_object_list_ while enumerating
		// it would throw.
		List<KeyValuePair<CharacterDictionaryData, Transform>>	delete_object = new List<KeyValuePair<CharacterDictionaryData, Transform>>();

		foreach( KeyValuePair<CharacterDictionaryData, Transform> iter in item_object_list_ ) {
			// Mirrors _spawn's margins: a cell is despawned when its y exceeds top plus height
			// minus the upper margin, or lies below top minus the visible length minus the lower
			// margin.
			if( (in_top_position + spawn_master_object_.getHeight()) < 
			   (iter.Value.localPosition.y + reflesh_upper_)) {
				delete_object.Add(iter);
			}
			
			if( iter.Value.localPosition.y < (in_top_position - scroll_area_.VisibleAreaLength -
			                                  refleah_lower_)) {
				delete_object.Add(iter);
			}
		}
		
		foreach( KeyValuePair<CharacterDictionaryData, Transform> iter in delete_object ) {
			spawn_pool_.Despawn(iter.Value);
			item_object_list_.Remove(iter);
		}
	}
	private bool _checkIdentical( string in_name )
	{
		// Linear scan, so each _spawn pass compares names once per spawned cell for every
		// candidate item.
		foreach (KeyValuePair<CharacterDictionaryData, Transform> data_list in item_object_list_) {
			if(data_list.Value.name.Equals(in_name))
			{
				return true;
			}
		}

		return false;
	}

	private void Update()
	{
		float now_position = -area_parent_.localPosition.y;
		
		if( top_position_ != now_position) {
			top_position_ = now_position;
			// Spawning runs before the refresh, so cells spawned this frame are checked against
			// the same margins at once.
			_spawn(top_position_);
			_reflesh(top_position_);
		}
	}
}
}
