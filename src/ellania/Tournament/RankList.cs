/*
 * Shows the tournament player ranking as a pooled scroll list. PlayerRankingList.initialize builds
 * a SpawnPool from a PlayerRankingItem prefab and must run before createItemList, which sizes the
 * scroll area, sets the border text and spawns rows. Update then spawns rows as the list scrolls
 * and, while is_reflesh is set, despawns rows outside the range. Both classes read the current
 * round's win_rank from the TournamentRank singleton, the item to pick backgrounds and the list to
 * draw a border line under the qualifying cutoff.
 */
using UnityEngine;
using System.Collections.Generic;

using PathologicalGames;
using ellania.Menu;

namespace ellania.Tournament
{
    /// <summary>
    /// One ranking row. rank is compared with the player's own rank_order to mark their row and
    /// with win_rank to pick the background.
    /// </summary>
    public class PlayerRankingData
    {
		public int      rank;
		public long     card_id;
		public string   name;
		public int      win_point;
		public int      win_per;
		public int      lives;
		public int      turn;
    }


	/// <summary>
	/// Pooled row view. setItem runs each time the pool hands this object out, so every text,
	/// sprite and background it shows is reassigned.
	/// </summary>
	public class PlayerRankingItem : BaseItem<PlayerRankingData>
	{
		private TournamentRank rank_main_ = null;
		private TournamentDetail rank_detail_ = null;
		private PlayerRankingData ranking_data_ = null;
		[SerializeField]
		private GameObject[] bg_;
		[SerializeField]
		private SpriteNumberLite rank_sprite_number_;
		[SerializeField]
		private tk2dSprite chara_icon_;
		[SerializeField]
		private UnityEngine.TextMesh name_text_;
		[SerializeField]
		private UnityEngine.TextMesh winpoint_text_;
		[SerializeField]
		private UnityEngine.TextMesh winper_text_;
		[SerializeField]
		private UnityEngine.TextMesh lives_text_;
		[SerializeField]
		private UnityEngine.TextMesh turn_text_;
		[SerializeField]
		private GameObject mine_;
		/// <summary>
		/// Row height in local units, used by the list for both content length and row spacing;
		/// defaults to 70.
		/// </summary>
		[SerializeField]
		private int height_ = 70;
		public override int getHeight()
		{
			return height_;
		}

		public override void setItem(PlayerRankingData in_item)
		{
			rank_main_ = Singleton<TournamentRank>.instance;
			rank_detail_ = rank_main_.tournament_detail;

			int round_no = rank_detail_.tournament_info.round_no;

			ranking_data_ = in_item;
			// The sprite name is the card id padded to eight digits, so 1234 gives icon00001234.
			chara_icon_.SetSprite("icon" + (ranking_data_.card_id).ToString ("D8"));
			name_text_.text = ranking_data_.name;
			//勝ち点のフォントサイズを調整
			if (ranking_data_.win_point >= 100000){
				// 100000 and above uses size 4, 10000 to 99999 uses 5, and anything lower uses 6.
				winpoint_text_.characterSize = 4;
			}else if (ranking_data_.win_point >= 10000){
				winpoint_text_.characterSize = 5;
			}else{
				winpoint_text_.characterSize = 6;
			}
			winpoint_text_.text = ranking_data_.win_point.ToString();
			winper_text_.text = ranking_data_.win_per.ToString() + "％";
			lives_text_.text = ranking_data_.lives.ToString();
			turn_text_.text = ranking_data_.turn.ToString();

			//自分のデータかどうか
			if ((rank_main_.tournament_detail.tournament_record.rank_order == ranking_data_.rank))  
			{
				//自分の場合
				mine_.SetActive(true);
			}
			else 
			{
				//自分以外の場合
				mine_.SetActive(false);
			}

			//順位に応じて背景を変更
			if (ranking_data_.rank == 1) {
				// Ranks 1 to 3 each get their own background at indices 0 to 2. Any other rank up
				// to the round's win_rank uses 3 and the rest use 4, so bg_ needs at least five
				// entries.
				ChangeRankingBg(0);
			} else if (ranking_data_.rank == 2){
				ChangeRankingBg(1);
			} else if (ranking_data_.rank == 3){
				ChangeRankingBg(2);
			} else if (ranking_data_.rank <= rank_detail_.tournament_round_info[round_no -1].win_rank){
				//勝利基準より上は金色
				ChangeRankingBg(3);
			} else 
			{
				ChangeRankingBg(4);
			}

			if (ranking_data_.rank >= 100000){
				rank_sprite_number_.number = 99999;
			} else 
			{
				rank_sprite_number_.number = ranking_data_.rank;
			}

			if (ranking_data_.rank >= 10000){
				// Ranks of 10000 or more get five digits at 0.8 scale with a tighter offset; lower
				// ranks get four digits at full scale.
				rank_sprite_number_.horizontal_offset = 19;
				rank_sprite_number_.digit = 5;
				rank_sprite_number_.scale = new Vector3(0.8f,0.8f,0.8f);
			} else 
			{
				rank_sprite_number_.horizontal_offset = 22;
				rank_sprite_number_.digit = 4;
				rank_sprite_number_.scale = new Vector3(1f,1f,1f);
			}
			rank_sprite_number_.number = ranking_data_.rank;
			rank_sprite_number_.gameObject.SetActive(true);


		}


