/*
 * Sorts FriendData ascending by the chosen key, then reverses the result for descending order.
 * Every comparer falls back to the user id on ties, so equal keys sort by id. kLevel sorts by
 * rank, kRank by card level and kPlayTime by last play time.
 */
using System.Collections;
using System.Collections.Generic;

namespace ellania.Friend
{
	public class FriendSort : BaseSort< FriendData >
	{
		
		public enum SortType : int
		{
			kPlayTime = 0,		// 最終プレイ順
			kLevel,				// ランク順
			kRank,				// レベル順
			kMax
		}
		
		public override List<FriendData> setSort(int in_type, SortOrder in_sort_order, List<FriendData> in_list)
		{
			SortType sort_type = (SortType)in_type;
			// kMax or any unknown value matches no case, so the list keeps its given order and is
			// reversed if descending.
			switch( sort_type )
			{
				case SortType.kLevel:		{	in_list = sortList<_levelComparer>( in_list );		}	break;
				case SortType.kRank:		{	in_list = sortList<_rankComparer>( in_list );		}	break;
				case SortType.kPlayTime:	{	in_list = sortList<_timeComparer>( in_list );		}	break;
			}
			
			if( in_sort_order == SortOrder.Descending )
			{
				// Reversing also flips the tie-break, so friends with equal keys come in
				// descending user id order.
				in_list.Reverse();
			}
			
			return in_list;
		}
		
		private class _baseComparer : IComparer
		{
			public _baseComparer(){}
			public int Compare( object x, object y )
			{
				int result = compare( (FriendData)x, (FriendData)y );
				// A zero from the key comparison falls back to the user id.
				if( result == 0 ) {	result = compareUserId( (FriendData)x, (FriendData)y );	}
				return result;
			}

			protected virtual int compare( FriendData in_x, FriendData in_y ) { return 0; }

			protected int compareUserId( FriendData in_x, FriendData in_y )
			{
				// Subtraction gives the sign directly, e.g. ids 5 and 9 give -4, so the smaller id
				// sorts first.
				return in_x.user_id - in_y.user_id;
			}
			
			/// <summary>
			/// Used for long values, whose difference cannot be returned as an int.
			/// </summary>
			protected int compare64( long in_x, long in_y )
			{
				if( in_x < in_y ) {	return -1;	}
				if( in_x > in_y ) {	return 1;		}
				return 0;
			}
		}
		
		private class _levelComparer	: _baseComparer
		{
			public _levelComparer() : base(){}
			protected override int compare( FriendData in_x, FriendData in_y )
			{
				return in_x.rank - in_y.rank;
			}
		}
		
		private class _rankComparer	: _baseComparer
		{
			public _rankComparer() : base(){}
			protected override int compare( FriendData in_x, FriendData in_y )
			{
				return in_x.card.level - in_y.card.level;
			}
		}
		
		private class _timeComparer : _baseComparer
		{
			public _timeComparer() : base() {}
			protected override int compare( FriendData in_x, FriendData in_y )
			{
				return compare64( in_x.last_time, in_y.last_time );
			}
		}
	}
}
