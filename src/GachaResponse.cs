/*
 * Holds the gacha list: the same integer counts as GachaExecResponse, a GachaPack array, the
 * is_tutorial and is_sp_product values and a GachaPickup array. It is filled through
 * ServerResponseParseHelper.ParseClass_GachaResponse, with parse exceptions routed to
 * SetException.
 */
using System.Collections;
using System.Collections.Generic;

//ガチャ一覧取得
public class GachaResponse : ServerWebResponse
{
	public int cp_num;
	public int ticket_num;
	public int sp_ticket_num;
	///<summary>
	///通常コイン
	///</summary>
	public int coin_normal_num;
	///<summary>
	///レイドコイン
	///</summary>
	public int coin_raid_num;
	public int ring_num;
	public GachaPack[] packs;
	///<summary>
	///チュートリアルガチャ
	///</summary>
	public int is_tutorial;
	///<summary>
	///激闘チケット、激闘確定チケット
	///</summary>
	public int is_sp_product;
	///<summary>
	///ピックアップ
	///</summary>
	public GachaPickup[] pickup_list;
	public GachaResponse()
		: base()
	{
		cp_num = 0;
		ticket_num = 0;
		sp_ticket_num = 0;
		coin_normal_num = 0;
		coin_raid_num = 0;
		ring_num = 0;
		// Both arrays, packs and pickup_list, start null on a fresh instance, so code reading them
		// must handle null as well as an empty array.
		packs = null;
		is_tutorial = 0;
		is_sp_product = 0;
		pickup_list = null;
		__type = "Gacha";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator parseFunc = ServerResponseParseHelper.ParseClass_GachaResponse(dictionary, this);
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
