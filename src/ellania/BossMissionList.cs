/*
 * A list of mission rows built from BossInfoMain.select_mission_data, with staggered open and
 * close animations. Each coroutine resets every row to a start point, disables row input and
 * starts each row 0.05 seconds apart. It then waits until every row has finished moving and
 * enables input again. is_move_ drops further open or close calls meanwhile, and isEnd is what
 * BossInfoTab checks before switching tabs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ellania{
namespace Boss {
	public class BossMissionList : BaseList<Mission>{
		[SerializeField]
		BossMissionItem master_object_;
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
		/// True only when no coroutine is running and every row has finished. With no rows, it is
		/// true whenever no coroutine runs.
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

		public void resetPoint( int in_point_idx ){
			foreach( KeyValuePair<Mission,Transform> data in item_object_list ){
				data.Value.GetComponent<BossMissionItem>().resetPoint( in_point_idx );
			}
		}

		bool isMoveEnd(){
			bool ret = true;
			// The loop does not stop at the first moving row, and any one moving row makes the
			// result false.
			foreach( KeyValuePair<Mission,Transform> data in item_object_list ){
				if( !data.Value.GetComponent<BossMissionItem>().is_move_end ){
					ret = false;
				}
			}
			return ret;
		}


		void itemEnabled( bool in_enabled ){
			foreach( KeyValuePair<Mission,Transform> data in item_object_list ){
				data.Value.GetComponent<BossMissionItem>().ui_item_enabled = in_enabled;
			}
		}

		IEnumerator openCoroutine(){
			is_move_ = true;
			resetPoint(0);
			itemEnabled(false);

			foreach( KeyValuePair<Mission,Transform> data in item_object_list ){
				data.Value.GetComponent<BossMissionItem>().open();
				// Each row waits 0.05 seconds after starting. For example, with 10 rows the last
				// starts about 0.45 seconds after the first.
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

		IEnumerator closeCoroutine(){
			is_move_ = true;
			resetPoint(1);
			itemEnabled(false);
			
			foreach( KeyValuePair<Mission,Transform> data in item_object_list ){
				data.Value.GetComponent<BossMissionItem>().close();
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
        public void setMissionDataList()
        {
            // The source data is copied into a new list before the old rows are deleted and new
            // ones created from it.
            List<Mission> mission_list = new List<Mission>();
            foreach (Mission data in Singleton<BossInfoMain>.instance.select_mission_data)
            {
                Debug.Log("mission_data:" + data.mission_title);
                mission_list.Add(data);
            }

            deleteItemList();
            createItemList(mission_list);
        }

        void Awake()
        {
            // Hands the row template to the base list when the object wakes.
            initialize(master_object_);
        }
	}


}
}
