/*
 * Defines the exception raised by the simple JSON parsers, which carries an integer error code and
 * the character index where parsing stopped, along with the text message. The codes are grouped by
 * their high hex digit: 0x00 for general errors, 0x10 for object structure, 0x20 for value heads
 * and literals, 0x30 for date strings, and 0x40 to 0x60 for typed parse failures of single values,
 * arrays and nested arrays. The struct codes are also exposed through the ExceptionType enum and
 * the JSON_ERROR class, so every naming yields the same integer.
 */
using System;

/// <summary>
/// JSON文字列の簡易解析で発生するフォーマット例外
/// </summary>
public class JSONFormatException : Exception
{
	public const int ERRCODE_UNKNOWN                    = 0x0000;	// 未知のエラー
	public const int ERRCODE_RESPONSE_NONE              = 0x0001;	// RESPONSE文字列なし
	public const int ERRCODE_NO_BRACKET_OPEN            = 0x0010;	// "{" がない
	public const int ERRCODE_NO_DQUOTE                  = 0x0011;	// ダブルクォートがない
	public const int ERRCODE_NO_COLON                   = 0x0012;	// コロンがない
	public const int ERRCODE_NO_BRACKET_CLOSE           = 0x0013;	// "}" がない
	/// <summary>
	/// ServerSimpleJSONAsync raises the 0x2x codes from jValue, jNumber, jArray and the true, false
	/// and null readers, and the 0x1x codes from its object reader.
	/// </summary>
	public const int ERRCODE_VALUE_HEAD_INVALID         = 0x0020;	// 値の最初の文字が不正
	public const int ERRCODE_VALUE_FLOAT                = 0x0021;	// 値（浮動小数点）の取得に失敗
	public const int ERRCODE_VALUE_INT                  = 0x0022;	// 値（整数）の取得に失敗
	public const int ERRCODE_VALUE_TRUE                 = 0x0023;	// true がおかしい
	public const int ERRCODE_VALUE_FALSE                = 0x0024;	// false がおかしい
	public const int ERRCODE_VALUE_NULL                 = 0x0025;	// null がおかしい
	public const int ERRCODE_VALUE_ARRAY_OPEN           = 0x0028;	// "[" がない
	public const int ERRCODE_VALUE_ARRAY_CLOSE          = 0x0029;	// "]" がない
	/// <summary>
	/// The three split codes are consecutive, 0x30 to 0x32, and the date component codes follow at
	/// 0x38 to 0x3d in order from year to second.
	/// </summary>
	public const int ERRCODE_VALUE_DATETIME_SPLIT1      = 0x0030;	// "[" がない（日付文字列解析時）
	public const int ERRCODE_VALUE_DATETIME_SPLIT2      = 0x0031;	// "]" がない（日付文字列解析時）
	public const int ERRCODE_VALUE_DATETIME_SPLIT3      = 0x0032;	// "]" がない（日付文字列解析時）
	public const int ERRCODE_VALUE_DATETIME_YEAR        = 0x0038;	// 年の解析失敗（日付文字列解析時）
	public const int ERRCODE_VALUE_DATETIME_MONTH       = 0x0039;	// 月の解析失敗（日付文字列解析時）
	public const int ERRCODE_VALUE_DATETIME_DAY         = 0x003A;	// 日の解析失敗（日付文字列解析時）
	public const int ERRCODE_VALUE_DATETIME_HOUR        = 0x003b;	// 時間の解析失敗（日付文字列解析時）
	public const int ERRCODE_VALUE_DATETIME_MINUTE      = 0x003c;	// 分の解析失敗（日付文字列解析時）
	public const int ERRCODE_VALUE_DATETIME_SECOND      = 0x003d;	// 秒の解析失敗（日付文字列解析時）
	
