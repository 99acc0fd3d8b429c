/*
 * Holds the balances and results returned after running a gacha: several integer counts, the
 * is_present_box value, a GachaPrize array and a BattleGachaResult. The constructor zeroes the
 * counts, leaves card_list null and creates battle_gacha_result. ParseResponse then fills them
 * through ServerResponseParseHelper.ParseClass_GachaExecResponse.
 */
using System.Collections;
using System.Collections.Generic;

//ガチャ実行
public class GachaExecResponse : ServerWebResponse
{
	///<summary>
	///キャッスルポイント
	///</summary>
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
	public int is_present_box;
	public GachaPrize[] card_list;
	public BattleGachaResult battle_gacha_result;
	public GachaExecResponse()
		: base()
	{
		cp_num = 0;
		ticket_num = 0;
		sp_ticket_num = 0;
		coin_normal_num = 0;
		coin_raid_num = 0;
		ring_num = 0;
		is_present_box = 0;
		// This is null rather than empty on a fresh instance, so check it before iterating.
		card_list = null;
		battle_gacha_result = new BattleGachaResult();
		__type = "GachaExec";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator parseFunc = ServerResponseParseHelper.ParseClass_GachaExecResponse(dictionary, this);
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
