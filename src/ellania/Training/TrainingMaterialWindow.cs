/*
 * Shows the chosen materials, the training cost and a warning. setCharacters computes the cost,
 * stores it in training_data.money, and fills the slots in list order before queuing icon
 * downloads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Training {
	public class TrainingMaterialWindow : MonoBehaviour {
		[SerializeField] GameObject warning_object_;
		[SerializeField] SpriteNumber money_object_;
		[SerializeField] List< TrainingMaterialIcon > material_icon_list_;
		[SerializeField] BoxCollider2D collider_;

		//外部データセット関数///////////////////////////////////////////////////
		// お金取得
		public int money()
		{
			return money_object_.number;
		}

		public void setCharacters( List< ListCharacterData > in_icon_list )
		{
			TrainingMain main_instance = Singleton< TrainingMain >.instance;

			int base_level = main_instance.training_top.base_window.base_icon.card_entity.base_.level;

			// The warning shows only when a base is set and no materials are chosen.
			if( main_instance.training_top.training_data.base_instance_id > 0 ){
				if( in_icon_list.Count <= 0 )
				{
					warning_object_.SetActive( true );
				}else {
					// 警告解除
					warning_object_.SetActive( false );
				}
			}else {
				// 警告解除
				warning_object_.SetActive( false );
			}

			// The cost depends only on the base level and the number of materials. Example: base
			// level 20 with three materials gives 3 × 20 × 100 = 6000.
			int money = 0;
			int in_icon_list_count = in_icon_list.Count;
			for( int count = 0; count < in_icon_list_count; ++count )
			{
				money += base_level * 100;
			}

			money_object_.number = money;
			main_instance.training_top.training_data.money = money;

			_setMaterialListIcon( in_icon_list );
		}

		public void setMaterialCollider( bool in_enable )
		{
			// The warning follows the collider state; setCharacters later sets it from the actual
			// material count.
			collider_.enabled = in_enable;
			warning_object_.SetActive( in_enable );
		}
		/// <summary>
		/// Only active slots are checked, so slots hidden by _setMaterialListIcon never count
		/// toward the rarity check against GameDef.RARITY_R.
		/// </summary>
		public bool isMaterialRarity()
		{
			foreach( TrainingMaterialIcon material_icon in material_icon_list_ )
			{
				if( material_icon.gameObject.activeSelf ) {
					if( material_icon.material_icon.card_entity.chara_.rarity >= GameDef.RARITY_R ) {
						return true;
					}
				}
			}

			return false;
		}
		// 処理格納部////////////////////////////////////////////
		void _setMaterialListIcon( List< ListCharacterData > in_icon_list )
		{
			if( material_icon_list_.Count < in_icon_list.Count ) {
				Debug.LogError( "material icon count out of bounds : " + material_icon_list_.Count + "<" + in_icon_list.Count );
			}

			// All slots are hidden first, so slots left over from a longer previous list
			// disappear; then the first N are shown.
			foreach( TrainingMaterialIcon in_icon in material_icon_list_ )
			{
				in_icon.gameObject.SetActive( false );
			}

			IconManager icon_manager = GameSystem.instance.icon_manager;
			int in_icon_list_count = in_icon_list.Count;
			for( int count = 0; count < in_icon_list_count; ++count )
			{
				material_icon_list_[ count ].gameObject.SetActive( true );
				material_icon_list_[ count ].setCharacter( in_icon_list[ count ].card_entity );
				// Each slot's load callback is queued, and a single download call follows the
				// loop.
				icon_manager.addUpdateCallback( material_icon_list_[ count ].material_icon.loadCallback );
			}

			icon_manager.download();
		}

		private void _push()
		{
			Singleton< TrainingMain >.instance.playSe( "select" );
			// Switches the holder to material mode before "Select", so the list rebuild uses the
			// material rules.
			Singleton< TrainingMain >.instance.training_list_holder.setTrainingType( TrainingType.MaterialSelect );
			Singleton< TrainingMain >.instance.main_fsm.SendEvent( "Select" );
		}
	}
}
