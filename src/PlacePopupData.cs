/*
 * Plain record for one place popup: where it appears, which quest and icon it belongs to, and the
 * reward and message it shows.
 */
using UnityEngine;

public class PlacePopupData
{
	public int 		place_popup_id 	= 0; // MyQuestListの管理を 1 スタートにしている関係上、IDも1から始める。
	public string 	sequence; // QuestDataのsequenceを参照する
	public int		area_id		= 0;
	public int		place_id	= 0;
	public int		quest_id 	= 0; // QuestData参照
	public int 		icon_type 	= 0; // 0:抽選、1:キャラ、2:機能解放、3:探索イベント（主に宝箱）
	public int 		icon_id 	= 0; // アイコンの種類ID
	public string 	message; // 獲得報酬のメッセージ
	public PrizeData prize		= null; // 獲得報酬
}