		public void SetMine (bool mine)
		{
			if (mine)
			{
				mine_.SetActive(true);
			} else 
			{
				mine_.SetActive(false);
			}
		}

		/// <summary>
		/// Hides every background, then shows only bg_[id], so exactly one stays active.
		/// </summary>
		private void ChangeRankingBg(int id)
		{
			foreach (var bg_object in bg_)
			{
				bg_object.SetActive(false);
			}
			bg_[id].SetActive(true);
		}
	}

	public class PlayerRankingList : MonoBehaviour {
		private TournamentRank rank_main_ = null;
		private TournamentDetail rank_detail_ = null;

		private PathologicalGames.SpawnPool spawn_pool_;

		private PlayerRankingItem spawn_master_object_;

		private List<PlayerRankingData> item_list_;
		
		/// <summary>
		/// Holds the rows currently spawned, paired with their data. _checkIdentical searches it by
		/// object name, and _reflesh removes the entries it despawns.
		/// </summary>
		private List<KeyValuePair<PlayerRankingData, Transform>> item_object_list_;

		/// <summary>
		/// Items per line. With 1 each item takes a full row; otherwise items fill across by
		/// getWidth before moving down one height.
		/// </summary>
		[SerializeField]
		private int      column_ = 1;
		public List<KeyValuePair<PlayerRankingData, Transform>> item_object_list 
		{
			get { return item_object_list_; }
		}

		/// <summary>
		/// When false, Update still spawns newly reached rows but never despawns any.
		/// </summary>
		private bool is_reflesh_ = true;
		public bool is_reflesh
		{
			get { return is_reflesh_; }
			set { is_reflesh_ = value; }
		}

		/// <summary>
		/// Recomputed on each _spawn pass; true only when some item's rank equals the round's
		/// win_rank.
		/// </summary>
		private bool border_line_active = false;
		[SerializeField]
		private GameObject border_line_;
		[SerializeField]
		private UnityEngine.TextMesh border_line_text_;

		[SerializeField]
		private tk2dUIScrollableArea scroll_area_;
		public tk2dUIScrollableArea scroll_area
		{
			get { return scroll_area_; }
		}

		[SerializeField]
		private Transform area_parent_;

		[SerializeField]
		private ScrollbarResize scrollbar_resize_;

		[SerializeField]
		private float offset_x_;

		[SerializeField]
		private float offset_y_;

