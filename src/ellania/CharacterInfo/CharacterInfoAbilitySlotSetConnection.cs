/*
 * Sends an ability slot set request for the card in the ability list. During the request, launcher
 * and header events are unregistered and colliders on both ability windows are disabled. They are
 * restored on success and on failure. On success, the returned slot data is copied into both the
 * list holder's card and the main card data. The matching list action then runs: toggle for a
 * normal set, unlock when is_unlock_ is set.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoAbilitySlotSetConnection : ellania.State.ConnectionLauncherDesableState
	{
		public bool										is_unlock_			= false;

		public override void		OnEnter()
		{
			Singleton<CharacterInfoMain>.instance.unregistLauncherEvent();
            Singleton<CharacterInfoMain>.instance.unregistHeaderEvent();

			AbilityCardListHolder	list_holder		= Singleton<CharacterInfoMain>.instance.ability_list_holder;
			enableCollider(false);

			long					base_id			= list_holder.card_entity.base_.card_id;
			// An unlock sends instance id 0, because there is no selected item to send.
			long					instance_id		= 0;
			int						slot_index		= list_holder.slot_index;
			if(is_unlock_ == false)
			{
				// For a normal set, the selected item's instance id goes into the request together
				// with the card's base id and the slot index.
				instance_id						= list_holder.current_item.data.instance_id_;
			}
			_request(AbilitySlotSetRequest.Create(base_id, instance_id, slot_index));
		}
        protected override void		_requestSuccess(ServerWebResponse in_response)
		{
			Singleton<CharacterInfoMain>.instance.registLauncherEvent();
			Singleton<CharacterInfoMain>.instance.registHeaderEvent();
			enableCollider(true);

			AbilitySlotSetResponse	ability_slot_set_response = in_response as AbilitySlotSetResponse;
			AbilityCardListHolder	list_holder		= Singleton<CharacterInfoMain>.instance.ability_list_holder;
			// Both copies of the slot data are updated so the list holder and the main screen
			// agree.
			list_holder.card_entity.base_.slot		= ability_slot_set_response.card_data.slot;
			Singleton<CharacterInfoMain>.instance.card_data.slot = ability_slot_set_response.card_data.slot;
			if(is_unlock_ == false)
			{
				list_holder.toggleItem();
			}
			else
			{
				list_holder.unlockItem();
			}
			Finish();
		}
        protected override void		_requestFailure(ServerWebResponse in_response)
		{
			Singleton<CharacterInfoMain>.instance.registLauncherEvent();
			Singleton<CharacterInfoMain>.instance.registHeaderEvent();
			enableCollider(true);

			// Input is restored before the base class handles the failure.
			base._requestFailure(in_response);
		}

		/// <summary>
		/// Switches the colliders of the ability list window and the ability change window
		/// together, through their MoveWindowController.
		/// </summary>
		private void				enableCollider(bool is_enable)
		{
			Singleton<CharacterInfoMain>.instance.ability_list_holder.move_window_controller.collider_controller.setEnable(is_enable);
			Singleton<CharacterInfoMain>.instance.ability_change.move_window_controller.collider_controller.setEnable(is_enable);
		}
	}
}
