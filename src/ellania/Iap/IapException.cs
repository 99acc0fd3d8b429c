/*
 * Exception for in-app purchase errors that carries an integer ErrorCode next to its message; four
 * constants name the codes 1 to 4.
 */
using System;

namespace ellania.Iap
{
	/// <summary>
	/// IAP課金で使用する例外クラスです。
	/// </summary>
	public class IapException : Exception
    {
        /// <summary>指定された商品を見つけることが出来ませんでした。</summary>
        public const int ERRCODE_IAP_SELECTPRODUCT = 1;
        /// <summary>Storeを呼び出すことに失敗しました。</summary>
        public const int ERRCODE_IAP_STARTPURCHASE = 2;
        /// <summary>処理がタイムアウトしました。</summary>
        public const int ERRCODE_IAP_FAILEDMESSAGE = 3;
        /// <summary>未達成の承認処理がありました。Storeに問い合わせて状況を確認してください。</summary>
        public const int ERRCODE_IAP_DEFERREDMESSAGE = 4;

        /// <summary>エラーコード。</summary>
        public int ErrorCode;

        /// <summary>
        /// 指定されたエラーメッセージでIapExceptionクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="msg"></param>
        public IapException(int errorCode, string msg) : base(msg)
        {
            // The code is stored as given and is not checked against the defined constants.
            ErrorCode = errorCode;
        }
    }
}