	/// <summary>
	/// The low hex digit names the element type and the high digit the shape, so INT is 0x43, an
	/// INT array is 0x53 and a nested INT array is 0x63; STRUCT is likewise 0x4c, 0x5c and 0x6c.
	/// </summary>
	public const int ERRCODE_PARSE_STRING               = 0x0040;	// 文字列の解析に失敗
	public const int ERRCODE_PARSE_SBYTE                = 0x0041;	// SBYTEの解析に失敗
	public const int ERRCODE_PARSE_SHORT                = 0x0042;	// SHORTの解析に失敗
	public const int ERRCODE_PARSE_INT                  = 0x0043;	// INTの解析に失敗
	public const int ERRCODE_PARSE_LONG                 = 0x0044;	// LONGの解析に失敗
	public const int ERRCODE_PARSE_BYTE                 = 0x0045;	// BYTEの解析に失敗
	public const int ERRCODE_PARSE_USHORT               = 0x0046;	// USHORTの解析に失敗
	public const int ERRCODE_PARSE_UINT                 = 0x0047;	// UINTの解析に失敗
	public const int ERRCODE_PARSE_ULONG                = 0x0048;	// ULONGの解析に失敗
	public const int ERRCODE_PARSE_FLOAT                = 0x0049;	// FLOATの解析に失敗
	public const int ERRCODE_PARSE_DOUBLE               = 0x004a;	// DOUBLEの解析に失敗
	public const int ERRCODE_PARSE_DATE                 = 0x004b;	// DATEの解析に失敗
	public const int ERRCODE_PARSE_STRUCT               = 0x004c;	// 構造体解析に失敗
	public const int ERRCODE_PARSE_ARRAY_STRING         = 0x0050;	// 文字列配列の解析に失敗
	public const int ERRCODE_PARSE_ARRAY_SBYTE          = 0x0051;	// SBYTE配列の解析に失敗
	public const int ERRCODE_PARSE_ARRAY_SHORT          = 0x0052;	// SHORT配列の解析に失敗
	public const int ERRCODE_PARSE_ARRAY_INT            = 0x0053;	// INT配列の解析に失敗
	public const int ERRCODE_PARSE_ARRAY_LONG           = 0x0054;	// LONG配列の解析に失敗
	public const int ERRCODE_PARSE_ARRAY_BYTE           = 0x0055;	// BYTE配列の解析に失敗
	public const int ERRCODE_PARSE_ARRAY_USHORT         = 0x0056;	// USHORT配列の解析に失敗
	public const int ERRCODE_PARSE_ARRAY_UINT           = 0x0057;	// UINT配列の解析に失敗
	public const int ERRCODE_PARSE_ARRAY_ULONG          = 0x0058;	// ULONG配列の解析に失敗
	public const int ERRCODE_PARSE_ARRAY_FLOAT          = 0x0059;	// FLOAT配列の解析に失敗
	public const int ERRCODE_PARSE_ARRAY_DOUBLE         = 0x005a;	// DOUBLE配列の解析に失敗
	public const int ERRCODE_PARSE_ARRAY_DATE           = 0x005b;	// DATE配列の解析に失敗
	public const int ERRCODE_PARSE_ARRAY_STRUCT         = 0x005c;	// 構造体配列の解析に失敗
	/// <summary>
	/// The nested-array group begins at 0x61 because it defines no string entry, unlike the 0x40
	/// and 0x50 groups.
	/// </summary>
	public const int ERRCODE_PARSE_MULTIARRAY_SBYTE     = 0x0061;	// 多次元SBYTE配列の解析に失敗
	public const int ERRCODE_PARSE_MULTIARRAY_SHORT     = 0x0062;	// 多次元SHORT配列の解析に失敗
	public const int ERRCODE_PARSE_MULTIARRAY_INT       = 0x0063;	// 多次元INT配列の解析に失敗
	public const int ERRCODE_PARSE_MULTIARRAY_LONG      = 0x0064;	// 多次元LONG配列の解析に失敗
	public const int ERRCODE_PARSE_MULTIARRAY_BYTE      = 0x0065;	// 多次元BYTE配列の解析に失敗
	public const int ERRCODE_PARSE_MULTIARRAY_USHORT    = 0x0066;	// 多次元USHORT配列の解析に失敗
	public const int ERRCODE_PARSE_MULTIARRAY_UINT      = 0x0067;	// 多次元UINT配列の解析に失敗
	public const int ERRCODE_PARSE_MULTIARRAY_ULONG     = 0x0068;	// 多次元ULONG配列の解析に失敗
	public const int ERRCODE_PARSE_MULTIARRAY_FLOAT     = 0x0069;	// 多次元FLOAT配列の解析に失敗
	public const int ERRCODE_PARSE_MULTIARRAY_DOUBLE    = 0x006a;	// 多次元DOUBLE配列の解析に失敗
	public const int ERRCODE_PARSE_MULTIARRAY_DATE      = 0x006b;	// 多次元DATE配列の解析に失敗
	public const int ERRCODE_PARSE_MULTIARRAY_STRUCT    = 0x006c;	// 多次元構造体配列の解析に失敗
	
	/// <summary>The struct parse codes, under the names that some parse helpers use.</summary>
	public enum ExceptionType {
		/// <summary>
		/// Each member takes the integer of the matching struct code, so an ExceptionType cast to
		/// int compares equal with ErrorCode.
		/// </summary>
		ST_STRUCTFORMATERROR			= ERRCODE_PARSE_STRUCT,
		ST_STRUCTARRAYFORMATERROR		= ERRCODE_PARSE_ARRAY_STRUCT,
		ST_STRUCTARRAYARRAYFORMATERROR	= ERRCODE_PARSE_MULTIARRAY_STRUCT,
	}
	
	/// <summary>
	/// Holds one of the ERRCODE constants above; the constructor stores whatever integer it is
	/// given without checking it.
	/// </summary>
	public int ErrorCode;	// エラーコード
	public int Index;	// 解析中の文字列番号
	
	/// <summary>
	/// The message is passed to Exception, so Message returns it unchanged; the simple parser
	/// begins its messages with the same index it passes here.
	/// </summary>
	public JSONFormatException( int errorCode, int index, string message ) :
		base( message ) {
		this.ErrorCode = errorCode;
		this.Index = index;
	}
}

/// <summary>
/// The struct parse codes of JSONFormatException, under the names that other parse helpers use.
/// </summary>
public static class JSON_ERROR
{
	/// <summary>
	/// These three equal the ExceptionType members and the ERRCODE constants, so all three namings
	/// can be mixed freely in comparisons.
	/// </summary>
	public const int STRUCT_ERROR				= JSONFormatException.ERRCODE_PARSE_STRUCT;
	public const int ARRAY_STRUCT_ERROR			= JSONFormatException.ERRCODE_PARSE_ARRAY_STRUCT;
	public const int ARRAYARRAY_STRUCT_ERROR	= JSONFormatException.ERRCODE_PARSE_MULTIARRAY_STRUCT;
}
