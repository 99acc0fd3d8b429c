/*
 * A tab bar that switches the boss info panel between a ranking list and a mission list, and
 * slides the whole bar in or out with a PointMoveAnimation. open and close run coroutines that
 * disable both tab buttons while the move runs and enable them afterwards. is_move_ drops further
 * open or close calls until the move ends. The ranking and mission handlers flip the button
 * images, then open one list and close the other, but only when neither list is still animating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ellania{
namespace Boss {
	public class BossInfoTab : MonoBehaviour {
		[SerializeField]
		PointMoveAnimation point_move_;
		[SerializeField]
		BossInfoTabButton ranking_button_;
		[SerializeField]
		BossInfoTabButton mission_button_;
		[SerializeField]
		BossRankingList ranking_list_;
		[SerializeField]
		BossMissionList mission_list_;
		/// <summary>
		/// True while openCoroutine or closeCoroutine is running.
		/// </summary>
		bool is_move_;

		public bool is_move_end
		{
			get
			{
				return point_move_.isEnd();
			}
		}

		public void init()
		{
			ranking_button_.setButtonImage(true);
			mission_button_.setButtonImage(false);

			ranking_list_.setRankingDataList();
			mission_list_.setMissionDataList();

			// Point 1 is where an open ends, so ranking rows start shown, while mission rows sit
			// at point 0, the start of an open.
			ranking_list_.resetPoint(1);
			mission_list_.resetPoint(0);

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

		void _pushRanking(){
                if (Singleton<BossInfoMain>.instance.is_launcher_push)
                {
                    return;
                }

			// is_enabled is the selected state set by setButtonImage, so pressing the tab that is
			// already selected does nothing.
			if( ranking_button_.is_enabled ){
				return;
			}

			if( !ranking_list_.isEnd() ){
				return;
			}
			if( !mission_list_.isEnd() ){
				return;
			}

                        Singleton<BossInfoMain>.instance.playSe("select");
			ranking_button_.setButtonImage(true);
			mission_button_.setButtonImage(false);

			ranking_list_.open();
			mission_list_.close();
		}

		void _pushMission(){
                if (Singleton<BossInfoMain>.instance.is_launcher_push)
                {
                    return;
                }

			if( mission_button_.is_enabled ){
				return;
			}

			if( !ranking_list_.isEnd() ){
				return;
			}
			if( !mission_list_.isEnd() ){
				return;
			}

                        Singleton<BossInfoMain>.instance.playSe("select");
			ranking_button_.setButtonImage(false);
			mission_button_.setButtonImage(true);

			ranking_list_.close();
			mission_list_.open();
		}


		 /// <summary>
		 /// Open moves from point 0 to 1, and close moves from 1 to 2.
		 /// </summary>
		 void openItem(){
			point_move_.current_idx = 0;
			point_move_.resetCurrentdPoint();
			point_move_.setPoint(1);
		}

		 void closeItem(){
			point_move_.current_idx = 1;
			point_move_.resetCurrentdPoint();
			point_move_.setPoint(2);
		}


		void resetPoint(int index){
			point_move_.current_idx = index;
			point_move_.resetCurrentdPoint();
		}

		IEnumerator openCoroutine(){
			is_move_ = true;
			resetPoint(0);
			itemEnabled(false);
			openItem();

			// Waits frame by frame until the animation reports its end. Until then, is_move_ stays
			// true and open and close are ignored.
			while( true ){
				if( isEnd() ){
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
			closeItem();

			while( true ){
				if( isEnd() ){
					break;
				}
				yield return null;
			}

			itemEnabled(true);
			is_move_ = false;
			yield return null;
		}

		void itemEnabled(bool in_enabled){
			ranking_button_.item_enabled = in_enabled;
			mission_button_.item_enabled = in_enabled;
		}

		bool isEnd(){
			bool ret = true;

			if( !point_move_.isEnd() ){
				ret = false;
			}

			return ret;
		}

	}
}
}
