/*
 * Enters the boss select screen: it clears the boss battle flag, requests the boss battle list and
 * hides both menus. When _requestSuccess receives the reply, it fills the area menu and then
 * either finishes or jumps to the level menu. If the scene parameter carries
 * BossSystemRecoveryData, the area menu and level list are first restored from it, and the state
 * goes on with the LevelMenu event. is_launcher stays false until the reply has been applied.
 */
using ellania.State;

namespace ellania.Boss
{
	////////////////////////////////
	/// @brief ボスセレクト遷移部分
	////////////////////////////////
	[HutongGames.PlayMaker.ActionCategory("Boss")]
	public class BossSelectConnection : ConnectionBaseState
	{
		public BossSelectConnection() {
		}
		public override void OnEnter()
		{
			// ボス状態解除
			GameSystem.instance.game_data.boss_cache_data_.battle = false;

			// Android向け
			Singleton<BossSelectMain>.instance.is_launcher = false;

			// apiでは一蓮托生で呼び出し、sceneは個別マップ一個を大部屋として扱う。
			this._request( BossBattleListRequest.Create());

			// BGM
			if (!Singleton<BossSelectMain>.instance.isPlayBgm("bgm_boss_menu"))
			{
				// Restarts the menu BGM only when bgm_boss_menu is not already playing, so
				// re-entering keeps the current track running.
				Singleton<BossSelectMain>.instance.stopBgm();
				Singleton<BossSelectMain>.instance.playBgm(0);
			}

			Singleton<BossSelectMain>.instance.area_menu.gameObject.SetActive(false);
			Singleton<BossSelectMain>.instance.level_list.gameObject.SetActive(false);
		}

		///////////////////////////
		/// @brief 通信終了時呼び出し
		///////////////////////////
		protected override void  _requestSuccess(ServerWebResponse in_response)
		{
			// 戻ってきたら復帰する。
			bool is_tip = true;
			var param = GameSystem.scene_manager.getParameter();
			// Only an exact BossSystemRecoveryData type takes the restore branch; a subclass or
			// any other parameter falls through, and is_tip stays true.
			if((param != null) && param.GetType() == typeof(BossSystemRecoveryData))
			{
				BossSystemRecoveryData data = (BossSystemRecoveryData)param;
				
				// リストを作成
				var cached_area_list = new BossBattleAreaData[data.area_data_.Count];
				for(int i=0; i<data.area_data_.Count; ++i)
				{
					cached_area_list[i] = data.area_data_[i];
				}
				
				Singleton<BossSelectMain>.instance.area_menu.select_id = GameSystem.instance.game_data.boss_cache_data_.select_id;

				Singleton<BossSelectMain>.instance.area_menu.setAreaDataList(cached_area_list);

				Singleton<BossSelectMain>.instance.area_menu._setCurrentTab(data.tab_name_);

				// The level list is given boss data from the saved areas, and setAreaDataList is
				// then called again below with the fresh response list.
				var boss_data = Singleton<BossSelectMain>.instance.area_menu.getCurrentBattleData();

				Singleton<BossSelectMain>.instance.level_list.setBossSelectData(boss_data);

				is_tip = false;
			}

			// 一蓮托生で取り出す
			BossBattleListResponse response = in_response as BossBattleListResponse;
			
			// リストを作成
			BossBattleAreaData[] area_list = new BossBattleAreaData[response.area_list.Length];
			for(int i=0;i<response.area_list.Length;++i)
			{
				area_list[i] = new BossBattleAreaData();
				area_list[i].area_id = response.area_list[i].area_id;
				area_list[i].is_open = response.area_list[i].is_open;
				area_list[i].area_name = response.area_list[i].area_name;
				if(response.area_list[ i ].boss_list != null)
				{
					area_list[i].boss_list = new BossBattleData[response.area_list[i].boss_list.Length];
					for(int j=0; j < response.area_list[ i ].boss_list.Length; ++j)
					{
						// Stores each area's bosses in reverse order: with 3 bosses, j=0 lands at
						// index 2 and j=2 at index 0. An area whose boss_list is null gets no boss
						// array.
						int index = response.area_list[i].boss_list.Length - 1 - j;
						area_list[i].boss_list[index] = response.area_list[i].boss_list[j];
					}
				}			
			}

			// Masterに格納する
			Singleton<BossSelectMain>.instance.area_menu.setAreaDataList(area_list);
			
			

			// Android向け
			Singleton<BossSelectMain>.instance.is_launcher = true;

			if(is_tip)
			{
				base.Finish();
			}
			else
			{
				base.Fsm.Event("LevelMenu");
			}
		}



	}
} // namespace
