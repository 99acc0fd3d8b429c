/*
 * Shows the quest clear reward popup. playQuestResultPopup passes the quest result's clear reward
 * to the popup, and a coroutine then polls isEnd once per frame and calls back when the popup
 * ends. Only the normal quest response is read, not the raid one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ellania.Battle{
	public class BattleQuestFinishResult : BattleResultBase {
		[SerializeField]
		private BattleResultQuestFinish quest_finish_;
		
		//===================================
		/// <summary>【基本】クエスト報酬、クエスト名セット</summary>
		//===================================
		public void setQuestTitle(){
			this.quest_finish_.setQuestTitle();
		}
		
		//===================================
		/// <summary>【基本】クエスト報酬ポップアップ開始</summary>
		//===================================
		public void playQuestResultPopup(Callback in_callback){
			//① 報酬取得
			var prize = BattleScene.instance.battle_result.response_data.clear_reward;

			//② ポップアップ開始
			this.quest_finish_.play( prize );

			this.StartCoroutine( this._checkEnd( in_callback ) );
		}
		
		
		//-----------------------------------------
		///<summary>【基本】チェック</summary>
		//-----------------------------------------
		private IEnumerator _checkEnd( Callback in_callback ){
			while( true ){
				if( this.quest_finish_.isEnd() ){
					//終了した
					break;
				}
				
				yield return null;
			}
			
			in_callback ();
		}
	}
}
