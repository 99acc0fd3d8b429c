/*
 * Provides a base for list sorters whose setSort overloads return the list unchanged and log a
 * warning unless a subclass overrides them; sortList copies the list to an array, sorts it with a
 * fresh comparer and returns a new list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ellania {
public class BaseSort<ObjectType>
{
	public BaseSort () {}
	public virtual List<ObjectType> setSort(int in_type, List<ObjectType> in_list) {
		Debug.LogWarning("Please succeed and use it. > setSort.");
		return in_list;
	}
	public virtual List<ObjectType> setSort(int in_type, SortOrder in_sort_order, List<ObjectType> in_list) {
		Debug.LogWarning("Please succeed and use it. > setSort.");
		return in_list;
	}
	protected List<ObjectType> sortList<SortType>(List<ObjectType> in_list) where SortType : IComparer, new() {
		ObjectType[] list = in_list.ToArray ();
		// For a class comparer, default is null, so a new instance is created; for a struct
		// comparer, the default value itself is used.
		SortType comparer = default(SortType) == null ? new SortType () : default(SortType);
		Array.Sort (list, comparer);
		List<ObjectType> sort_list = new List<ObjectType> (list);		
		return sort_list;
	}
}
}
