/*
 * Sorts battle piece records for a list view. setSort casts the integer to SortType, and for kId
 * it passes the list to the base class sortList with the id comparer; any other value returns the
 * list unchanged. The comparers share a base that casts both objects to BattlepieceData and
 * forwards them to a typed compare.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ellania.BattlePiece
{
	public class BattlePieceSort : BaseSort<BattlepieceData>
	{
		public enum SortType
		{
			kId			= 0,
		}

		public override List<BattlepieceData> setSort ( int in_type, List<BattlepieceData> in_list )
		{
			SortType type = (SortType)in_type;

			switch( type ) {
			case SortType.kId:
				in_list = sortList<_idComparer>(in_list);
				break;
			}

			return in_list;
		}

		/// <summary>
		/// 基本のComparer
		/// </summary>
		private class _baseComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return compare ((BattlepieceData)x, (BattlepieceData)y);
			}

			protected virtual int compare(BattlepieceData in_x, BattlepieceData in_y)
			{
				return 0;
			}
		}
			
		/// <summary>
		/// Id用Comparer
		/// </summary>
		private class _idComparer : _baseComparer
		{
			protected override int compare(BattlepieceData in_x, BattlepieceData in_y)
			{
				// Ascending by battlepiece_id: ids 3 and 7 give -4, so id 3 sorts first.
				return (int)in_x.battlepiece_id - (int)in_y.battlepiece_id;
			}
		}
			
		/// <summary>
		/// レベルComaparer用
		/// </summary>
		private class _levelComparer : _baseComparer
		{
			protected override int compare(BattlepieceData in_x, BattlepieceData in_y)
			{
				// Descending by level: x at level 5 and y at level 2 give 2 - 5 = -3, so level 5
				// sorts first.
				return in_y.level - in_x.level;
			}
		};

	}
}
