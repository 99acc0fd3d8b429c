/*
 * Static helpers: the current time for the server, a request header dictionary, a display name for
 * a prize, and uppercase hex MD5 digests of strings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace ellania
{
	public static class Utility
	{
		/// <summary>
		/// サーバに送る時間（ms）を取得する
		/// </summary>
		public static long getTime()
		{
			DateTime l_dt1970 = new DateTime(1970, 1, 1);
			
			// Ticks count 100-nanosecond units, so dividing by 10000 gives milliseconds since the
			// Unix epoch; a difference of one second (10,000,000 ticks) becomes 1000.
			return (DateTime.UtcNow.Ticks - l_dt1970.Ticks) / 10000;
		}
		
		/// <summary>
		/// 必ずGetMouseButtonするため
		/// </summary>
		/// <returns></returns>
		public static bool GetMouseButton()
		{
			return Input.GetMouseButton(0);
		}
		
		/// <summary>
		/// ヘッダーデータを作成
		/// </summary>
		/// <returns></returns>
		public static Dictionary<string, string> createHeader()
		{
			Dictionary<string, string> l_headers = new Dictionary<string, string>();
			
			l_headers.Add("Caltavan-Heven", "iOS");
			
			return l_headers;
		}
		
		/// <summary>
		/// 変身データの名前を取る
		/// </summary>
		/// <param name="in_prize_data"></param>
		/// <returns></returns>
		public static string getPrizeDataName(PrizeData in_prize_data)
		{
			string l_name = string.Empty;
			switch (in_prize_data.type)
			{
	        //変身時に Prize.type が 1の場合は、CharacterBase
			case GameDef.PRIZE_TYPE_CHARACTER:
				{
					CharacterBase l_base = GameSystem.master_storage.getCharacter(in_prize_data.id);
					l_name = l_base.name;
				}
				break;
			//変身時に Prize.type が 3の場合は、ItemBase
			case GameDef.PRIZE_TYPE_ITEM:
				{
					ItemBase l_base = GameSystem.master_storage.getItem(in_prize_data.id);
					l_name = l_base.name;
				}
				break;			
			//変身時に Prize.type が 6の場合は、グレン
			case GameDef.PRIZE_TYPE_GOLD:
				l_name = "グレン";
				break;
			//変身時に Prize.type が 4場合は、マリアピース
			case GameDef.PRIZE_TYPE_CP:
				l_name = "マリアピース";
				break;
			default:
				Debug.LogError("想定していないタイプです:"+in_prize_data.type);
				break;
			}
			
			// An unknown type logs an error and still returns the count with an empty name, such
			// as "×5"; a gold prize of 500 gives "グレン×500".
			return l_name + "×" + in_prize_data.num;
		}
		
		/// <summary>
		/// Md5を作る
		/// </summary>
		/// <param name="in_data"></param>
		/// <returns></returns>
		public static string md5(string in_data)
		{
			string ret = string.Empty;
			// Encoding.Default depends on the platform, so non-ASCII input can give different
			// bytes; the result is 32 uppercase hex digits.
			byte[] cryptbyte = MD5.Create().ComputeHash(Encoding.Default.GetBytes(in_data));
			for (int i = 0; i < cryptbyte.Length; i++)
			{
				ret += string.Format("{0:X2}", cryptbyte[i]);
			}
			return ret;
		}

		public static string getLoginSecureID(string login_name)
		{
			string str = string.Empty;
			
			// login_nameだけだとユーザー自身にパラメータ改竄される可能性があるので
			// もう１つの数列を加えて、アプリ内のデータだけがわかる情報にする。
			string addstr = "LOGIN_SALT_PLACEHOLDER";
			// The login name is repeated and a fixed string is appended before hashing; the output
			// has the same 32-digit uppercase hex format as md5.
			byte[] bytes = MD5.Create().ComputeHash(Encoding.Default.GetBytes(login_name + login_name + addstr));
			for(int i=0; i<bytes.Length; i++)
			{
				str += string.Format("{0:X2}", bytes[i]);
			}
			
			return str;
		}
		
		/// <summary>
		/// クリップボードに保存する
		/// </summary>
		/// <param name="in_str"></param>
		public static void setGeneralPasteboard(string in_str)
		{
		}
	}
}
