/*
 * Turns values from a decoded reply dictionary into fields passed by ref, with scalar, array and
 * jagged-array readers for most numeric types and array readers for DateTime. Each reader checks
 * for the key, then hands each value to a _Core method; the shown ones call ToString and the
 * matching TryParse. A failed conversion writes the type's default and appends "convert error "
 * plus the key or indexed name to the shared StringBuilder, so one pass collects every bad value.
 * A missing key gives zero for scalars and null for arrays. ParseClass_ServerWebResponse applies
 * these readers to a response's header fields.
 */
using UnityEngine;
using System;
using System.Text;
using System.Globalization;
using System.Collections.Generic;

using ServerWebAccessManager_ErrorMessageHandler = ServerWebAccessManager.ErrorMessageHandler;

// サーバー通信用レスポンスパーサー
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// 引数名が StName_Array となる sbyte[][] を呼び出すときのショートカット. (ゲッター・セッターが必要な場合はこれを使用できない.)
	/// </summary>
	public static void ParseSbyteMultiArray( Dictionary<string, object> dictionary, string stName, ref sbyte[][] fieldSbyteArray, ref StringBuilder stringBuilder )
	{

		// Rows are sized one by one from their own inner lists, so [[1,2],[3]] becomes a jagged
		// array with rows of length 2 and 1.
		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			fieldSbyteArray = new sbyte[ array.Count ] [];
			int i = 0;
			// The foreach cast needs each row to be a List<object>; a row of any other type throws
			// InvalidCastException, which this method does not catch.
			foreach ( List<object> innerList in array ) {
				fieldSbyteArray[i] = new sbyte[ ( (List<object>)( array[i] ) ).Count ];
				int j = 0;
				foreach ( object item in innerList ) {
					// Error names carry both indices: stName "grid" at i 1, j 0 is passed on as
					// "grid[1][0]".
					ParseSbyte_Core( item, stName + "[" + i + "][" + j + "]", ref fieldSbyteArray[i][j], ref stringBuilder );
					j++;
				}
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldSbyteArray = null;
		}
	}
	private static void ParseShort_Core( object item, string stName, ref short fieldShort, ref StringBuilder stringBuilder )
	{
		// A present but null value throws NullReferenceException from ToString. Otherwise
		// Int16.TryParse reads the text with the current culture and integer style, so "40000"
		// (above 32767) and "1.5" both fail: the out write leaves fieldShort at 0 and one line
		// naming stName is appended.
		if ( Int16.TryParse( item.ToString(), out fieldShort ) == false ) {
			stringBuilder.AppendLine( "convert error " + stName);
		}
	}
	public static void ParseShort( Dictionary<string, object> dictionary, string stName, ref short fieldShort , ref StringBuilder stringBuilder)
	{
		// A present key always overwrites the caller's old value. Whether the key is absent or its
		// value fails to convert, the field ends up 0; only the StringBuilder, which gains a line
		// in the second case, tells the two apart.
		if ( dictionary.ContainsKey( stName ) == true )
		{
			ParseShort_Core( dictionary[ stName ], stName, ref fieldShort, ref stringBuilder );
		}
		else {
			// 何も無いならゼロしておく
			fieldShort = 0;
		}
	}
	public static void ParseShortArray( Dictionary<string, object> dictionary, string stName, ref short[] fieldShortArray , ref StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey( stName ) == true ) {
			// The value must be a List<object>; a scalar under this key throws
			// InvalidCastException here instead of being logged.
			List<object> array = (List<object>)( dictionary[ stName ] );
			fieldShortArray = new short[ array.Count ];
			int i = 0;
			foreach ( object item in array ) {
				// Elements are named by position, so a bad third item of "ids" is reported as
				// "ids[2]", and the loop goes on to the next item.
				ParseShort_Core( item, stName + "[" + i + "]", ref fieldShortArray[i], ref stringBuilder );
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldShortArray = null;
		}
	}
	/// <summary>
	/// 引数名が StName_Array となる short[][] を呼び出すときのショートカット. (ゲッター・セッターが必要な場合はこれを使用できない.)
	/// </summary>
	public static void ParseShortMultiArray( Dictionary<string, object> dictionary, string stName, ref short[][] fieldShortArray, ref StringBuilder stringBuilder )
	{

		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			// The outer array starts with null rows; each row is filled in only when the loop
			// reaches its inner list.
			fieldShortArray = new short[ array.Count ] [];
			int i = 0;
			foreach ( List<object> innerList in array ) {
				// The row length comes from array[i], which is the same list innerList walks because
				// i advances once per row.
				fieldShortArray[i] = new short[ ( array[i] as List<object> ).Count ];
				int j = 0;
				foreach ( object item in innerList ) {
					ParseShort_Core( item, stName + "[" + i + "][" + j + "]", ref fieldShortArray[i][j], ref stringBuilder );
					j++;
				}
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldShortArray = null;
		}
	}
	private static void ParseInt_Core( object item, string stName, ref int fieldInt, ref StringBuilder stringBuilder )
	{
		// Int32 range applies: "3000000000" overflows, so fieldInt becomes 0 and the error line
		// names stName.
		if ( Int32.TryParse( item.ToString(), out fieldInt ) == false ) {
			stringBuilder.AppendLine( "convert error " + stName);
		}
	}
	public static void ParseInt( Dictionary<string, object> dictionary, string stName, ref int fieldInt , ref StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey( stName ) == true )
		{
			ParseInt_Core( dictionary[ stName ], stName, ref fieldInt, ref stringBuilder );
		}
		else {
			// 何も無いならゼロしておく
			fieldInt = 0;
		}
	}
	public static void ParseIntArray( Dictionary<string, object> dictionary, string stName, ref int[] fieldIntArray , ref StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			// An empty list yields a zero-length array, not null, so a caller can tell an empty
			// array from a missing key.
			fieldIntArray = new int[ array.Count ];
			int i = 0;
			foreach ( object item in array ) {
				// Each slot is written through ref, so a failed element leaves 0 in the result
				// while later elements are still parsed.
				ParseInt_Core( item, stName + "[" + i + "]", ref fieldIntArray[i], ref stringBuilder );
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldIntArray = null;
		}
	}
	/// <summary>
	/// 引数名が StName_Array となる int[][] を呼び出すときのショートカット. (ゲッター・セッターが必要な場合はこれを使用できない.)
	/// </summary>
	public static void ParseIntMultiArray( Dictionary<string, object> dictionary, string stName, ref int[][] fieldIntArray, ref StringBuilder stringBuilder )
	{

		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			// [] gives a zero-length outer array, and [[]] gives one row of length zero.
			fieldIntArray = new int[ array.Count ] [];
			int i = 0;
			foreach ( List<object> innerList in array ) {
				fieldIntArray[i] = new int[ ( array[i] as List<object> ).Count ];
				int j = 0;
				foreach ( object item in innerList ) {
					// The inner index j restarts at 0 for every row, so rows of 2 and 1 items are
					// named "m[0][0]", "m[0][1]", "m[1][0]".
					ParseInt_Core( item, stName + "[" + i + "][" + j + "]", ref fieldIntArray[i][j], ref stringBuilder );
					j++;
				}
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldIntArray = null;
		}
	}
	/// <summary>
	/// Int64 takes values up to 9223372036854775807, so numbers that overflow ParseInt_Core still
	/// parse here.
	/// </summary>
	private static void ParseLong_Core( object item, string stName, ref long fieldLong, ref StringBuilder stringBuilder )
	{
		if ( Int64.TryParse( item.ToString(), out fieldLong ) == false ) {
			stringBuilder.AppendLine( "convert error " + stName);
		}
	}
	public static void ParseLong( Dictionary<string, object> dictionary, string stName, ref long fieldLong , ref StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey( stName ) == true )
		{
			ParseLong_Core( dictionary[ stName ], stName, ref fieldLong, ref stringBuilder );
		}
		else {
			// 何も無いならゼロしておく
			fieldLong = 0;
		}
	}
	public static void ParseLongArray( Dictionary<string, object> dictionary, string stName, ref long[] fieldLongArray , ref StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			fieldLongArray = new long[ array.Count ];
			int i = 0;
			foreach ( object item in array ) {
				// A long element that fails, such as "12abc", leaves 0 at its index and logs
				// "name[index]".
				ParseLong_Core( item, stName + "[" + i + "]", ref fieldLongArray[i], ref stringBuilder );
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldLongArray = null;
		}
	}
	/// <summary>
	/// 引数名が StName_Array となる long[][] を呼び出すときのショートカット. (ゲッター・セッターが必要な場合はこれを使用できない.)
	/// </summary>
	public static void ParseLongMultiArray( Dictionary<string, object> dictionary, string stName, ref long[][] fieldLongArray, ref StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			fieldLongArray = new long[ array.Count ] [];
			int i = 0;
			foreach ( List<object> innerList in array ) {
				// Rows may have different lengths; nothing here forces a rectangular shape, so
				// [[1],[2,3]] keeps rows of 1 and 2.
				fieldLongArray[i] = new long[ ( array[i] as List<object> ).Count ];
				int j = 0;
				foreach ( object item in innerList ) {
					ParseLong_Core( item, stName + "[" + i + "][" + j + "]", ref fieldLongArray[i][j], ref stringBuilder );
					j++;
				}
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldLongArray = null;
		}
	}
	private static void ParseByte_Core( object item, string stName, ref byte fieldByte, ref StringBuilder stringBuilder )
	{
		// Byte.TryParse accepts only 0 to 255: "255" parses, while "256" and "-1" fail and leave
		// 0.
		if ( Byte.TryParse( item.ToString(), out fieldByte ) == false ) {
			stringBuilder.AppendLine( "convert error " + stName);
		}
	}
	public static void ParseByte( Dictionary<string, object> dictionary, string stName, ref byte fieldByte , ref StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey( stName ) == true )
		{
			ParseByte_Core( dictionary[ stName ], stName, ref fieldByte, ref stringBuilder );
		}
		else {
			// 何も無いならゼロしておく
			fieldByte = 0;
		}
	}
	public static void ParseByteArray( Dictionary<string, object> dictionary, string stName, ref byte[] fieldByteArray, ref StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			// Slots start at 0, and a failed TryParse also writes 0, so a bad element shows up
			// only in the StringBuilder.
			fieldByteArray = new byte[ array.Count ];
			int i = 0;
			foreach ( object item in array ) {
				ParseByte_Core( item, stName + "[" + i + "]", ref fieldByteArray[i], ref stringBuilder );
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldByteArray = null;
		}
	}
	/// <summary>
	/// 引数名が StName_Array となる byte[][] を呼び出すときのショートカット. (ゲッター・セッターが必要な場合はこれを使用できない.)
	/// </summary>
	public static void ParseByteMultiArray( Dictionary<string, object> dictionary, string stName, ref byte[][] fieldByteArray, ref StringBuilder stringBuilder )
	{

		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			fieldByteArray = new byte[ array.Count ] [];
			int i = 0;
			foreach ( List<object> innerList in array ) {
				// Here the row length is read from innerList directly; it is the same list as
				// array[i].
				fieldByteArray[i] = new byte[ innerList.Count ];
				int j = 0;
				foreach ( object item in innerList ) {
					// Out-of-range cells such as 300 become 0 and are logged as "name[i][j]".
					ParseByte_Core( item, stName + "[" + i + "][" + j + "]", ref fieldByteArray[i][j], ref stringBuilder );
					j++;
				}
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldByteArray = null;
		}
	}
	private static void ParseUshort_Core( object item, string stName, ref ushort fieldUshort, ref StringBuilder stringBuilder )
	{
		// Negative text such as "-1" fails here and leaves 0, although ParseShort_Core would
		// accept it.
		if ( UInt16.TryParse( item.ToString(), out fieldUshort ) == false ) {
			stringBuilder.AppendLine( "convert error " + stName);
		}
	}
	public static void ParseUshort( Dictionary<string, object> dictionary, string stName, ref ushort fieldUshort , ref StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey( stName ) == true )
		{
			ParseUshort_Core( dictionary[ stName ], stName, ref fieldUshort, ref stringBuilder );
		}
		else {
			// 何も無いならゼロしておく
			fieldUshort = 0;
		}
	}
	public static void ParseUshortArray( Dictionary<string, object> dictionary, string stName, ref ushort[] fieldUshortArray , ref StringBuilder stringBuilder)
	{
		// Valid entries run from 0 to 65535; "70000" or "-5" leaves 0 at its index and adds a line
		// for it.
		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			fieldUshortArray = new ushort[ array.Count ];
			int i = 0;
			foreach ( object item in array ) {
				ParseUshort_Core( item, stName + "[" + i + "]", ref fieldUshortArray[i], ref stringBuilder );
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldUshortArray = null;
		}
	}
	/// <summary>
	/// 引数名が StName_Array となる ushort[][] を呼び出すときのショートカット. (ゲッター・セッターが必要な場合はこれを使用できない.)
	/// </summary>
	public static void ParseUshortMultiArray( Dictionary<string, object> dictionary, string stName, ref ushort[][] fieldUshortArray, ref StringBuilder stringBuilder )
	{

		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			fieldUshortArray = new ushort[ array.Count ] [];
			int i = 0;
			foreach ( List<object> innerList in array ) {
				fieldUshortArray[i] = new ushort[ ( array[i] as List<object> ).Count ];
				int j = 0;
				foreach ( object item in innerList ) {
					ParseUshort_Core( item, stName + "[" + i + "][" + j + "]", ref fieldUshortArray[i][j], ref stringBuilder );
					j++;
				}
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldUshortArray = null;
		}
	}
	private static void ParseUint_Core( object item, string stName, ref uint fieldUint, ref StringBuilder stringBuilder )
	{
		// The range is 0 to 4294967295, so "3000000000" parses here but fails in ParseInt_Core.
		if ( UInt32.TryParse( item.ToString(), out fieldUint ) == false ) {
			stringBuilder.AppendLine( "convert error " + stName);
		}
	}
	public static void ParseUint( Dictionary<string, object> dictionary, string stName, ref uint fieldUint , ref StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey( stName ) == true )
		{
			ParseUint_Core( dictionary[ stName ], stName, ref fieldUint, ref stringBuilder );
		}
		else {
			// 何も無いならゼロしておく
			fieldUint = 0;
		}
	}
	public static void ParseUintArray( Dictionary<string, object> dictionary, string stName, ref uint[] fieldUintArray , ref StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			fieldUintArray = new uint[ array.Count ];
			int i = 0;
			foreach ( object item in array ) {
				ParseUint_Core( item, stName + "[" + i + "]", ref fieldUintArray[i], ref stringBuilder );
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldUintArray = null;
		}
	}
	/// <summary>
	/// 引数名が StName_Array となる uint[][] を呼び出すときのショートカット. (ゲッター・セッターが必要な場合はこれを使用できない.)
	/// </summary>
	public static void ParseUintMultiArray( Dictionary<string, object> dictionary, string stName, ref uint[][] fieldUintArray, ref StringBuilder stringBuilder )
	{

		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			fieldUintArray = new uint[ array.Count ] [];
			int i = 0;
			foreach ( List<object> innerList in array ) {
				fieldUintArray[i] = new uint[ ( array[i] as List<object> ).Count ];
				int j = 0;
				foreach ( object item in innerList ) {
					ParseUint_Core( item, stName + "[" + i + "][" + j + "]", ref fieldUintArray[i][j], ref stringBuilder );
					j++;
				}
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldUintArray = null;
		}
	}
	private static void ParseUlong_Core( object item, string stName, ref ulong fieldUlong, ref StringBuilder stringBuilder )
	{
		// Accepts 0 to 18446744073709551615; any negative value fails and leaves 0.
		if ( UInt64.TryParse( item.ToString(), out fieldUlong ) == false ) {
			stringBuilder.AppendLine( "convert error " + stName);
		}
	}
	public static void ParseUlong( Dictionary<string, object> dictionary, string stName, ref ulong fieldUlong , ref StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey( stName ) == true )
		{
			ParseUlong_Core( dictionary[ stName ], stName, ref fieldUlong, ref stringBuilder );
		}
		else {
			// 何も無いならゼロしておく
			fieldUlong = 0;
		}
	}
	public static void ParseUlongArray( Dictionary<string, object> dictionary, string stName, ref ulong[] fieldUlongArray , ref StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			fieldUlongArray = new ulong[ array.Count ];
			int i = 0;
			foreach ( object item in array ) {
				ParseUlong_Core( item, stName + "[" + i + "]", ref fieldUlongArray[i], ref stringBuilder );
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldUlongArray = null;
		}
	}
	/// <summary>
	/// 引数名が StName_Array となる ulong[][] を呼び出すときのショートカット. (ゲッター・セッターが必要な場合はこれを使用できない.)
	/// </summary>
	public static void ParseUlongMultiArray( Dictionary<string, object> dictionary, string stName, ref ulong[][] fieldUlongArray, ref StringBuilder stringBuilder )
	{

		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			fieldUlongArray = new ulong[ array.Count ] [];
			int i = 0;
			foreach ( List<object> innerList in array ) {
				// Each row is allocated before its cells are parsed, so a failed cell still leaves
				// a full-length row.
				fieldUlongArray[i] = new ulong[ ( array[i] as List<object> ).Count ];
				int j = 0;
				foreach ( object item in innerList ) {
					ParseUlong_Core( item, stName + "[" + i + "][" + j + "]", ref fieldUlongArray[i][j], ref stringBuilder );
					j++;
				}
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldUlongArray = null;
		}
	}
	/// <summary>
	/// NumberStyles.Float with AllowThousands lets "1,234.5" read as 1234.5 and "1.5e3" as 1500;
	/// anything else zeroes the field and logs stName.
	/// </summary>
	private static void ParseFloat_Core( object item, string stName, ref float fieldFloat, ref StringBuilder stringBuilder )
	{
		// Single.TryParse uses the invariant culture. The decimal separator it expects follows the
		// JSON format, not the device setting.
		if ( Single.TryParse( item.ToString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out fieldFloat ) == false ) {
			stringBuilder.AppendLine( "convert error " + stName);
		}
	}
	public static void ParseFloat( Dictionary<string, object> dictionary, string stName, ref float fieldFloat , ref StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey( stName ) == true )
		{
			// The value is already text here; ParseFloat_Core calls ToString on that string again,
			// which gives the same text.
			ParseFloat_Core( dictionary[ stName ].ToString(), stName, ref fieldFloat, ref stringBuilder );
		}
		else {
			// 何も無いならゼロしておく
			fieldFloat = 0.0f;
		}
	}
	public static void ParseFloatArray( Dictionary<string, object> dictionary, string stName, ref float[] fieldFloatArray, ref StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			// Each element takes the same invariant-culture parse as the scalar reader, with one
			// error line per failed index.
			fieldFloatArray = new float[ array.Count ];
			int i = 0;
			foreach ( object item in array ) {
				ParseFloat_Core( item, stName + "[" + i + "]", ref fieldFloatArray[i], ref stringBuilder );
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldFloatArray = null;
		}
	}
	/// <summary>
	/// 引数名が StName_Array となる float[][] を呼び出すときのショートカット. (ゲッター・セッターが必要な場合はこれを使用できない.)
	/// </summary>
	public static void ParseFloatMultiArray( Dictionary<string, object> dictionary, string stName, ref float[][] fieldFloatArray, ref StringBuilder stringBuilder )
	{

		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			fieldFloatArray = new float[ array.Count ] [];
			int i = 0;
			foreach ( List<object> innerList in array ) {
				fieldFloatArray[i] = new float[ ( array[i] as List<object> ).Count ];
				int j = 0;
				foreach ( object item in innerList ) {
					ParseFloat_Core( item, stName + "[" + i + "][" + j + "]", ref fieldFloatArray[i][j], ref stringBuilder );
					j++;
				}
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldFloatArray = null;
		}
	}
	/// <summary>
	/// Uses the same styles and culture as ParseFloat_Core, but the result keeps double precision.
	/// </summary>
	private static void ParseDouble_Core( object item, string stName, ref double fieldDouble, ref StringBuilder stringBuilder )
	{
		// Like the float case, this parse follows the invariant culture's number format.
		if ( Double.TryParse( item.ToString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out fieldDouble ) == false ) {
			stringBuilder.AppendLine( "convert error " + stName);
		}
	}
	public static void ParseDouble( Dictionary<string, object> dictionary, string stName, ref double fieldDouble , ref StringBuilder stringBuilder)
	{
		if ( dictionary.ContainsKey( stName ) == true )
		{
			ParseDouble_Core( dictionary[ stName ], stName, ref fieldDouble, ref stringBuilder );
		}
		else {
			// 何も無いならゼロしておく
			fieldDouble = 0.0d;
		}
	}
	public static void ParseDoubleArray( Dictionary<string, object> dictionary, string stName, ref double[] fieldDoubleArray, ref StringBuilder stringBuilder )
	{
		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			fieldDoubleArray = new double[ array.Count ];
			int i = 0;
			foreach ( object item in array ) {
				// Exponent and thousands forms work for each element, so "2.5e-1" gives 0.25.
				ParseDouble_Core( item, stName + "[" + i + "]", ref fieldDoubleArray[i], ref stringBuilder );
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldDoubleArray = null;
		}
	}
	/// <summary>
	/// 引数名が StName_Array となる double[][] を呼び出すときのショートカット. (ゲッター・セッターが必要な場合はこれを使用できない.)
	/// </summary>
	public static void ParseDoubleMultiArray( Dictionary<string, object> dictionary, string stName, ref double[][] fieldDoubleArray, ref StringBuilder stringBuilder )
	{

		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			// Each element's indexed name is built before the call, whether or not its parse
			// succeeds.
			fieldDoubleArray = new double[ array.Count ] [];
			int i = 0;
			foreach ( List<object> innerList in array ) {
				fieldDoubleArray[i] = new double[ ( array[i] as List<object> ).Count ];
				int j = 0;
				foreach ( object item in innerList ) {
					ParseDouble_Core( item, stName + "[" + i + "][" + j + "]", ref fieldDoubleArray[i][j], ref stringBuilder );
					j++;
				}
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldDoubleArray = null;
		}
	}
	/// <summary>
	/// Unlike the float and double readers, DateTime.TryParse here follows the current culture, so
	/// the accepted date layout can differ by device; a failure leaves DateTime.MinValue.
	/// </summary>
	private static void ParseDateTime_Core( object item, string stName, ref DateTime fieldDateTime, ref StringBuilder stringBuilder )
	{
		if ( DateTime.TryParse( item.ToString(), out fieldDateTime ) == false ) {
			stringBuilder.AppendLine( "convert error " + stName);
		}
	}
	public static void ParseDateTimeArray( Dictionary<string, object> dictionary, string stName, ref DateTime[] fieldDateTimeArray , ref StringBuilder stringBuilder  )
	{
		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			// Failed slots hold DateTime.MinValue, the same default that a new array starts with.
			fieldDateTimeArray = new DateTime[ array.Count ];
			int i = 0;
			foreach ( object item in array ) {
				// Each element uses the current-culture parse, so text the device culture rejects
				// is logged as "name[index]".
				ParseDateTime_Core( item, stName + "[" + i + "]", ref fieldDateTimeArray[i], ref stringBuilder );
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldDateTimeArray = null;
		}
	}
	/// <summary>
	/// 引数名が StName_Array となる DateTime[][] を呼び出すときのショートカット. (ゲッター・セッターが必要な場合はこれを使用できない.)
	/// </summary>
	public static void ParseDateTimeMultiArray( Dictionary<string, object> dictionary, string stName, ref DateTime[][] fieldDateTimeArray, ref StringBuilder stringBuilder )
	{

		if ( dictionary.ContainsKey( stName ) == true ) {
			List<object> array = (List<object>)( dictionary[ stName ] );
			fieldDateTimeArray = new DateTime[ array.Count ] [];
			int i = 0;
			foreach ( List<object> innerList in array ) {
				fieldDateTimeArray[i] = new DateTime[ ( array[i] as List<object> ).Count ];
				int j = 0;
				foreach ( object item in innerList ) {
					// Cells are parsed in row order, and a failure in one cell does not stop the
					// rest of the grid.
					ParseDateTime_Core( item, stName + "[" + i + "][" + j + "]", ref fieldDateTimeArray[i][j], ref stringBuilder );
					j++;
				}
				i++;
			}
		} else {
			// 何も無いならnullしておく
			fieldDateTimeArray = null;
		}
	}
	[System.Diagnostics.Conditional("DEBUG_JSON_KEY_NOT_FOUND_PRINT")]
	private static void debugLog_KeyNotFound(string stFunc, string stName){
	}

	// ここから下はゲーム固有のパーサー

	// 引数名が ServerWebResponse のサブクラス となっているクラスを呼び出すときのショートカット
	public static bool ParseClass_ServerWebResponse( Dictionary<string, object> dictionary, ServerWebResponse target , ref StringBuilder stringBuilder )
	{
		// A res_code that is missing or fails to parse reads as 0 and so takes the success branch
		// below.
		ParseInt( dictionary, "res_code", ref target.res_code, ref stringBuilder );
		// client_wait follows the same rules, so a missing value also becomes 0.
		ParseInt( dictionary, "client_wait", ref target.client_wait, ref stringBuilder );
		string msg = null;
		ParseString( dictionary, "msg", ref msg, ref stringBuilder );
		// A nonzero res_code means the server reported an error. The error is stored on the
		// response through SetException rather than thrown, and only url is read, so award and
		// telop are left untouched.
		if ( target.res_code != 0 ) {
			// server error
			msg = ( string.IsNullOrEmpty( msg ) == false ) ? msg.Replace( "<BR>", "\n" ) : "(no message)";
			target.SetException( new ServerWebResponseException( msg, target.res_code ) );
			// url is read only on the error path; on success this method does not set target.url.
			ParseString( dictionary, "url", ref target.url, ref stringBuilder );
		} else {
			// On success a missing award key leaves target.award null, as ParseIntArray sets it.
			ParseIntArray( dictionary, "award", ref target.award, ref stringBuilder );
			ParseStringArray( dictionary, "telop", ref target.telop, ref stringBuilder );
		}
		// True is returned in both branches; failures reach the caller through SetException and
		// the StringBuilder instead.
		return true;
	}
}
