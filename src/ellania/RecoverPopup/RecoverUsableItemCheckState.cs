/*
 * Finishes if any filtered recovery item has a nonzero count, otherwise fires "NoItem"; an empty
 * list also fires "NoItem".
 */
namespace ellania.RecoverPopup
{
	/**
	 * 使用可能なアイテムがあるか
	 */
	[HutongGames.PlayMaker.ActionCategory("RecoverPopup")]
	public class RecoverUsableItemCheckState : HutongGames.PlayMaker.FsmStateAction
	{
		/**
		 * コンストラクタ
		 */
		public RecoverUsableItemCheckState() {}
		
		/**
		 * 開始
		 */
		public override void OnEnter()
		{
			// The list must be set before this runs, since foreach over null throws.
			var ap_item_list = Singleton<RecoverPopupMain>.instance.ap_recover_item_list;

			//	AP回復アイテムを一つでも所持していれば終了
			foreach( var item in ap_item_list )
			{
				if( item.num != 0 )
				{
					Finish();
					return;
				}
			}

			//	1つも所持していなければ
			Fsm.Event("NoItem");
		}
	
	}
}
