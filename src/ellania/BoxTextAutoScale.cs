using UnityEngine;

namespace ellania
{
	public class BoxTextAutoScale : MonoBehaviour {
		[SerializeField]
		private float box_width_ = 560f;

		/// <summary>
		/// 言語ID毎に変動する可変長文字を格納.
		/// </summary>
		[SerializeField]
		private TextMesh text_mesh_;

		private Transform transform_;

		private float old_scale_;

		// 開始.
		void Awake ()
		{
			transform_ = transform;
		}

		// Update is called once per frame
		void Update ()
		{	
			// スケールのチェック.
			if (transform_.localScale.x <= 0)
			{
				// A zero or negative scale is skipped, which also keeps the text width from
				// collapsing during a scale-in from zero.
				return;
			}

			// 倍率が変わっていなかったら
			if (old_scale_ == transform_.localScale.x)
			{
				return;
			}

			// 更新.
			old_scale_ = transform_.localScale.x;

			// 文字長.
			TextUtility.setBoxText (text_mesh_, text_mesh_.text, (box_width_ * old_scale_));
		}
	}
}