		/// <summary>
		/// Last seen scroll offset, the negated area_parent_ y; Update acts only when it changes.
		/// </summary>
		private float top_position_;
		
		
		public void initialize(PlayerRankingItem in_master_object)
		{
			this.spawn_master_object_ = in_master_object;
			// The pool is named after the item's runtime type name, and spawned rows are named
			// with the same name plus an index.
			this.spawn_pool_ = PathologicalGames.PoolManager.Pools.Create(spawn_master_object_.GetType().Name);
			this.spawn_pool_.CreatePrefabPool(new PathologicalGames.PrefabPool(spawn_master_object_.transform));    
			
			this.item_object_list_ = new List<KeyValuePair<PlayerRankingData, Transform>>();
		}
		
		public List<PlayerRankingData> item_list
		{
			get { return this.item_list_; }
			set { this.item_list_ = value; }
		}
		
		public void createItemList(List<PlayerRankingData> in_list)
		{
			enabled = true;
			this.item_list_ = in_list;
			
			// One item height per line of column_ items. With 25 items, column_ 2 and height 70,
			// this gives (24/2 + 1) * 70 = 910.
			var height = spawn_master_object_.getHeight() * ((in_list.Count - 1) / column_ + 1);
			
			// Resets the scroll to the top before the content length changes.
			scroll_area_.Value = 0;
			scroll_area_.ContentLength = height;
			
			
			if (scrollbar_resize_ != null) {
				scrollbar_resize_.ResizeScrollBar(scroll_area_);
				
				} else {
				Debug.LogWarning("scrollbar_resize_ is null");
			}

			// The text is set before spawning, and the _spawn pass below decides whether the
			// border line is shown.
			SetBorderLineText();

			top_position_ = - area_parent_.localPosition.y;
			this._spawn(top_position_);
			if (border_line_active)
			{
				// With a border row present, the content grows by 60, which covers the 40-unit gap
				// _spawn inserts below the cutoff row.
				scroll_area_.ContentLength = height + 40 + 20;
			}
			border_line_.SetActive(border_line_active);
		}
		
		/// <summary>
		/// Disables Update, then forgets and despawns every pooled row. It clears the list given to
		/// createItemList in place, so the caller's list object is emptied too.
		/// </summary>
		public void deleteItemList()
		{
			enabled = false;
			
			this.item_object_list_.Clear();
			this.spawn_pool_.DespawnAll();
			
			if (this.item_list_ != null) {
				this.item_list_.Clear();
			}
		}
		
		private void Awake()
		{
			// Update stays off until createItemList enables the component, so it never runs before
			// item_list_ is set.
			enabled = false;
		}
		
		private void Update()
		{
			// Only a change in the parent's y triggers a spawn pass, followed by a despawn pass if
			// is_reflesh_ is set.
			float top = -area_parent_.localPosition.y;
			if (top_position_ != top) {
				top_position_ = top;
				
				this._spawn(top_position_);
				
				if (is_reflesh_) {
					this._reflesh(top_position_);
				}
			}
		}
		
