/*
 * Starts loading the displayed card's texture behind a short loading indicator and finishes once
 * AssetBundleManager reports it is done. A load error aborts, ends the indicator and fires
 * "Error".
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoLoadCardState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			// Any pending bundle work is stopped before the new load is queued.
			AssetBundleManager.Abort();

			CharacterInfoData	data		= GameSystem.scene_manager.getParameter() as CharacterInfoData;
			if(data == null)
			{
				UnityEngine.Debug.Log("CharacterInfoData null error");
                // With a missing parameter, no load or indicator is started.
                return;
			}
			CardData			card_data = data.temp_card_data;

			if(card_data != null)
			{
				// In Ability mode, no card texture is loaded.
				if(data.mode != CharacterInfoData.Mode.Ability)
				{
					CardObject			card_object = Singleton<CharacterInfoMain>.instance.card_object;
					card_object.load(card_data.base_id, card_object.loadTexture, loadError);
					UnityEngine.Debug.Log("character_id="+card_data.base_id);
				}
			}
			GameSystem.instance.loading.StartShortLoading();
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
			GameSystem.instance.loading.EndLoading();
			Fsm.Event("Error");
		}
	}
}
