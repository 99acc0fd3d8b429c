/*
 * Static helpers for order arrays that run parallel to member arrays: one order id per slot, -1
 * when unset, ids starting at 1. packOrder closes gaps so the used ids run consecutively. The
 * class also converts AI values and sets only the z of a position.
 */
using UnityEngine;

namespace ellania.Tournament.Setting
{
	public static class SettingUtility
	{
		/// 渡してきた順番の並びをちゃんと1から順番に並ぶようにする
		/// すでに1から順番に並んでいたら更新しない
		public static void packOrder(long[] in_member, int[] in_order)
		{
			// memberに所属していない順番を-1にする
			fillOrderNoMember( in_member, in_order );

			// 順番を敷き詰める
			for(int i = 1; i < 6; ++i ){
				// E.g. [3, -1, 1, 5]: 2 is missing and 3 exists, so values above 2 drop to give
				// [2, -1, 1, 4]. At i=3, 4 drops to 3, giving [2, -1, 1, 3]. Only ids 1 to 5 are
				// checked.
				while( !isExistOrder( i, in_order ) && System.Array.Exists( in_order, o => o > i ) ){
					packOrderAfter( i, in_order );
				}
			}
		}

		/// [備考]仕様が変わった
		/// 関係ない、と言われたので作ったが、現在は使われていない
		/// 渡してきた順番に欠損があったら、詰めずにその順番に空きを入れる
		public static void fillOrder(long[] in_member, int[] in_order)
		{
			// 順番が埋まっていたら、次の順番へ
			for(int i = 1; i <= 6; ++i ){
				if( !isExistOrder( i, in_order ) ){
					for( int member_index = 0; member_index < in_order.Length; ++member_index ){
						// Each missing id from 1 to 6 goes to the first slot that has a member but
						// no order.
						if( in_member[member_index] > 0  && in_order[ member_index ] < 0){
							in_order[ member_index ] = i;
							break;
						}
					}
				}
			}
		}

		/// セットされていないキャラを-1にする
		public static void fillOrderNoMember(long[] in_member, int[] in_order)
		{
			for(int i = 0; i < in_order.Length; ++i ){
				//メンバーでなければ

				if(in_member[i] <= 0 ){
					// Slots whose member id is 0 or below lose their order.
					in_order[i] = -1;
				}
			}
		}

		/// 渡した順番IDが入っている順番のindexを返す
		/// 返り値が-1は、対象の順番はセットされていない
		public static int getOrderIndex( int in_order_id, int[] in_order)
		{
			return System.Array.IndexOf( in_order, in_order_id );
		}
		
		/// 渡した順番IDがセットされているかどうか
		public static bool isExistOrder( int in_order_id, int[] in_order)
		{
			return getOrderIndex( in_order_id, in_order) >= 0;
		}

		/// AIのStringからIntに変換する関数
		public static int converAIStringToInt(string in_str)
		{
			int l_dt = 0;
			// TryParse leaves 0 on failure, so an unparsable or null string maps to AI 0.
			int.TryParse(in_str, out l_dt);
			return l_dt;
		}

		/// AIのIntからStringに変換する関数
		public static string converAIIntToString(int in_ai)
		{
			return in_ai.ToString();
		}

		/// Z位置のみ値変更
		public static void setPositionZ( Transform in_transform, float in_pos_z )
		{
			Vector3 l_pos = in_transform.localPosition;
			in_transform.localPosition = new Vector3( l_pos.x, l_pos.y, in_pos_z );
		}

		/// 空白の場所があれば詰める
		private static void packOrderAfter( int in_order_id, int[] in_order)
		{
			for(int index = 0; index < in_order.Length; ++index){
				// Every order above in_order_id drops by one, e.g. with id 2, [4, 1, 3] becomes
				// [3, 1, 2].
				if( in_order_id < in_order[index] ){
					in_order[ index ] -= 1;
				}
			}
		}
	}
}
