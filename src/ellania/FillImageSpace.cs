/*
 * Sizes two edge band sprites from the native and device aspect ratios. It hides itself when the
 * two ratios match or the device is narrower than native.
 */
using UnityEngine;

namespace ellania {
//画面端のスペースに帯画像を表示する処理
public class FillImageSpace : MonoBehaviour {

	[SerializeField]
	private Camera camera_ = null;

	[SerializeField]
	private tk2dSlicedSprite frame0_ = null;

	[SerializeField]
	private tk2dSlicedSprite frame1_ = null;

	//最低サイズ。端に接しない様に
	[SerializeField]
	private float image_min_size_ = 25.0f;

	public void SetScreenSize(Vector2 native_screen_size) {

		float l_native_scale	= native_screen_size.x / native_screen_size.y;
		float l_screen_rate		= Screen.width / (float)Screen.height;

//リナティブサイズと同じ比率なら非表示にする
		if(l_native_scale == l_screen_rate) {
			gameObject.SetActive(false);
			return;
		}

		camera_.aspect = 1;
		float l_ratio = l_native_scale / l_screen_rate;

//デバイスの方が画面比が大きい場合は表示
		if(l_native_scale < l_screen_rate) {
			// Band width grows as the device gets wider: native 640x1136 (0.563) on a 0.75 device
			// gives ratio 0.751 and width (1-0.751)*500+1 ≈ 125, never below image_min_size_.
			float l_width = (1 - l_ratio) * 500 + 1;
			if(l_width < image_min_size_){
				l_width = image_min_size_;
			}
			Debug.Log("l_ratio:" + l_ratio);
			frame0_.dimensions = new Vector2(l_width, native_screen_size.y);
			frame1_.dimensions = new Vector2(l_width, native_screen_size.y);
		}
//デバイスの方が画面比が小さい場合は非表示
		else {
			gameObject.SetActive(false);
		}
	}
}

}	//namespace ellania
