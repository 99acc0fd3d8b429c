/*
 * Holds the ShopList result. list starts as null and stays null unless the parse helper assigns
 * it, so readers must check it before indexing. ParseResponse steps the helper and stores any
 * thrown exception through SetException instead of letting it escape.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class ShopListResponse : ServerWebResponse
{
	//レスポンスメンバー変数
	//	ShopItemData[]	list
	public ShopItemData[] list;

	//コンストラクタ
	public ShopListResponse()
	{
		list = null;

		__type = "ShopList";
	}

    //パース処理
    override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        IEnumerator e = ServerResponseParseHelper.ParseClass_ShopListResponse(dictionary, this);
        while (true)
        {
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
