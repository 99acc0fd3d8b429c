/*
 * Holds the ShopBuy result; cp_num stays 0 until the parse helper sets it, and __type names the
 * call.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class ShopBuyResponse : ServerWebResponse
{
	//レスポンスメンバー変数
	//	Int32	cp_num
	public int cp_num;

	//コンストラクタ
	public ShopBuyResponse()
	{
		cp_num = 0;

		__type = "ShopBuy";
	}

    //パース処理
    override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        IEnumerator e = ServerResponseParseHelper.ParseClass_ShopBuyResponse(dictionary, this);
        while (true)
        {
            // Only MoveNext sits in the try because C# forbids yield return inside a try that has
            // a catch; an exception is stored with SetException and the loop then ends normally.
            try
            {
                if(!e.MoveNext()) break;
            }
            catch (Exception ex2)
            {
                SetException(ex2);
                break;
            }

            yield return e;
        }
    }
};
