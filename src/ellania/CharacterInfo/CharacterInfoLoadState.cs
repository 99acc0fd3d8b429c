/*
 * Loads the displayed character's assets, and finishes when AssetBundleManager reports it is done.
 * The loading indicator is always ended on exit. On error, loading is aborted, the player
 * controller is disposed and "Error" is fired.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoLoadState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			CharacterInfoData		data				= GameSystem.scene_manager.getParameter() as CharacterInfoData;
			CardData				card_data			= data.temp_card_data;

			CharacterBase			character_base		= GameSystem.master_storage.getCharacter(card_data.base_id);
			// The load is queued only for characters found in master storage whose not_battle is
			// 0.
			if(character_base != null && character_base.not_battle == 0)
			{
				// Registers only the error callback before the character is set and the load or
				// download is started.
				AssetBundleManager.Load(null, null, null, loadError);
				Singleton<CharacterInfoMain>.instance.status.player_controller.setCharacter(card_data.base_id);
				AssetBundleManager.LoadStorageOrDownloadStart();
				// The indicator is started only when it is not already showing, so it is not
				// restarted.
				if(GameSystem.instance.loading.enabled == false)
				{
					GameSystem.instance.loading.StartShortLoading();
				}
			}
		}

		public override void OnExit()
		{
			GameSystem.instance.loading.EndLoading();
		}

		public override void OnUpdate()
		{
			if(AssetBundleManager.IsDone)
			{
				Finish();
			}
		}

		private void				loadError()
		{
			AssetBundleManager.Abort();
			Singleton<CharacterInfoMain>.instance.status.player_controller.dispose(true);
			Fsm.Event("Error");
		}
	}
}
