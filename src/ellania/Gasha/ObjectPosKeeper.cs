/*
 * Stores and restores the layout of variable-height scroll blocks. The first init records each
 * object's local position and each window's size, and every later init puts them back. moveObject
 * shifts an inclusive index range and spreadWindow grows one window, so callers must call init
 * before each new layout or the offsets pile up.
 */
using UnityEngine;

namespace ellania.Gasha
{
	/**
	 * スクロールブロックの高調整をするためのやつ。
	 */
	public class ObjectPosKeeper:MonoBehaviour
	{
		[SerializeField]
		GameObject[] object_;
		
		[SerializeField]
		tk2dSlicedSprite[] window_;

		Vector3[] obj_pos_;
		Vector2[] window_size_;
		
		public void init()
		{
			if(obj_pos_ == null)
			{
				obj_pos_ = new Vector3[object_.Length];
				for(int index = 0;index < object_.Length;++index)
				{
					if(object_[index] != null)
					{
						obj_pos_[index] = object_[index].transform.localPosition;
					}
				}
				
				// With no windows, window_size_ stays null; the restore loop then runs zero times
				// and never reads it.
				if(window_.Length > 0)
				{
					window_size_ = new Vector2[window_.Length];
					for(int index = 0;index < window_.Length;++index)
					{
						if(window_[index] != null)
						{
							window_size_[index] = window_[index].dimensions;
						}
					}
				}
			}else{
				for(int index = 0;index < object_.Length;++index)
				{
					if(object_[index] != null)
					{
						object_[index].transform.localPosition = obj_pos_[index];
					}
				}
				
				for(int index = 0;index < window_.Length;++index)
				{
					if(window_[index] != null)
					{
						window_[index].dimensions = window_size_[index];
					}
				}
			}
		}
		
		public void moveObject(int start_index,int end_index,Vector3 plus_pos)
		{
			// Both ends are inclusive: moveObject(1,2,...) moves objects 1 and 2.
			for(int index = start_index;index <= end_index;++index)
			{
				if(object_[index] != null)
				{
					object_[index].transform.localPosition += plus_pos;
				}
			}
		}
		
		public void spreadWindow(int index,Vector2 plus_size)
		{
			window_[index].dimensions += plus_size;
		}
	}
}
