/*
 * Shows a post-battle result panel with rank, experience gained, experience still needed for the
 * next rank, and coins earned, plus an experience gauge that counts up. A caller first sets the
 * before and after values through the write-only properties, then calls Init to show the
 * pre-battle state, then PlayCountUp to start the coroutine that fills the gauge over about time_
 * seconds. Skip makes the running coroutine jump to the final fill. The end is seen by polling
 * IsEnd or through the optional callback.
 */
using System.Collections;
using UnityEngine;


namespace ellania.PvP {

// 対戦結果内表示

public class BattleResult : MonoBehaviour
{
	/// <summary>
	/// Signature of the optional callback that PlayCountUp passes on and that is invoked once the
	/// count-up has finished.
	/// </summary>
	public delegate void Callback();

	// カウントアップ（開始から終了時間）
	private float time_ = 1.0f;

	// ゲージ値
	private float gauge_ = 0.0f;

	// ゲージ値（終了時）
	private float gauge_end_ = 0.0f;

	// ゲージ値の増加料
	private float speed_ = 0.0f;

	// 最後の経験値
	private int after_exp_ = 0;

	// 最後の次までの経験値
	private int after_next_ = 0;

	// プレイヤーの最後のランク
	private int after_rank_ = 0;

	// 御対戦前の経験値
	private int before_exp_ = 0;

	// 最後以前の次までの経験値
	private int before_next_ = 0;

	// 戦前のランク
	private int before_rank_ = 0;

	// ゲットコイン
	private int get_coin_ = 0;

	// 終了判定
	private bool is_end_ = false;

	// スキップ判定
	private bool is_skip_ = false;

	/// <summary>
	/// These are write-only inputs, kept in the backing fields that Init and countUp read, so they
	/// must be set before either of those runs.
	/// </summary>
	public int after_exp
	{
		set { after_exp_ = value; }
	}

	public int after_next
	{
		set { after_next_ = value; }
	}

	public int after_rank
	{
		set { after_rank_ = value; }
	}

	public int before_exp
	{
		set { before_exp_ = value; }
	}

	public int before_next
	{
		set { before_next_ = value; }
	}

	public int before_rank
	{
		set { before_rank_ = value; }
	}

	public int get_coin
	{
		set { get_coin_ = value; }
	}

	/// <summary>
	/// The text fields may be left unassigned, because every set*Text helper skips a null TextMesh.
	/// user_gauge_ is written without a check, so it must be assigned.
	/// </summary>
	[SerializeField] private ClippedSpriteBarGauge user_gauge_		= default;
	[SerializeField] private TextMesh text_rank_					= default;
	[SerializeField] private TextMesh text_add_						= default;
	[SerializeField] private TextMesh text_next_					= default;
	[SerializeField] private TextMesh text_coin_					= default;

	/// <summary>
	/// When the rank changed, the added-experience text shows only what was needed to finish the
	/// old rank. For example, 40 of 100 before the battle shows 60.
	/// </summary>
	public void Init()
	{
        if (before_rank_ != after_rank_)
        {
            setAddText(before_next_ - before_exp_);
        }
        else
        {
            setAddText(after_exp_ - before_exp_);
        }

		setRankText(before_rank_);
		setNextText(before_next_ - before_exp_);
		setGetCoin(get_coin_);

		// This is the starting fill ratio. It uses float division, so a before_next_ of zero gives
		// infinity or NaN rather than an exception.
		gauge_ = (float)before_exp_ / (float)before_next_;
		user_gauge_.now = gauge_;                                                     // ゲージ反映

	}

	// カウントアップ開始
	public void PlayCountUp(Callback callback = null)
	{
		StartCoroutine (countUp (callback));
	}

	// カウントアップスキップ
	public void Skip()
	{
		// The running coroutine reads this on its next frame. Nothing clears it, so it stays set
		// for later count-ups on this component.
		is_skip_ = true;
	}

	// 終了判定
	public bool IsEnd()
	{
		return is_end_;
	}

