/*
 * Parses a server JSON response into nested Dictionary<string, object> and List<object> values
 * through chained iterators, so the work can be spread over several steps of a Unity coroutine.
 * parseAsync normalizes line breaks and drives jObject, which reads names with jString and values
 * with jValue; jValue dispatches on the first character to the string, number, object, array and
 * literal readers. All readers share one buffer and one index, each leaving the index just past
 * what it consumed, and each reports its result through a callback. When the iterator ends,
 * ResultDictionary holds the top-level object, or stays null if parsing stopped on an error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// サーバーからレスポンスされたJSON文字列からパラメータを
/// 取得する為の簡易解析
/// </summary>
public class ServerSimpleJSONAsync
{
    // 解析中のJSON文字列
    string stBuffer;
    // 解析中の文字列番号
    int iIndex;
    // 解析中の文字列の行番号（エラー時に表示するのに使用）
    int iLine;
    // 値の型を取得する時に、全てstring型とするか否か
    bool boolAllString;

    // 解析結果データ
    Dictionary<string, object> oResultDictionary;
    // 解析結果エラー
    Exception oException;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name='stJSONString'>
	/// 解析するJSON文字列
	/// </param>
	/// <param name='boolAllString'>
	/// 解析時に全てstringとして解析するかのON/OFF
	/// </param>
	/// <exception cref='JSONFormatException'>
	/// JSONのフォーマットが不正だった場合の例外処理
	/// </exception>
    public ServerSimpleJSONAsync( string stJSONString, bool boolAllString )
    {
        // Only the empty check happens here; all parsing waits until parseAsync is driven.
        stBuffer = stJSONString;
        iIndex = 0;
        iLine = 1;
        this.boolAllString = boolAllString;
        if ( stBuffer.Length == 0 )
        {
            throw new JSONFormatException( JSONFormatException.ERRCODE_RESPONSE_NONE, 0, "*** NO RESPONSE ***" );
        }
    }
    
    /// <summary>
    /// 解析結果を返却する
    /// </summary>
    /// <value>
    /// 解析結果のデータ連想配列
    /// </value>
    public Dictionary<string, object> ResultDictionary
    {
        get
        {
            return oResultDictionary;
        }
    }

    /// <summary>
    /// 解析エラーを返却する
    /// </summary>
    /// <value>
    /// 解析にて発生したエラー
    /// </value>
    public Exception Exception
    {
        get
        {
            return oException;
        }
    }

	/// <summary>
	/// Drive this to completion, for example as a coroutine, and only then read ResultDictionary
	/// and Exception; the result is reset to null at the start of each run.
	/// </summary>
	public IEnumerator parseAsync() {
		oResultDictionary = null;		
        // CR+LFで送られてきた場合はLFに置き換える（プラットフォーム間の差異を吸収する為即置き変え）
        try {
            // Turning CRLF and lone CR into LF lets skipSpace count each line break exactly once
            // in iLine.
            stBuffer = stBuffer.Replace( "\r\n", "\n" ).Replace( "\r", "\n" );
        }
        catch ( Exception e ) {
            oException = e;
            yield break;
        }

        // JSONを解析する
        IEnumerator en = jObject ( 
            delegate ( object o ) {
                oResultDictionary = o as Dictionary<string, object>;
            }
        );
        
        // Every step of jObject is passed on as one step of this iterator.
        while ( en.MoveNext() != false )
        {
            yield return en;
        }
	}
	
    /// <summary>
    /// インデックスを1進める
    /// </summary>
    public void updateIndex()
    {
        iIndex ++;
    }

    /// <summary>
    /// インデックスを1戻す
    /// </summary>
    public void backwardIndex()
    {
        iIndex --;
    }

    /// <summary>
    /// 空白をスキップする
    /// </summary>
    public void skipSpace()
    {
        // スペース、水平タブ、改行コード、キャリッジリターンを空白とみなして
        // スキップする
        while ( ( stBuffer[ iIndex ] == ' '  ) ||
                ( stBuffer[ iIndex ] == '\t' ) ||
                ( stBuffer[ iIndex ] == '\r' ) ||
                ( stBuffer[ iIndex ] == '\n' )
              )
        {
            // 改行コードだった場合は行カウンタを加算する
            if ( stBuffer[ iIndex ] == '\n' )
            {
                iLine += 1;
            }
            // 次に進める
            iIndex ++;
        }
    }

    /// <summary>
    /// インデックスが指定した文字と一致するか確認
    /// 一致した場合はインデックスを次に進める
    /// </summary>
    /// <returns>
    /// インデックスが指定した文字と一致した場合はTrue、
    /// そうでない場合はFalseを返却する
    /// </returns>
    /// <param name='chKeyword'>
    /// 確認するキーワード
    /// </param>
    public bool checkChar( char chKeyword )
    {
        // Reads stBuffer[iIndex] without skipping whitespace, so callers run skipSpace first
        // wherever spaces may appear.
        if ( stBuffer[ iIndex ] == chKeyword )
        {
            iIndex ++;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// オブジェクト情報を取得し解析する
    /// </summary>
    /// <returns>
    /// 解析したオブジェクトを返却する( 連想配列形式 )
    /// </returns>
    public IEnumerator jObject( Action<object> callback )
    {
        // 連想配列を初期化
        Dictionary<string, object> oObject = new Dictionary<string, object>();

        // オブジェクトは '{' ではじまる
        try {
            // オブジェクトの開始を確認
            if ( !checkChar( '{' ) )
            {
                // A failure inside these try blocks is stored in Exception and ends the iterator
                // without calling callback; the message gives the index and the offending
                // character.
                throw new JSONFormatException( JSONFormatException.ERRCODE_NO_BRACKET_OPEN, iIndex, iIndex.ToString() + ": オブジェクトは '{' ではじまるべきです、'{' がありません (" + stBuffer[ iIndex ] + ")" );
            }
            // 空白チェック
            skipSpace();
        }
        catch ( Exception e ) {
            oException = e;
            yield break;
        }

        // The first pause of the parse comes right after the opening brace.
        yield return null;
        // '}' が来るまでループし続ける
        while ( stBuffer[ iIndex ] != '}' )
        {
            string stName;
            // 空白チェック
            try {
                skipSpace();

                // オブジェクトの最初のデータは、「"オブジェクト" : 値」となる
                // ダブルクォーテーションチェック
                if ( !checkChar( '"' ) )
                {
                    throw new JSONFormatException( JSONFormatException.ERRCODE_NO_DQUOTE, iIndex, iIndex.ToString() + ": オブジェクトの最初の要素はダブルクォートで囲まれたオブジェクト名であるべきです、ダブルクォートがありません (" + stBuffer[ iIndex ] + ")" );
                }
            }
            catch ( Exception e ) {
                oException = e;
                yield break;
            }

            // オブジェクト名を取得する
            stName = null;
            // The name is read synchronously: the empty loop body drains jString at once, since
            // jString yields only once, at its end.
            IEnumerator en = jString(
                delegate (object o ) {
                    stName = o as string;
                }
            );
            while ( en.MoveNext() != false );

            try {
                // オブジェクト名に続いて、コロン( : )が来る
                skipSpace();
                if ( !checkChar( ':' ) )
                {
                    throw new JSONFormatException( JSONFormatException.ERRCODE_NO_COLON, iIndex, iIndex.ToString() + ": オブジェクト名の次はコロンであるべきです、コロンがありません (" + stBuffer[ iIndex ] + ")" );
                }
                skipSpace();
            }
            catch ( Exception e ) {
                oException = e;
                yield break;
            }
	        // Values, unlike names, are stepped through with yields, so a large nested value
	        // spreads over many steps. A JSONFormatException thrown inside jValue or its readers
	        // is not caught by these try blocks; it surfaces from MoveNext to whoever drives
	        // parseAsync, and Exception is left unset.
	        en = jValue(        
	            delegate ( object o ) {
	                // The indexer overwrites, so a repeated name keeps its last value, and a JSON
	                // null is stored under its name as a null entry.
	                oObject[ stName ] =  o;
	            }
	        );
	        while( en.MoveNext() != false ) {
	            yield return en;
	        }

            try {
	            skipSpace();
	
	            // オブジェクトとオブジェクトはカンマ(,) で区切る
	            if ( stBuffer[ iIndex ] == ',' )
	            {
	                // The comma is optional: members with no comma between them are accepted, and
	                // so is a comma placed directly before the closing brace.
	                updateIndex();
	            }
	        }
	        catch ( Exception e ) {
	            oException = e;
	            yield break;
	        }
        }
        // オブジェクトは '}' でおわる
        try {
	        skipSpace();
	        if ( !checkChar( '}' ) )
	        {
	            throw new JSONFormatException( JSONFormatException.ERRCODE_NO_BRACKET_CLOSE, iIndex, iIndex.ToString() + ": オブジェクトの最後は '}' であるべきです、'}'がありません (" + stBuffer[ iIndex ] + ")" );
	        }
	    }
	    catch ( Exception e ) {
	        oException = e;
	        yield break;
	    }
	    // The callback fires only after the closing brace has been consumed, so a failed object
	    // never reaches its parent.
	    callback( oObject );
	    yield return null;
    }

    /// <summary>
    /// 文字列を取得し解析する
    /// </summary>
    /// <returns>
    /// 解析した文字列データ
    /// </returns>
    public IEnumerator jString( Action<object> callback )
    {
        // ダブルクォーテーションの開始
        int iStart = iIndex;

        // ダブルクォーテーションの終了まで進める
        while( stBuffer[ iIndex ] != '"' ) {
            // エスケープ
            if ( stBuffer[ iIndex ] == '\\' ) {
                // A backslash makes the loop skip the next character as well, so an escaped quote
                // does not end the string.
                updateIndex();
            }
            updateIndex();
        }

        // iStart is the first character after the opening quote, which the caller consumed; this
        // step moves past the closing quote.
        updateIndex();
        // The length iIndex - iStart - 1 leaves out the closing quote. For the text ab\"c" with
        // iStart at 0, the loop stops at index 5 and iIndex becomes 6, so the slice is ab\"c,
        // which Regex.Unescape turns into ab"c.
        string str = Regex.Unescape( stBuffer.Substring( iStart, iIndex - iStart - 1 ) );
        callback( str );
        yield return null;
    }

    /// <summary>
    /// 値の型を判別して各型のメソッドに処理を渡す
    /// </summary>
    /// <returns>
    /// それぞれの型の処理より戻ってきた値をそのまま返却する
    /// </returns>
    /// <exception cref='JSONFormatException'>
    /// JSONのフォーマットが不正だった場合の例外処理
    /// </exception>
    public IEnumerator jValue( Action<object> callback )
    {
        // 値の型チェック
        IEnumerator en = null;
		// The string and literal cases consume their first character before delegating. Numbers,
		// objects and arrays are delegated with the index still on that character, because jNumber
		// keeps the minus sign and jObject and jArray check their own bracket.
		switch ( stBuffer[ iIndex ] )
		{
			case '"':
                // ダブルクォーテーションはスキップ
                updateIndex();
				en = jString( callback );
				break;

			// 数値
            case '-':
            case '0':
            case '1':
            case '2':
            case '3':
            case '4':
            case '5':
            case '6':
            case '7':
            case '8':
            case '9':
				en = jNumber( callback );
				break;

			// オブジェクト
			case '{':
				en = jObject( callback );
				break;

			// 配列
			case '[':
				en = jArray( callback );
				break;

			// true
			case 'T':
			case 't':
                // "true" の "T" をスキップ
                updateIndex();
				en = jTrue( callback );
				break;

			// false
			case 'F':
			case 'f':
                // "false" の "F" をスキップ
                updateIndex();
				en = jFalse( callback );
				break;

			// null
			case 'N':
			case 'n':
                // "null" の "N" をスキップ
                updateIndex();
				en = jNull( callback );
				break;

			// その他( ここに来たら間違い )
			default:
                // This iterator body runs only on the first MoveNext, so the throw surfaces there,
                // outside the caller's try blocks.
                throw new JSONFormatException( JSONFormatException.ERRCODE_VALUE_HEAD_INVALID, iIndex, iIndex.ToString() + ": 値の最初の文字は、'\"', '-', '0～9', '{', '[', 't', 'f', 'n' であるべきです、構文解析を中止します (" + stBuffer[ iIndex ] + ")" );
		}
		if( en == null ) {
		    yield break;
		}
		while( en.MoveNext() != false ) {
		    yield return en;
		}
    }

    /// <summary>
    /// 文字列を取得し解析する
    /// 解析時には値の型チェックを行い、longおよびfloatのいずれかに
	/// 型変換する
    /// </summary>
    /// <returns>
    /// 解析した結果を返却する
    /// </returns>
    public IEnumerator jNumber( Action<object> callback )
    {
        // 数字の切れ目は "}"、"]" 又は "," で判別する
        int iStart = iIndex;
        
        // 数値の開始から ']', ',' または '}' までを切り出す
        while ( stBuffer[ iIndex ] != '}' &&
                stBuffer[ iIndex ] != ']' &&
                stBuffer[ iIndex ] != ','
              )
        {
            updateIndex();
        }
        // The token runs up to the next closing brace, closing bracket or comma, so any whitespace
        // before that delimiter stays in it; for 12 } the token is 12 with a trailing space.
        string stNumber = stBuffer.Substring( iStart, iIndex - iStart );

		// 全てstring型で戻す様に設定されている
		if ( boolAllString )
		{
		    // In all-string mode the raw token, including any such trailing whitespace, is
		    // returned as a string without validation.
		    callback( stNumber );
		    yield break;
		}

		long    iNumber = 0;
		float   fNumber = 0;

        // 値の型を判別し各型に変換する
        // "." が含まれていれば小数、含まれていなければ整数として
        // 値の変換を行う
        if ( stNumber.IndexOf( '.' ) >= 0 )
        {
            // Only a '.' selects the float path, which parses with the invariant culture, so 3.5
            // becomes a boxed float, while 1e5 has no '.', goes to the integer path and fails.
            if ( !float.TryParse( stNumber, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out fNumber ) )
            {
                throw new JSONFormatException( JSONFormatException.ERRCODE_VALUE_FLOAT, iIndex, iIndex.ToString() + ": 値（浮動小数点）の取得に失敗しました、構文解析を中止します" );
            }
            callback( fNumber );
        }
        else
        {
            // Integer tokens become a boxed long, so consumers must unbox them as long, not int;
            // surrounding whitespace is accepted, and values beyond the long range fail with
            // ERRCODE_VALUE_INT.
            if ( !long.TryParse( stNumber, out iNumber ) )
            {
                throw new JSONFormatException( JSONFormatException.ERRCODE_VALUE_INT, iIndex, iIndex.ToString() + ": 値（整数）の取得に失敗しました、構文解析を中止します" );
            }
            callback( iNumber );
        }
        yield return null;
    }

    /// <summary>
    /// 配列を取得し解析する
    /// </summary>
    /// <returns>
    /// 解析した配列データを返却する( System.Object のリスト )
    /// </returns>
    public IEnumerator jArray( Action<object> callback )
    {
        List<object> lsObject = new List<object>();

        // 配列は '[' ではじまる
        if ( !checkChar( '[' ) )
        {
            // jValue calls this only on '[', so the check passes on that path.
            throw new JSONFormatException( JSONFormatException.ERRCODE_VALUE_ARRAY_OPEN, iIndex, iIndex.ToString() + ": 配列は '[' ではじまるべきです、'[' がありません (" + stBuffer[ iIndex ] + ")" );
        } 
        skipSpace();
        yield return null;
        // ']' が来るまで解析を続ける

        while ( stBuffer[ iIndex ] != ']' )
        {
            skipSpace();
            IEnumerator en = jValue(
                delegate (object o ) {
                    // Elements keep their order, and a JSON null is added as a null element.
                    lsObject.Add( o );
                }
            );
            while ( en.MoveNext() != false ) {
                yield return en;
            }
            skipSpace();
            // 配列要素とその次の配列要素はカンマ( , ) 区切り
            if ( stBuffer[ iIndex ] == ',' )
            {
                // As in objects, the comma between elements is optional.
                updateIndex();
            }
        }

        skipSpace();
        // 配列は ']' でおわる
        if ( !checkChar( ']' ) )
        {
            throw new JSONFormatException( JSONFormatException.ERRCODE_VALUE_ARRAY_CLOSE, iIndex, iIndex.ToString() + ": 配列の最後は ']' であるべきです、']'がありません (" + stBuffer[ iIndex ] + ")" );
        }

        callback( lsObject );
        yield return null;
    }

    /// <summary>
    /// "true" を解析する
    /// </summary>
    /// <returns>
    /// "true" なら System.Boolean の True を返却する
    /// </returns>
    public IEnumerator jTrue( Action<object> callback )
    {
        // jValue has already consumed the leading t or T; the next three characters are compared
        // after ToUpper, so true, True and TRUE are all accepted.
        if ( stBuffer.Substring( iIndex, 3 ).ToUpper() == "RUE" )
        {
            iIndex += 3;
            callback( true );
        }
        else
        {
            throw new JSONFormatException( JSONFormatException.ERRCODE_VALUE_TRUE, iIndex, iIndex.ToString() + ": true を検知できませんでした" );
        }
        yield return null;
    }

    /// <summary>
    /// "false" を解析する
    /// </summary>
    /// <returns>
    /// "false" なら System.Boolean の False を返却する
    /// </returns>
    public IEnumerator jFalse( Action<object> callback )
    {
        // The same check as in jTrue, applied to the four characters after the f.
        if ( stBuffer.Substring( iIndex, 4 ).ToUpper() == "ALSE" )
        {
            iIndex += 4;
            callback( false );
        }
        else
        {
            throw new JSONFormatException( JSONFormatException.ERRCODE_VALUE_FALSE, iIndex, iIndex.ToString() + ": false を検知できませんでした" );
        }
        yield return null;
    }

    /// <summary>
    /// "null" を解析する
    /// </summary>
    /// <returns>
    /// "null" ならば System.Object の null を返却する
    /// </returns>
    public IEnumerator jNull( Action<object> callback )
    {
        if ( stBuffer.Substring( iIndex, 3 ).ToUpper() == "ULL" )
        {
            iIndex += 3;
            // Passing null makes the parent store a null entry rather than skip the value.
            callback( null );
        }
        else
        {
            throw new JSONFormatException( JSONFormatException.ERRCODE_VALUE_NULL, iIndex, iIndex.ToString() + ": null を検知できませんでした" );
        }
        yield return null;
    }
}
