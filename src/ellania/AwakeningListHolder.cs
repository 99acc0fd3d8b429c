/*
 * Character list for the awakening screen. Before the list is redrawn, it tags each entry with
 * icon callbacks that overlay party, other-set, no-evolve, lock or short-material markers. It also
 * turns a tap on an icon into choosing or clearing the awakening base card. Checks read the
 * player's parties and owned cards from GameSystem, and evolution data from the EvolveSearch held
 * by AwakeningMain, which Start and noTouchEvolveCharacter both fetch. A tap goes through
 * _pushIconEvent, which sets the base on AwakeningTop, updates the selected-base flags across the
 * list and sends the FSM back. Every overlay callback goes through createAttachIcon; most also
 * mask the icon, and some disable its collider.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ellania
{
	namespace Awakening
	{
		public class AwakeningListHolder : CharacterListHolder<AwakeningMain> 
		{
			/// <summary>
			/// Overlay prefabs attached to list icons by the set...IconCallback methods; each
			/// callback uses exactly one of them.
			/// </summary>
			[SerializeField]
			private GameObject base_prefab_;
			[SerializeField]
			private GameObject party_prefab_;
			[SerializeField]
			private GameObject shortage_prefab_;
			[SerializeField]
			private GameObject no_evolve_prefab_;
			[SerializeField]
			private GameObject no_enough_material_prefab_;
			[SerializeField]
			private GameObject other_set_prefab_;
			[SerializeField]
			private GameObject lock_prefab_;
			[SerializeField]
			private PointMoveAnimation point_move_animation_;
			public PointMoveAnimation point_move_animation
			{
				get { return point_move_animation_; }
			}
			/// <summary>
			/// Refreshed from AwakeningMain in Start and again at the top of
			/// noTouchEvolveCharacter.
			/// </summary>
			private EvolveSearch evolve_search_ = null;

			/// <summary>
			/// Rebuilds each entry's setCallback chain from scratch, so the markers follow the
			/// current parties, locks and owned materials. Party and other-set markers can stack
			/// with one of the later ones. The later checks form a chain: a card that cannot evolve
			/// gets only the no-evolve marker, a locked card gets only the lock marker, and the
			/// material check runs only for entries not selected as the base.
			/// </summary>
			public void noTouchEvolveCharacter()
			{
				evolve_search_ = Singleton<AwakeningMain>.instance.evolve_serch;
				//　一度、武器も含めて進化可能かを検索する
				foreach(ListCharacterData data in character_list_.character_list)
				{
					//　callbackリセット
					data.setCallback = null;
					//　パーティチェック(進化元のみ)
					if (_isPartyIn(data.card_entity.base_.card_id))
					{
						// Party members stay tappable, because this overlay is attached without
						// masking and without disabling the collider.
						data.setCallback += new SetCallback(setPartyNoTouchIconCallback);
					}
					//他組カードチェック
					if (CardUtility.checkOtherSet(data.card_entity.base_.card_id, false))
					{
						data.setCallback += new SetCallback(setOtherSetIconCallback);
					}
					//　進化検索
					if(!evolve_search_.DoEvolveCheck(data.card_entity))
					{
						data.setCallback += new SetCallback(setNoEvolveIconCallback);
					}
					//　ロックチェック
					else if(data.card_entity.base_.is_lock == 1)
					{
						data.setCallback += new SetCallback(setLockIconCallback);
					}
					else if(!data.is_select_base)
					{
						//　必要素材チェック(進化元のみ)
						List<int[]> evolve_material_list = evolve_search_.GetEvolveMaterialArray(data.card_entity);
						// One marker is added for each evolution pattern whose material ids are
						// not all covered by spare cards.
						foreach (int[] ids in evolve_material_list){
							if(!_isEnoughMaterial(new List<int>(ids)))
							{
								data.setCallback += new SetCallback(setNoEnoughMaterialIconCallback);
							}
						}
					}
				}
				
				character_list_.force_update = true;
			}

			/// <summary>
			/// Returns true when the player owns enough spare cards for one material pattern.
			/// Example: ids {5, 5, 7} become need {5: 2, 7: 1}. Every owned card that is neither in
			/// a party nor locked lowers the count for its base_id. So two spare base-5 cards and
			/// one base-7 card leave {0, 0} and return true, while a single base-5 card leaves 5 at
			/// 1 and returns false. Counts may go below zero, which still passes.
			/// </summary>
			private bool _isEnoughMaterial(List<int> in_material_id_list)
			{
				Dictionary<int, int> need_material = 
					new Dictionary<int, int>();
				var working_list = new List<int>(in_material_id_list);
				// Sorting only orders the distinct ids; the counts below are taken from the
				// unsorted input.
				working_list.Sort();
				// 進化素材リストの整理
				var discrete_material_id =
					working_list.Distinct().ToArray();
				foreach (var item in discrete_material_id)
				{
					var count = 0;
					foreach (var id in in_material_id_list)
					{
						if (id == item) count++;
					}
					need_material.Add(item, count);
				}

				// 素材リストの足切り
				foreach (var item in GameSystem.instance.game_data.card_list_)
				 {
				  	if(!_isPartyIn(item.card_id) && item.is_lock != 1)
					{
						// The keys are copied first because the loop writes to need_material
						// through its indexer, which would break an enumeration over the live key
						// collection.
						List<int> key_list_ = new List<int>(need_material.Keys);
						foreach (var material_id in key_list_)
						{
							if (material_id == item.base_id) 
							{
								need_material[material_id]--;
							}
						}
					}
				}

				foreach (var item in need_material)
				{
					if (item.Value > 0)
					{
						// 進化素材が指定数満たなくなったので、中断する
						return false;
					}
				}

				return true;
			}


			/// <summary>
			/// Clears the select-base mark on every spawned icon and clears is_select_base on every
			/// entry with another card_id, then toggles the tapped card. Tapping the same card
			/// twice therefore leaves nothing selected.
			/// </summary>
			private void setSelectBaseCharacter (ListCharacterIcon in_icon)
			{
				foreach(KeyValuePair<ListCharacterData,Transform> item in character_list_.item_object_list)
				{
					item.Value.GetComponent<ListCharacterIcon>().setSelectBaseIcon(false);
				}

				foreach(ListCharacterData data in character_list_.character_list)
				{
					if(data.card_entity.base_.card_id != in_icon.card_entity.base_.card_id)
					{
						data.is_select_base = false;
					}
				}
				if(!in_icon.character_data.is_select_base)
				{
					in_icon.character_data.is_select_base = true;
					in_icon.setSelectBaseIcon(in_icon.character_data.is_select_base);
				}
				else
				{
					in_icon.character_data.is_select_base = false;
					in_icon.setSelectBaseIcon(in_icon.character_data.is_select_base);
				}
			}

			
			/// <summary>
			/// Ignored while the awakening fade runs. The base on AwakeningTop is updated before
			/// the selection flags change, and the FSM receives Back last.
			/// </summary>
			protected override void _pushIconEvent(ListCharacterIcon in_icon)
			{
				if(!Singleton<AwakeningMain>.instance.awakening_fade.is_fadeing)
				{
					var main = Singleton<AwakeningMain>.instance;
					main.playSe("select");
					_pushTypeBase (in_icon);
					setSelectBaseCharacter (in_icon);
					main.main_fsm.SendEvent("Back");
				}
			}
			
			/// <summary>
			/// AwakeningMain builds this EvolveSearch in its own Awake.
			/// </summary>
			private void Start()
			{
				se_holder_ = Singleton<AwakeningMain>.instance;
				evolve_search_ = Singleton<AwakeningMain>.instance.evolve_serch;
			}

			/// <summary>
			/// Tapping the card already set as base clears the base by passing null. Any other tap
			/// looks the entry up by card_id and makes it the base.
			/// </summary>
			private void _pushTypeBase(ListCharacterIcon in_icon)
			{

				AwakeningData awakening_data = Singleton<AwakeningMain>.instance.awakening_top.awakening_data;

				if(awakening_data.base_card_data != null &&
					awakening_data.base_card_data.card_id == in_icon.card_entity.base_.card_id)
				{
					Singleton<AwakeningMain>.instance.awakening_top.setBaseCharacter(null);
				}
				else
				{
					ListCharacterData target_data = character_list_.getCharacter(in_icon.card_entity.base_.card_id);
					Singleton<AwakeningMain>.instance.awakening_top.setBaseCharacter(target_data);
				}
			}

			/// <summary>
			/// True when the card's level is at or above the master max_level for its base_id;
			/// level 60 against a max of 60 gives true.
			/// </summary>
			private bool _isMaxLevel(CardData in_carddata)
			{
				int card_level = in_carddata.level;
				int max_level = GameSystem.master_storage.getCharacter(in_carddata.base_id).max_level;

				if(card_level >= max_level)
				{
					return true;
				}
				return false;
			}

			/// <summary>
			/// Scans every party's member ids; the argument is compared as a card instance id, not
			/// a base id.
			/// </summary>
			private bool _isPartyIn(long in_instance_id)
			{
				foreach(PartyData party in GameSystem.instance.game_data.party_)
				{
					foreach(long member_id in party.member)
					{
						if(member_id == in_instance_id)
						{
							return true;
						}
					}
				}
				return false;
			}

			private void setBaseCharacterIconCallback(ListCharacterIcon in_icon)
			{
				createAttachIcon(in_icon , base_prefab_, false);
			}

			/// <summary>
			/// The lock, no-evolve, shortage and other-set overlays mask the icon and disable its
			/// collider, so taps on those icons do nothing.
			/// </summary>
			private void setLockIconCallback(ListCharacterIcon in_icon)
			{
				createAttachIcon(in_icon , lock_prefab_, false);
				in_icon.icon_collider.enabled = false;
			}
			
			private void setPartyNoTouchIconCallback(ListCharacterIcon in_icon)
			{
				createAttachIcon(in_icon , party_prefab_, true);
			}

			private void setNoEvolveIconCallback(ListCharacterIcon in_icon)
			{
				createAttachIcon(in_icon , no_evolve_prefab_, false);
				in_icon.icon_collider.enabled = false;
			}

			private void setEvolveShortageIconCallback(ListCharacterIcon in_icon)
			{
				createAttachIcon(in_icon , shortage_prefab_, false);
				in_icon.icon_collider.enabled = false;
			}

			private void setNoEnoughMaterialIconCallback(ListCharacterIcon in_icon)
			{
				createAttachIcon(in_icon , no_enough_material_prefab_, true);
			}

			private void setOtherSetIconCallback(ListCharacterIcon in_icon)
			{
				createAttachIcon(in_icon , other_set_prefab_, false);
				in_icon.icon_collider.enabled = false;
			}

			/// <summary>
			/// in_is_mask false masks the icon; true leaves it unmasked, as the party and
			/// short-material overlays do.
			/// </summary>
			private void createAttachIcon(ListCharacterIcon in_icon , GameObject prefab, bool in_is_mask)
			{
				in_icon.createAtachObject(prefab);
				if(!in_is_mask){
					in_icon.setMask(true);
				}
			}
		}
	}
}
