/*
 * Coordinates the base window, the material window and the training button, and owns the
 * TrainingData being built: base id, material id list and cost. On each material update it
 * recomputes the cost through the material window, then the skill-up flag and id list, and then
 * re-checks the training button against the player's gold.
 */
using System.Collections.Generic;
using UnityEngine;

using ellania.TrainingAwakeningCommon;

namespace ellania.Training {
	public class TrainingTop : MonoBehaviour {
		[SerializeField] TrainingBaseWindow			base_window_;
		[SerializeField] TrainingMaterialWindow		material_window_;
		[SerializeField] TrainingButton				training_button_;
		[SerializeField] ProductionController		move_animation_;
		[SerializeField] PointMoveAnimation			animation_back_;
		[SerializeField] PointMoveAnimation			animation_title_;
		[SerializeField] TrainingConfirmationPopup	confirmation_popup_;

		TrainingData		training_data_			= new TrainingData();
		TrainingResultData	training_result_data_	= new TrainingResultData();
		TrainingReadyData	training_ready_data_	= new TrainingReadyData();

		public TrainingResultData	training_result_data { get { return training_result_data_; }
														   set { training_result_data_ = value; } }
		public TrainingReadyData	training_ready_data	{ get { return training_ready_data_; }
														  set { training_ready_data_ = value; } }
		public TrainingData		training_data { get { return training_data_; } }
		public TrainingBaseWindow	base_window { get { return base_window_; } }
		public ProductionController	move_animation { get { return move_animation_; } }
		public PointMoveAnimation	animation_back { get { return animation_back_; } }
		public PointMoveAnimation	animation_title { get { return animation_title_; } }
		public TrainingConfirmationPopup confirmation_popup { get { return confirmation_popup_; } }

		////パブリック関数/////////////////////////////////////////////
		public void setBaseCharacter( CardEntity in_entity )
		{
			base_window_.setCharacter( in_entity );
			// A null entity clears the window and disables the material area but leaves
			// base_instance_id as it is; _pushTypeBase resets it.
			if( in_entity != null ) {
				material_window_.setMaterialCollider( true );
				training_data_.base_instance_id = in_entity.base_.card_id;
			}else {
				base_window_.setNoCharacter();
				material_window_.setMaterialCollider( false );
			}
		}

		/// <summary>
		/// This overload sets the window and the id but does not touch the material window.
		/// </summary>
		public void setBaseCharacter( long in_instance_id )
		{
			base_window_.setCharacter( in_instance_id );
			training_data_.base_instance_id = in_instance_id;
		}

		public void setMaterialCharacters( List< ListCharacterData > in_icon_list )
		{
			// Must run first, because it writes training_data_.money, which _setTrainingButton
			// compares with the gold total.
			material_window_.setCharacters( in_icon_list );
			bool skill_up = false;
			List< long > id_list = new List< long >();
			foreach( ListCharacterData list_character in in_icon_list )
			{
				id_list.Add( list_character.card_entity.base_.card_id );
				// Skill-up is shown when any material shares the base's deck_group_id and the base
				// skill_lv is 4 or below. Example: a same-group material with base skill 4 gives
				// true; with base skill 5 it gives false.
				if( list_character.card_entity.chara_.deck_group_id == base_window_.base_icon.card_entity.chara_.deck_group_id
					&& base_window_.base_icon.card_entity.base_.skill_lv <= 4 ) {
					skill_up = true;
				}
			}
			base_window_.setSkillUp( skill_up );
			// A new list replaces the old one on every call.
			training_data_.material_instance_id_list = id_list;
			checkTrainingButton();
		}

		// ボタンチェック
		public void checkTrainingButton()
		{
			_setTrainingButton( training_data_ );
		}

		// 素材でレアリティに３以上あるかをチェックして、警戒ウィンドウをだすかどうか確認( ３以上が入ってたらダメってポップアップをだす)
		public bool isMaterialRarity()
		{
			return material_window_.isMaterialRarity();
		}

		// お金の値を取るための、処理格納
		public int getMoney()
		{
			return material_window_.money();
		}
		///処理格納部/////////////////////////////////////////////
		void _setTrainingButton( TrainingData in_training_data )
		{
			// The two flags are independent. training_flg needs a base id above 0 and at least one
			// material; gold_flg needs gold of at least the cost. Example: 5000 gold against a
			// cost of 6000 clears only gold_flg.
			bool training_flg = true;
			bool gold_flg = true;

			// 未設定項目があったらしないボタン
			if( in_training_data.base_instance_id <= 0 ) {
				training_flg = false;
			}

			if( in_training_data.material_instance_id_list.Count <= 0 ) {
				training_flg = false;
			}

			UserData user_data = GameSystem.instance.game_data.user_data;
			Debug.Log( " have " + user_data.gold_num + " cost " + in_training_data.money );

			if( user_data.gold_num < in_training_data.money ) {
				gold_flg = false;
			}

			training_button_.setTrainingButton( training_flg, gold_flg );
		}
	}
}
