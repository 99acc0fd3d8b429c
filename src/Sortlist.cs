/*
 * Returns a new list holding the input's items sorted by a freshly constructed comparer of type
 * SortType, leaving the input list unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sortlist<ObjectType>
{
	//=====================================================================
	// protected function :
	protected List<ObjectType> sortList<SortType>( List<ObjectType> in_list ) where SortType : System.Collections.IComparer, new()
	{
		// The array copy is what gets sorted; the result is a separate List built from it.
		ObjectType[] list_array = in_list.ToArray();
		SortType check = new SortType();
		System.Array.Sort( list_array, check );

		return new List<ObjectType>( list_array );
	}
}
