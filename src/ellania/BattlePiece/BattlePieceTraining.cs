/*
 * Runs the training page. initialize shows the piece held in temp_piece_data, loads the material
 * rows from BattlePieceTop, then runs calcUpdate. calcUpdate sums each row's gold cost, records
 * each row's use count into training_piece_data, and passes the total to the training button,
 * which decides whether it can be pressed. The other helpers update the exp, level and description
 * texts and dim or restore them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.BattlePiece
{
	public class BattlePieceTraining : MonoBehaviour
	{
		#region Member Variables
		[SerializeField]
		private BattlePieceItem					training_main_item_;
		[SerializeField]
		private List<BattlePieceStoneItem>			training_parts_object_;
		[SerializeField]
		private tk2dUIProgressBar progress_bar_;
		[SerializeField]
		private BattlePieceTrainingPreparation training_button_;

		[SerializeField]
		private tk2dSprite next_exp_sprite_;
		[SerializeField]
		private TextMesh next_exp_text_;

		private BattlepieceData training_data_;

		public BattlepieceData training_data
		{
			get{ return training_data_; }
			set{ training_data_ = value; }
		}
		#endregion

		#region Public Method
		public void initialize()
		{
			// calcUpdate runs after the rows are reset, so the button starts from a total of zero.
			_setBasePiece();
			_setStoneParts();

			calcUpdate();
		}

		public void calcUpdate()
		{
			BattlePieceTop top_p = BattlePieceMain.instance.battle_piece_top;

			int sum_gren = 0;
			int counter = 0;
			// パーツから消費ゴールドの集約.
			foreach( BattlePieceStoneItem parts in training_parts_object_ ){
				sum_gren += parts.getCalcGren();
				// 使用数.
				top_p.training_piece_data.item_type_list[counter] = parts.use_item_counter;
				counter++;
			}
			training_button_.setEnable( sum_gren );
		}

		/// <summary>
		/// 経験値の更新.
		/// </summary>
		public void updateExp()
		{
			BattlePieceTop top_p = BattlePieceMain.instance.battle_piece_top;

			// 強化データを参照経験値などを反映.
			training_data_ = top_p.temp_piece_data;
			// temp_piece_data is read again here, so the caller has to store the updated piece
			// there first.
			next_exp_text_.text = training_data_.next_exp.ToString();
		}

		public void setTextNextExp( int next_exp ){
			next_exp_text_.text = next_exp.ToString();
		}

		public void setTextDescription( int level )
		{
			training_main_item_.setDescription( level );
		}

		public void setTextLevel( int level )
		{
			training_main_item_.setTextLevel( level );
		}

		public int getMaxLevel()
		{
			return training_main_item_.getMaxLevel();
		}

		public void NextExpFontGray()
		{
			TextMesh Description;

			Description = training_main_item_.getDescription();
			// The dimmed state halves the alpha of the description, the next exp sprite and its
			// text; NextExpFontBlack restores full alpha.
			Description.color = new Color( 0.0f, 0.0f,  0.0f, 0.5f);
			next_exp_sprite_.color = new Color( 1.0f, 1.0f,  1.0f, 0.5f);
			next_exp_text_.color = new Color( 0.0f, 0.0f,  0.0f, 0.5f);
		}

		public void NextExpFontBlack()
		{
			TextMesh Description;

			Description = training_main_item_.getDescription();
			Description.color = new Color( 0.0f, 0.0f,  0.0f, 1.0f);
			next_exp_sprite_.color = new Color( 1.0f, 1.0f,  1.0f, 1.0f);
			next_exp_text_.color = new Color( 0.0f, 0.0f,  0.0f, 1.0f);
		}

		#endregion

		#region Private Method
		/// <summary>
		/// ベースとなる装備を表示.
		/// </summary>
		private void _setBasePiece()
		{
			BattlePieceTop top_p = BattlePieceMain.instance.battle_piece_top;
			// 照合データが選択したものなので持ってくる.
			training_data_ = top_p.temp_piece_data;
			BattlePieceCustomData insert_data = new BattlePieceCustomData();
			insert_data.base_ = training_data_;
			training_main_item_.setItem( insert_data );
			top_p.training_piece_data.instance_id = training_data_.battlepiece_id;
			// The bar fill is exp divided by the sum of exp and next_exp: exp 30 and next_exp 70
			// give 0.3. The float casts avoid integer division.
			progress_bar_.Value = training_data_.exp / ((float)training_data_.next_exp + (float)training_data_.exp );
			next_exp_text_.text = training_data_.next_exp.ToString();
		}
		/// <summary>
		/// 強化アイテム（ストーン）のセット.
		/// </summary>
		private void _setStoneParts()
		{
			BattlePieceTop top_p = BattlePieceMain.instance.battle_piece_top;
			int counter = 0;
			foreach( BattlePieceStoneItem parts in training_parts_object_ ){
				// Rows are matched to piece_material_list by position; more rows than its three
				// entries would throw.
				parts.setItem( top_p.piece_material_list[counter] );
				counter++;
			}
		}
		#endregion
	}
}
