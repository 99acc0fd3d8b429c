/*
 * Writes numbers into TextMesh slots, showing -1 as ∞, and colors every slot that holds the
 * highest value.
 */
using UnityEngine;

namespace ellania.Tournament
{
	public class NumBar : MonoBehaviour
	{
		[SerializeField]
		private TextMesh[] num_list_ = null;

		[SerializeField]
		private Color win_color_ = default(Color);

		[SerializeField]
		private bool is_use_win_color_ = true;

		public void setup(int[] in_nums)
		{
			if (in_nums.Length > num_list_.Length)
			{
				Debug.LogError("in_nums over="+ in_nums.Length);
				return ;
			}

			// Starts at 0, so -1 never wins. With {3,5,5}, max_score is 5 and both 5s are colored,
			// since ties are not broken.
			int max_score = 0;
			//テキスト設定
			for (int i = 0; i < in_nums.Length; i++)
			{
				int num = in_nums[i];
				num_list_[i].text = num != -1 ? num.ToString() : "∞" ;

				if (max_score < num)
				{
					max_score = num;
				}
			}

			//色をアクティブにしているのは１つ
			if (in_nums.Length > 1 && is_use_win_color_)
			{
				for (int i = 0; i < in_nums.Length; i++)
				{
					if (max_score == in_nums[i])
					{
						num_list_[i].color = win_color_;
					}
				}
			}
		}
	}
}