	// カウントアップコルーチン
	private IEnumerator countUp(Callback callback = null)
	{
        // A rank-up with after_exp_ above zero needs two passes: fill the old bar, then the new
        // one. Any other case needs one pass. For example, a rank change with after_exp_ of 0 runs
        // one pass that fills to 1 and then empties the bar.
        bool rank_up = false;
        int count_up_number = 1;
        float final_gauge_end = 0;

        // ランクアップ判定
        if (before_rank_ != after_rank_)
        {
            rank_up = true;

            if(after_exp_ == 0)
            {
                // ランクアップで経験値0で終了の時は実行１回
                count_up_number = 1;
            }else
            {
                count_up_number = 2;
            }
        }
        else
        {
            rank_up = false;
            count_up_number = 1;
        }

        // 経験値のカウントアップ
        final_gauge_end = (float)after_exp_ / (float)after_next_;

        if (rank_up)
        {
            // ランクアップの時は経験値を再表示するとき前半は戦う前の値なので調整
            setAddText(before_next_ - before_exp_);
        }
        else
        {
            setAddText(after_exp_ - before_exp_);
        }
        
		setRankText(before_rank_);
		setNextText(before_next_ - before_exp_);

        // Example of a rank-up from 40/100 to 30/200: pass 0 runs from 0.4 to 1.0 and then resets
        // to 0, and pass 1 runs from 0 to 0.15. Without a rank change, 40/100 to 70/100 runs from
        // 0.4 to 0.7 in one pass.
        for(int i = 0; i < count_up_number; i++)
        {
            if (rank_up)
            {
                if(i == 0)
                {
                    // ランクアップする時
                    gauge_ = (float)before_exp_ / (float)before_next_;
                    gauge_end_ = 1f;

                }else
                {
                    // The second pass starts from an empty bar and fills toward the new rank's
                    // ratio.
                    gauge_ = 0;
                    gauge_end_ = final_gauge_end;
                }
            }else
            {
                // ランクアップしない時
                gauge_ = (float)before_exp_ / (float)before_next_;
                gauge_end_ = final_gauge_end;
            }

            // 全体の増加量を出す
            float get_exp = gauge_end_ - gauge_;

            // 各フレームの増加量を出す
            speed_ = (get_exp / time_) * Time.deltaTime;

            // 1フレーム待つ（描画しないと一瞬みたいなので）
            yield return null;

            // ゲージの増加
            while (true)
            {
                // Each frame adds speed_, which is fixed for the pass from one frame's deltaTime.
                // For example, a span of 0.6 with time_ 1 at 1/60 s per frame gives 0.01 per
                // frame, about 60 frames.
                bool gauge_growth_end = false;

                // ゲージを増やす
                gauge_ += speed_;

                // スキップ！！
                if (is_skip_)
                {
                    // ゲージのカウントを一気に進める
                    gauge_ = final_gauge_end;
                    // Skip lands on the final ratio and ends this pass. The break after the loop
                    // then also drops any second pass.
                    gauge_growth_end = true;
                }

                // ゲージ最大値越えの場合は終了
                if (gauge_ >= gauge_end_)
                {
                    // 表示調整
                    gauge_ = gauge_end_;

                    gauge_growth_end = true;
                }

                // ランクあり
                if(gauge_growth_end && rank_up)
                {
                    // At the end of a rank-up's first pass, the bar is emptied to show the wrap
                    // into the new rank. This is not done on skip, because the bar already holds
                    // the final ratio.
                    if (i == 0 && !is_skip_)
                    {
                        gauge_ = 0f;

                    }
                }

                user_gauge_.now = gauge_;
                
                // ゲージ終了判定
                if(gauge_growth_end)
                {
                    break;
                }

                yield return null;
            }

            // ランクの表示
            setRankText(after_rank_);
            // Rank and remaining experience switch to the after values after each pass. In a
            // two-pass rank-up they change before the second fill starts.
            setNextText(after_next_ - after_exp_);

            if (is_skip_) break;
        }

        // 終了
        is_end_ = true;

        // The callback runs one frame after is_end_ becomes true.
        yield return null;

        // コールバックがあれば
        if (callback != null)
        {
            callback();
        }

        yield return null;
    }

	/// <summary>
	/// All four text helpers leave an unassigned TextMesh alone instead of writing to it.
	/// </summary>
	private void setRankText(int in_num)
	{
		if (text_rank_ != null) {
			text_rank_.text = in_num.ToString();
		}
	}

	private void setAddText(int in_num)
	{
		if (text_add_ != null) {
			text_add_.text = in_num.ToString();
		}
	}

	private void setNextText(int in_num)
	{
		if (text_next_ != null) {
			text_next_.text = in_num.ToString ();
		}
	}

	private void setGetCoin(int in_num)
	{
		if (text_coin_ != null) {
			text_coin_.text = in_num.ToString ();
		}
	}
}

}
