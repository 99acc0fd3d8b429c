/*
 * Holds the shared state of the battle piece screens. It owns the equip, list, training and
 * production pages, the event listener, and the data that PlayMaker states pass between them.
 * setBattlePiece rebuilds the local piece list from a server array as deep copies, and
 * getBattlePiece finds one entry by instance id. States write temp_piece_data, equip_change_data
 * or training_piece_data before firing a transition, and the next state reads them back.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.BattlePiece
{
	/// <summary>
	/// 各ページのデータをまとめたもの.
	/// </summary>
	public class BattlePieceTop : MonoBehaviour
	{

		#region Member Variables
		[SerializeField]
		private BattlePieceEquip		piece_equip_;
		[SerializeField]
		private BattlePieceList			piece_list_;
		[SerializeField]
		private BattlePieceTraining		piece_training_;
		[SerializeField]
		private BattlePieceProduction	piece_production_;
		[SerializeField]
		private BattlePieceEventListener event_lisnener_;
		[SerializeField]
		private BattlePieceItem			master_object_;
		[SerializeField]
		private PointMoveAnimation      animation_title_;
		/// <summary>
		/// Instance ids of the equipped pieces, five entries. They are sent to the server as they
		/// are, and PieceListCreateState searches them to mark equipped rows.
		/// </summary>
		private long[]					equip_list_ = new long[5];
		// 戦総合力用の情報付き戻り値.
		private List<BattlePieceCustomData> battle_piece_list_ = new List<BattlePieceCustomData> ();

		/// <summary>
		/// Three materials, matched by index to the training page's stone rows in
		/// BattlePieceTraining._setStoneParts.
		/// </summary>
		private BattlepieceMaterialData[] piece_material_list_ = new BattlepieceMaterialData[3];

		private int campaign_type_ = -1;
		private BattlePiecePageUndo undo_manager_ = new BattlePiecePageUndo();
        private EquipChangeData equip_change_data_ = new EquipChangeData();
		private TrainingPieceData training_piece_data_ = new TrainingPieceData();

		#endregion
		public BattlepieceData	temp_piece_data
		{
			get;
			set;
		}

		public ExpGaugeData		training_before_data
		{
			get;
			set;
		}

		public ExpGaugeData		training_after_data
		{
			get;
			set;
		}

		public BattlePieceEquip piece_equip { get { return piece_equip_; } }
		public BattlePieceList piece_list { get { return piece_list_; } }
		public BattlePieceTraining piece_training { get { return piece_training_; } }
		public BattlePieceProduction piece_production { get { return piece_production_; } }
		public BattlePieceEventListener event_lisnener { get { return event_lisnener_; } }
		public BattlePieceItem master_object { get { return master_object_; } }
		public List<BattlePieceCustomData> battle_piece_list {
			get{ return battle_piece_list_; }
			set{ battle_piece_list_ = value; }
		}

		public PointMoveAnimation animation_title { get { return animation_title_; } }
		public long[] equip_list{
			get{ return equip_list_; }
			set{ equip_list_ = value; }
		}

		public BattlepieceMaterialData[] piece_material_list{
			get{ return piece_material_list_; }
			set{ piece_material_list_ = value; }
		}
		public int campaign_type
		{
			get{ return campaign_type_; }
			set{ campaign_type_ = value; }
		}

		public EquipChangeData equip_change_data{
			get{ return equip_change_data_; }
			set{ equip_change_data_ = value; }
		}

		public TrainingPieceData training_piece_data
		{
			get{ return training_piece_data_; }
			set{ training_piece_data_ = value; }
		}

		public BattlePiecePageUndo undo_manager
		{
			get{ return undo_manager_; }
			set{ undo_manager_ = value; }
		}

		#region Public Method
		/// <summary>
		/// The lock helpers treat the list and equip pages as one: a flag on either page counts,
		/// and clearing resets both.
		/// </summary>
		public bool getLockDiffFlg()
		{
			if (piece_list_.lock_diff_flag || piece_equip_.lock_diff_flag) {
				return true;
			}
			return false;
		}

		public void setOffLockDiffFlg()
		{
			piece_list_.setOffLockDiff();
			piece_equip_.setOffLockDiff();
		}

		public bool getLockFlg()
		{
			if (piece_list_.lock_mode || piece_equip_.lock_mode) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// ページ更新前に行う下準備.
		/// </summary>
		public void refresh()
		{
			// 変更予定情報の初期化.
			equip_change_data_.equip_number	= -1;
			// Both are set to -1 so that values from an earlier selection do not carry over into
			// the new page.
			equip_change_data_.instance_id	= -1;
        }

		public void setBattlePiece( BattlepieceData[] in_array )
		{
            // The list is cleared first, so afterwards it mirrors in_array alone; an empty array
            // leaves it empty.
            battle_piece_list_.Clear();
			foreach( BattlepieceData data_ in in_array ){
				// 総合戻り値の作成.
				BattlepieceData org_data = new BattlepieceData();
                org_data.battlepiece_id = data_.battlepiece_id;
                org_data.base_id = data_.base_id;
                org_data.level = data_.level;
                org_data.next_exp = data_.next_exp;
                org_data.exp = data_.exp;
                org_data.is_lock = data_.is_lock;
				// param is copied element by element, so later edits to the local list do not
				// change the caller's array, and the reverse holds too.
				org_data.param = new int[ data_.param.Length ];
				for( int i = 0, max = data_.param.Length; i < max; ++i ){
					org_data.param[i] = data_.param[i];
				}

				BattlePieceCustomData add_data = new BattlePieceCustomData();
				add_data.base_ = org_data;

				// 総合戻り値リストに格納.
				battle_piece_list_.Add( add_data );
			}
		}

        /// <summary>
        /// 戦闘力ありの戻り値から返却
        /// </summary>
        /// <returns>The battle piece.</returns>
        /// <param name="in_instance_id">In instance identifier.</param>
        public BattlepieceData getBattlePiece( long in_instance_id ){
			// Linear search by battlepiece_id. On no match it logs a warning and returns null, so
			// callers have to check the result.
			foreach( BattlePieceCustomData data in battle_piece_list_ ) {
				if( data.base_.battlepiece_id == in_instance_id ){
					return data.base_;
				}
			}
			Debug.LogWarning("BattllPiece no match. in_instance_id = "+ in_instance_id );
			return null;
		}
        #endregion

        #region MonoBehaviour Method
        private void Awake(){
			
			// The list page is initialized once with master_object_ here, before any state fills
			// it with rows.
			piece_list_.initialize<BattlePieceItem>( master_object_ );
		}
		#endregion
	}

	/// <summary>
	/// 交換情報.
	/// </summary>
	public class EquipChangeData
	{
		public long equip_number;
		public long instance_id;
	}
	/// <summary>
	/// 強化情報.
	/// </summary>
	public class TrainingPieceData
	{
		public long			instance_id;
		/// <summary>
		/// Chosen use counts, one per material row, written by BattlePieceTraining.calcUpdate.
		/// </summary>
		public int[]		item_type_list = new int[3];
	}
}
