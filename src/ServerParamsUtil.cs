/*
 * Provides MD5 helpers and the encoding applied to request parameters sent to the server. Encrypt
 * picks the key: EncryptKey after login, or a fixed string before it. Encrypt_Core then builds one
 * hex string from three parts: the first four bytes of the parameter's MD5, the parameter XORed
 * with the MD5 of those four bytes, and an MD5 checksum of the parameter plus a slice of the key.
 * EncryptKey must be set before any call that passes account_in_session as true.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Ionic.Zlib;

/// <summary>
/// サーバへのパラメータ送信に関するUtilクラス
/// </summary>
public class ServerParamsUtil
{
#region ローカル変数
	/// <summary>
	/// MD5のプロバイター格納用
	/// </summary>
	static MD5CryptoServiceProvider crypto = new MD5CryptoServiceProvider();
#endregion ローカル変数
	
#region 暗号化及び変換
	/// <summary>
	/// 文字列をMD5に変換する
	/// </summary>
	/// <param name='str'>
	/// 変換する文字列
	/// </param>
	/// <returns>
	/// 文字列のMD5
	/// </returns>
	public static byte[] GetMD5Value( string str )
	{
		byte[] bytevalue = System.Text.Encoding.UTF8.GetBytes( str );
		return GetMD5Value( bytevalue );
	}
	
	/// <summary>
	/// バイト配列をMD5に変換する
	/// </summary>
	/// <param name="byteValue">
	/// 変更したいバイト配列
	/// </param>
	/// <returns>
	/// ハッシュされたバイト配列
	/// </returns>
	public static byte[] GetMD5Value( byte[] byteValue )
	{
		// Every call shares the one static MD5 provider.
		byte[] res = crypto.ComputeHash( byteValue );
		return res;
	}	

	/// <summary>
	/// 文字列のMD5を16進文字列に変換する
	/// </summary>
	/// <param name='str'>
	/// 変換する文字列
	/// </param>
	/// <returns>
	/// 変換後の文字列
	/// </returns>
	public static string GetMD5String( string str )
	{
		byte[] res = GetMD5Value( str );

		StringBuilder sb = new StringBuilder();
		for ( int i = 0; i < res.Length; i++)
		{
			// Bytes below 0x10 get a leading zero so that each byte becomes two hex digits; for
			// example, 0x0a becomes 0a, so an MD5 always gives 32 characters.
			if ( res [i] < (byte)0x10 )
			{
				sb.Append( "0" );
			}
			sb.Append( Convert.ToString( res [i], 16 ) );
		}
		return sb.ToString();		
	}

    /// <summary>
    /// 通信の暗号化用キー。ログインに成功した時など、ログイン時かつ
    /// アカウントが確定した時点でユーザーのアカウントIDをセットしておく事
    /// </summary>
    public static string EncryptKey {
        get;
        set;
    }
    
    /// <summary>
    /// 通信暗号化用関数
    /// </summary>
    /// <returns>暗号化済文字列</returns>
    /// <param name="reqparam">暗号化したい文字列</param>
    /// <param name="account_in_session">
    /// ログイン後か否かのフラグ。
    /// - True:ログイン後の通信で呼び出す。このメソッドを呼ぶより前に
    ///       端末側で保持しているアカウントIDをセットしておく事。
    /// - False:ログイン前の通信。（アカウントIDが確定していないため、
    ///         固定値を利用して暗号化を行う）
    /// </param>
    public static string Encrypt( string reqparam, bool account_in_session )
    {
        string encryptKeyString = (account_in_session ? EncryptKey : "PRELOGIN_KEY_PLACEHOLDER");
        return Encrypt_Core( reqparam, encryptKeyString );
    }

    /// <summary>
    /// 暗号化実装
    /// </summary>
    /// <returns>The encrypt core.</returns>
    /// <param name="reqparam">Reqparam.</param>
    /// <param name="account_id">Account identifier.</param>
    public static string Encrypt_Core( string reqparam, string account_id ) {
        byte[] crypt_hash = GetMD5Value(reqparam);

        // 初めの4バイトで使用キーを生成する。
        byte[] crypt_key = new byte[4];
        StringBuilder sb_cryptKey = new StringBuilder();

        for (int i = 0; i < 4; i++)
        {
            crypt_key[i] = crypt_hash[i];

            if (crypt_hash[i] < 0x10)
            {
                sb_cryptKey.Append("0");
            }
            
            sb_cryptKey.Append(Convert.ToString(crypt_hash[i], 16));
        }

        string s4ByteKey = sb_cryptKey.ToString();

        // 使用キーのハッシュを共通鍵として使い暗号化する。
        byte[] crypt_key_hash = GetMD5Value(crypt_key);
        // The XOR works on ASCII bytes, where characters outside ASCII are encoded as '?', while
        // both hashes use the UTF-8 bytes of the same string.
        byte[] cryptTarget = System.Text.Encoding.ASCII.GetBytes(reqparam);

        // 初めの4ByteのハッシュをKeyとして使い暗号化する。
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < cryptTarget.Length; i++)
        {
            // The 16-byte key hash repeats every 16 bytes, and each result byte becomes two hex
            // digits, so a parameter of n ASCII characters yields 2n characters.
            cryptTarget[i] ^= crypt_key_hash[i % crypt_key_hash.Length];

            // SBに格納のタイミングの際、二けたに足らない場合は0を入れる
            if (cryptTarget[i] < 0x10)
            {
                sb.Append("0");
            }

            sb.Append(Convert.ToString(cryptTarget[i], 16));
        }

        string st_reParam = sb.ToString();

        // パラメータを分けて、IDと足してハッシュを作る

        string st_accountID = string.Format("{0}ABCDEFGHIJKL", account_id);
        // The suffix guarantees at least nine characters to cut from; for an id of 12345 the
        // string is 12345ABCDEFGHIJKL, and the cut gives 345ABCD followed by a space.
        string st_cutID = st_accountID.Substring(2, 7) + " ";

        string st_chkRequest = GetMD5String(reqparam + st_cutID);

        // 全て（キー、暗号、チェックサム）を連結
        string encryptsum = s4ByteKey + st_reParam + st_chkRequest;

        // The result is 8 key characters, then twice the parameter length, then 32 checksum
        // characters, so a 2-character parameter gives 44.
        return encryptsum;
    }

#endregion 暗号化及び変換
}
