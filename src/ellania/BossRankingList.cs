/*
 * A ranking list built from BossInfoMain.ranking_list, with the same staggered open and close
 * sequence as the mission list. Each coroutine resets all rows to a start point, disables row
 * input and starts the rows 0.05 seconds apart. It then waits until every row stops and enables
 * input again. is_move_ ignores open or close while a run is in progress, and isEnd reports
 * readiness to BossInfoTab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ellania{
namespace Boss {
	public class BossRankingList : BaseList<BossBattleRankingData>{
		[SerializeField]
		BossRankingItem master_object_;
		bool is_move_;

		public bool active_obj
		{
			get
			{
				return gameObject.activeSelf;
			}
			set
			{
				gameObject.SetActive(value);
			}
		}

		public void open(){
			if( !is_move_ ){
				StartCoroutine(openCoroutine());
			}
		}

		public void close(){
			if( !is_move_ ){
				StartCoroutine(closeCoroutine());
			}
		}

		/// <summary>
		/// Checking is_move_ as well keeps isEnd false for the whole coroutine, including the
		/// staggered start phase.
		/// </summary>
		public bool isEnd(){
			bool ret = true;

			if( !isMoveEnd() ){
				ret = false;
			}

			if( is_move_ ){
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// Index 0 is the start of an open and 1 the start of a close. BossInfoTab.init passes 1,
		/// so rows begin shown.
		/// </summary>
		public void resetPoint( int in_point_idx ){
			foreach( KeyValuePair<BossBattleRankingData,Transform> data in item_object_list ){
				data.Value.GetComponent<BossRankingItem>().resetPoint( in_point_idx );
			}
		}

		bool isMoveEnd(){
			bool ret = true;
			foreach( KeyValuePair<BossBattleRankingData,Transform> data in item_object_list ){
				if( !data.Value.GetComponent<BossRankingItem>().is_move_end ){
					ret = false;
				}
			}
			return ret;
		}

		/// <summary>
		/// Row input is off for the whole animation and is enabled again only after every row has
		/// stopped.
		/// </summary>
		void itemEnabled( bool in_enabled ){
			foreach( KeyValuePair<BossBattleRankingData,Transform> data in item_object_list ){
				data.Value.GetComponent<BossRankingItem>().ui_item_enabled = in_enabled;
			}
		}

		IEnumerator openCoroutine(){
			is_move_ = true;
			resetPoint(0);
			itemEnabled(false);

			foreach( KeyValuePair<BossBattleRankingData,Transform> data in item_object_list ){
				data.Value.GetComponent<BossRankingItem>().open();
				yield return new WaitForSeconds(0.05f);
			}

			// Polling after the stagger loop covers rows whose move outlasts the final 0.05 second
			// wait.
			while( true ){
				if( isMoveEnd() ){
					break;
				}
				yield return null;
			}

			itemEnabled(true);
			is_move_ = false;

			yield return null;
		}

		IEnumerator closeCoroutine(){
			is_move_ = true;
			resetPoint(1);
			itemEnabled(false);
			
			foreach( KeyValuePair<BossBattleRankingData,Transform> data in item_object_list ){
				data.Value.GetComponent<BossRankingItem>().close();
				yield return new WaitForSeconds(0.05f);
			}
			
			while( true ){
				if( isMoveEnd() ){
					break;
				}
				yield return null;
			}
			
			itemEnabled(true);
			is_move_ = false;
			
			yield return null;
		}



        //--------------------------------------------------
        // @breaf リスト作成
        //--------------------------------------------------
        public void setRankingDataList()
        {
            List<BossBattleRankingData> ranking_list = new List<BossBattleRankingData>();
            // Each entry's user name is logged while copying, before the old rows are replaced.
            foreach (BossBattleRankingData data in Singleton<BossInfoMain>.instance.ranking_list)
            {
                Debug.Log("ranking_data:" + data.user_data.name);
                ranking_list.Add(data);
            }

            deleteItemList();
            createItemList(ranking_list);
        }

        void Awake()
        {
            initialize(master_object_);
        }
	}


}
}