		/// <summary>
		/// Walks every item and advances x and y even for items it does not spawn, so positions
		/// match the full list. An item is taken from the pool only if its y is at most
		/// in_top_position - offset_y_ plus one height and no row with its name is already spawned.
		/// </summary>
		private void _spawn(float in_top_position)
		{
			var x = offset_x_;
			var y = offset_y_;
			
			int clm_counter = 0;

			rank_main_ = Singleton<TournamentRank>.instance;
			rank_detail_ = rank_main_.tournament_detail;

			border_line_active = false;

			for (int i = 0; i < item_list_.Count; ++i) {
				bool border_flag = false;
				//勝利基準のを探す
				if (rank_detail_ != null)
				{
					int round_no = rank_detail_.tournament_info.round_no;
					// round_no is 1-based. The item whose rank equals this round's win_rank gets
					// the border line drawn below it.
					if (rank_detail_.tournament_round_info[round_no -1].win_rank == item_list_[i].rank)
					{
						border_flag = true;
					}
				}

				// Names look like PlayerRankingItem007; _checkIdentical uses them to skip rows
				// already spawned.
				var name = spawn_master_object_.GetType().Name + i.ToString("D3");
				
				// 範囲内のもののみ表示
				if (y <= in_top_position - offset_y_ + spawn_master_object_.getHeight() &&
				    !_checkIdentical(name)) {
					
					Transform item_obj = this.spawn_pool_.Spawn(spawn_master_object_.name);
					item_obj.parent = this.area_parent_;
					item_obj.gameObject.layer = this.area_parent_.gameObject.layer;
					ScriptHelper.SetLayerAllChildren(item_obj, area_parent_.gameObject.layer);
					item_obj.name = name;
					item_obj.localPosition = new Vector3(x, y, 0f);
					
					PlayerRankingItem item = item_obj.GetComponent<PlayerRankingItem>();
					item.owner = this.gameObject;
					item.setItem(item_list_[i]);
					this.item_object_list_.Add(new KeyValuePair<PlayerRankingData, Transform>(item_list_[i], item_obj));
				}
				
				// 配置場所更新
				clm_counter++;
				// After column_ items, y drops one height and x returns to offset_x_; otherwise x
				// moves right by one width. With column_ 2, items 0 and 1 share a line.
				if (clm_counter >= column_) {
					clm_counter = 0;
					y -= spawn_master_object_.getHeight();
					x = offset_x_;
				} else {
					x += spawn_master_object_.getWidth();
				}

				//勝利基準の下に境界線を表示
				if (border_flag)
				{
					var local = border_line_.transform.localPosition;
					// The line sits 15 above the next row's y, and the 40-unit gap pushes every
					// later row down.
					border_line_.transform.localPosition = new Vector3(local.x, y + 15, local.z);
					y -= 40;
					border_line_active = true;
				}
			}
		}
		
		/// <summary>
		/// Collects spawned rows that are more than one height above in_top_position, or whose y -
		/// offset_y_ is below in_top_position + offset_y_ - VisibleAreaLength. They are despawned
		/// in a second loop because item_object_list_ cannot change while it is being enumerated.
		/// </summary>
		private void _reflesh(float in_top_position)
		{
			var delete_list = new List<KeyValuePair<PlayerRankingData, Transform>>();
			
			
			// 範囲外にあるものを削除リストに追加
			foreach (var item in item_object_list_) {
				if (in_top_position - offset_y_ + spawn_master_object_.getHeight() < item.Value.localPosition.y - offset_y_) {
					delete_list.Add(item);
				}
				
				if (item.Value.localPosition.y - offset_y_ < in_top_position + offset_y_ - scroll_area_.VisibleAreaLength) {
					delete_list.Add(item);
				}
			}
			
			// 削除
			foreach (var item in delete_list) {
				this.spawn_pool_.Despawn(item.Value);
				this.item_object_list_.Remove(item);
			}
		}
		
		/// <summary>
		/// Linear scan of the spawned rows, comparing GameObject names.
		/// </summary>
		private bool _checkIdentical(string in_name)
		{
			foreach (var item in item_object_list_) {
				if (item.Value.name.Equals(in_name)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds the text from this round's win_rank and the next round's name; since round_no is
		/// 1-based, the next round is index round_no. With no next round the text is emptied.
		/// win_rank stays 0 if the current index is out of range, and nothing changes when the
		/// detail is null.
		/// </summary>
		private void SetBorderLineText()
		{
			//勝利基準の順位と次のラウンド名を取得
			rank_main_ = Singleton<TournamentRank>.instance;
			rank_detail_ = rank_main_.tournament_detail;

			if(rank_detail_ != null)
			{

				int round_no = rank_detail_.tournament_info.round_no;
				int win_rank = 0;
				string round_name = string.Empty;
				
				if (rank_detail_.tournament_round_info.Length > round_no - 1)
				{
					win_rank = rank_detail_.tournament_round_info[round_no -1].win_rank;
				}
				if (rank_detail_.tournament_round_info.Length > round_no + 1 - 1)
				{
					round_name = rank_detail_.tournament_round_info[round_no + 1 -1].round_name;
					border_line_text_.text = string.Empty + win_rank + "位以上で" + round_name + "進出";
				}
				else
				{
					border_line_text_.text = string.Empty;
				}
			}
		}
	}
}
