/*
 * Receives the outcome of submitting an Apple receipt: the cp amount, where it was sent, a message
 * and a stat code. The constructor sets zero and empty defaults. ParseResponse fills them through
 * ServerResponseParseHelper.ParseClass_IapCompleteIapPurchaseAppleResponse and passes any parse
 * exception to SetException.
 */
using System.Collections;
using System.Collections.Generic;

//レシートを送信
public class IapCompleteIapPurchaseAppleResponse : ServerWebResponse
{
	///<summary>
	///キャッスルポイント
	///</summary>
	public int cp;
	///<summary>
	///キャッスルポイント送られてくる先
	///</summary>
	public int cp_destination;
	public string msg;
	///<summary>
	///納品完了:0
	///購入をキャンセル:1
	///</summary>
	public int stat;
	public IapCompleteIapPurchaseAppleResponse()
		: base()
	{
		cp = 0;
		cp_destination = 0;
		msg = string.Empty;
		// A fresh instance therefore reads as stat 0 before parsing, which is also the value the
		// comment above gives for delivery complete.
		stat = 0;
		__type = "IapCompleteIapPurchaseApple";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator parseFunc = ServerResponseParseHelper.ParseClass_IapCompleteIapPurchaseAppleResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!parseFunc.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception e)
			{
				SetException(e);
				break;
			}
			yield return parseFunc;
		}
	}
}
