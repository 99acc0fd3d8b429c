/*
 * Fills the empty bars around the native-ratio view with two colored gradient quads. It uses side
 * bars when the device is wider than native and top and bottom bars when it is narrower. When the
 * ratios are equal it shows nothing.
 */
using UnityEngine;

namespace ellania {
//色付きグラデーションで帯の部分をえらす処理
public class FillSpace : MonoBehaviour {

	[SerializeField]
	private Camera camera_ = null;

	[SerializeField]
	private QuadVertexColor frame0_ = null;

	[SerializeField]
	private QuadVertexColor frame1_ = null;

	[SerializeField]
	private Color outer_color_ = Color.white;

	[SerializeField]
	private Color inner_color_ = Color.white;

	public void SetScreenSize(Vector2 native_screen_size) {

		float l_native_scale	= native_screen_size.x / native_screen_size.y;
		float l_screen_rate		= Screen.width / (float)Screen.height;

//リナティブサイズと同じ比率なら非表示にする
		if(l_native_scale == l_screen_rate) {
			gameObject.SetActive(false);
			return;
		}

		// With the camera aspect set to 1, the quads are placed at ±0.5 and sized as fractions of
		// 1.
		camera_.aspect = 1;
		float l_ratio = l_native_scale / l_screen_rate;

//デバイスの方が画面比が大きい場合は横向きに表示
		if(l_native_scale < l_screen_rate) {
			// Each side bar takes half the uncovered width: native 0.563 on a 0.75 device gives
			// ratio 0.751 and bars 0.124 wide.
			Vector2 l_frame_size = new Vector2((1-l_ratio) * 0.5f, 1);

			frame0_.transform.localPosition	= new Vector3(-0.5f, 0, 0);
			frame0_.anchor					= QuadVertexColor.Anchor.kMiddleLeft;
			frame0_.size					= l_frame_size;

			frame1_.transform.localPosition	= new Vector3(0.5f, 0, 0);
			frame1_.anchor					= QuadVertexColor.Anchor.kMiddleRight;
			frame1_.size					= l_frame_size;

			// frame0 gets the outer color at indices 0 and 2 and the inner at 1 and 3; frame1
			// mirrors it.
			QuadVertexColor.Colors l_frame0_colors = frame0_.colors;

			l_frame0_colors[0] = outer_color_;
			l_frame0_colors[1] = inner_color_;
			l_frame0_colors[2] = outer_color_;
			l_frame0_colors[3] = inner_color_;

			QuadVertexColor.Colors l_frame1_colors = frame1_.colors;

			l_frame1_colors[0] = inner_color_;
			l_frame1_colors[1] = outer_color_;
			l_frame1_colors[2] = inner_color_;
			l_frame1_colors[3] = outer_color_;
		}
//デバイスの方が画面比が小さい場合は縦向きに表示
		else {
			// Inverts the ratio so it is below 1: native 0.563 on a 0.5 device gives 1.127,
			// inverted 0.887, so each bar is 0.056 high.
			l_ratio = 1 / l_ratio;
			Vector2 l_frame_size = new Vector2(1, (1-l_ratio) * 0.5f);

			frame0_.transform.localPosition	= new Vector3(0, 0.5f, 0);
			frame0_.anchor					= QuadVertexColor.Anchor.kUpperCenter;
			frame0_.size					= l_frame_size;

			frame1_.transform.localPosition	= new Vector3(0, -0.5f, 0);
			frame1_.anchor					= QuadVertexColor.Anchor.kLowerCenter;
			frame1_.size					= l_frame_size;

			QuadVertexColor.Colors l_frame0_colors = frame0_.colors;

			// Here frame0 gets the inner color at 0 and 1 and the outer at 2 and 3; frame1 is the
			// reverse.
			l_frame0_colors[0] = inner_color_;
			l_frame0_colors[1] = inner_color_;
			l_frame0_colors[2] = outer_color_;
			l_frame0_colors[3] = outer_color_;

			QuadVertexColor.Colors l_frame1_colors = frame1_.colors;

			l_frame1_colors[0] = outer_color_;
			l_frame1_colors[1] = outer_color_;
			l_frame1_colors[2] = inner_color_;
			l_frame1_colors[3] = inner_color_;
		}
	}
}

}	//namespace ellania
