/*
 * Fills one present row from a PresentData and reports taps on it. setItem writes the title, the
 * message wrapped to text_line_max_num_ characters per line and the count, clears the time-limit
 * text, and builds a PrizeData for the icon. A tap sends the stored data to PresentMain's event
 * listener by Unity message, which raises its different event. Update redraws the countdown text
 * only while is_count_down_ is set.
 */
namespace ellania.Present
{
	using UnityEngine;
	using System.Collections.Generic;

	/// <summary>
	/// プレゼントアイテム
	/// </summary>
	public class PresentItem : BaseItem<PresentData>
	{
		[SerializeField]
		private TextMesh		present_title_text_		= null;
		[SerializeField]
		private TextMesh		present_reason_text_	= null;
		[SerializeField]
		private TextMesh		item_count_text_		= null;
		[SerializeField]
		private TextMesh		time_limit_text_		= null;
		[SerializeField]
		private BoxCollider2D	collider_				= null;
		[SerializeField]
		private ItemIcon		icon_					= null;
		
		[SerializeField]
		private int				height_					= 100;
		/// <summary>
		/// Characters per line used by _getAdjustSentence. A message longer than this is split into
		/// chunks of this size.
		/// </summary>
		[SerializeField]
		private int				text_line_max_num_		= 25;	///< テキスト表記1行目の行数制限
		
		private TimeLimitCalculation	time_limit_calculation_	= new TimeLimitCalculation();

		private PresentData	present_data_;
	
		// 制限時間系
		private bool		is_count_down_;						///< 制限時間表示中か
		private long		time_limit_;						///< プレゼントの一括受取限界値(2038年問題対応になっているはず　long)

#region 実装部
		public override int getHeight(){
			return this.height_;
		}

		// PresentListで呼んでるメソッド
		public override void setItem(PresentData in_item)
		{
			this.present_data_			= in_item;

			this.present_title_text_.text = this.present_data_.name;
			this.present_reason_text_.text = this._getAdjustSentence(this.present_data_.message);

			// Shows the count with a multiplication sign; for example num 5 gives "×5".
			this.item_count_text_.text	= "×" + this.present_data_.num;

			this.time_limit_text_.text	= string.Empty;

			var prize_data	= new PrizeData();
			// バトルピースの場合はアイコン種別をIDにする
			if(in_item.type == GameDef.PRIZE_TYPE_BATTLEPIECE)
			{
				// For a battle piece the icon uses the master's icon type instead of the
				// piece id, while type and count come from the present.
				var icon_type	= GameSystem.master_storage.getBattlepiece(this.present_data_.id).icon_type;
				prize_data.id	= icon_type;
			}
			else
			{
				prize_data.id	= this.present_data_.id;
			}
			// Type and count always come from the present itself; only the id differs between
			// battle pieces and other prizes.
			prize_data.type	= this.present_data_.type;
			prize_data.num	= this.present_data_.num;

			this.icon_.setItem(prize_data);
		}

		public void setItemColliderEnable(bool in_enabled)
		{
			this.collider_.enabled		= in_enabled;
		}

		protected override void onClick ()
		{
			// present_data_ is whatever setItem stored last. The listener's _different method
			// receives it as the message argument.
			Debug.Log("PresentItem::onClick().");
			// 個別受け取り
			Singleton<PresentMain>.instance.event_lisnener.SendMessage("_different", this.present_data_);
		}
		
		/// <summary>
		/// 更新処理
		/// </summary>
		private void Update()
		{
			// カウントダウン中ならカウントダウン
			if(this.is_count_down_)
			{
				this._countDown();
			}
		}
#endregion 実装部

#region 関数(非公開)
		/// <summary>
		/// カウントダウン
		/// </summary>
		private void _countDown()
		{
			// 秒単位、分単位で引いていく
			var time_limit_min	= 0;
			var time_limit_sec	= 0;
			
			// サーバ側に全てを任せられるのがベスト
			var moji_time_limit		= "あと";
			this.time_limit_calculation_.getTimeCountDown(this.time_limit_, 60, out time_limit_min, out time_limit_sec);
			// Minutes take priority while they are non-negative, and seconds are shown only once
			// minutes have gone negative. When both are negative the row shows the expiry text and
			// stops counting, so Update no longer rewrites it.
			if(time_limit_min >= 0)
			{
				moji_time_limit		+= string.Empty + time_limit_min + "分";
			}
			else if(time_limit_sec >= 0)
			{
				// 分単位で0になったら秒がマイナスで0以下になっていなかったら、秒単位にする
				moji_time_limit		+= string.Empty + time_limit_sec + "秒";
			}
			else
			{
				moji_time_limit		= "期限切れ";
				// 期限切れによる、ボタンがらみのメッセージは処理を手動で呼ぶことになる
				this.is_count_down_		= false;
			}
			this.time_limit_text_.text	= moji_time_limit;
		}
		
		// 説明文を調整する
		private string _getAdjustSentence(string in_sentence)
		{
			var msg				= in_sentence;
			var res_msg			= string.Empty;
			var message_max_num	= msg.Length;

			if(message_max_num > this.text_line_max_num_)
			{
				// The line count becomes the integer quotient plus one, because the check below
				// holds for any length past the limit. Example with limit 25 and a 60-character
				// message: quotient 2, and 60 / 50 = 1, so there are 3 lines of 25, 25 and 10
				// characters joined by newlines.
				var line_max_over_num	= message_max_num / this.text_line_max_num_;
				if(message_max_num / (this.text_line_max_num_ * line_max_over_num) > 0)
				{
					line_max_over_num++;
				}

				for(int i = 0; i < line_max_over_num; ++i)
				{
					// 最終行かどうか
					if(i == line_max_over_num - 1)
					{
						res_msg		+= in_sentence.Substring(this.text_line_max_num_ * i);
					}
					else
					{
						res_msg		+= in_sentence.Substring(this.text_line_max_num_ * i, this.text_line_max_num_) + "\n";
					}
				}
			}
			else
			{
				res_msg		= in_sentence;
			}

			return res_msg;
		}

		/// <summary>
		/// AOTコンパイルエラー回避処理
		/// 絶対に動作に影響のないメソッド(但し、呼ばれていないと困る)
		/// </summary>
		private void _adoidanceAOTCompileError()
		{
			var display_data	= new List<KeyValuePair<PresentData,Transform>>();
		}
#endregion 関数(非公開)
	}
}
