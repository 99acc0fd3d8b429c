/*
 * Shows a tk2d popup with an optional title, a message and up to two buttons, each bound to a
 * ButtonType and a caller delegate. Open resets the window and lays out text, window height and
 * buttons from the sizes recorded in Awake. It then starts the fade and scale animation and enters
 * OPENING, and Update moves to OPEN when the animation ends. A button press runs the caller's
 * delegate and then pushCallback, which calls Close. Close reverses the animation, fades out and
 * unsubscribes the handlers, and the object deactivates once the reverse animation ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using ObjectConvert;

namespace ellania {
    /**
     * \brief tk2d用ポップアップウィンドウ.
     * ポップアップウィンドウを表示するのに
     * 必要なpopupプレハブのポップアップボタンリストにボタン,コールー関数を設定する必要がある.
     * リストに設定されたボタン数によって挙動が異なる.
     */
	public class PopupWindow : MonoBehaviour {
		public enum ButtonType {
			OK
			, YES
			, NO
			, AGREE_YES
			, AGREE_NO
			, RETRY
			, GIVEN_UP
			, CLOSE
		}

		/// <summary>
		/// Needs at least two entries, because setButton positions the first two whenever the
		/// callback count is not one; entry i pairs with callback i.
		/// </summary>
		public List<tk2dButton> button_list_;

		[SerializeField] private GameObject window_object_;
		[SerializeField] private ScaleAnimation scale_animation_;
		[SerializeField] private float size_ = 100.0f;

		[SerializeField] private TextMesh title_text_;
		[SerializeField] private TextMesh message_text_;
		[SerializeField] private int unit_line_num_ = 3;
		[SerializeField] private float title_adjust_y_ = -19.0f; // なぜか一行圧縮のズレがある.

		// ボタン.
		protected List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> callback_list_ = new List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>>();

		[SerializeField] private FadeQuad fade_;

		[SerializeField] private PopupWindowCommonSetting popup_window_common_setting_ = new PopupWindowCommonSetting();
		public PopupWindowCommonSetting popup_window_common_setting {
			get { return popup_window_common_setting_; }
		}
		
		private enum State {
			OPENING
			, OPEN
			, CLOSEING
			, CLOSE
		}
		/// <summary>
		/// Driven by Update: Open sets OPENING, the end of the scale animation gives OPEN, Close
		/// sets CLOSEING, and the end of the reverse animation gives CLOSE.
		/// </summary>
		private State state_ = State.CLOSE;

		/// <summary>
		/// Base window size and text positions, recorded once in Awake; every layout is computed
		/// from these, so repeated Opens do not accumulate height or offsets.
		/// </summary>
		private Vector2 dimensions_;
		private float title_top_y_;
		private float message_pos_y_;

		public void setCamera(tk2dCamera in_cmaera) {
			foreach(var button in button_list_) {
				button.viewCamera = in_cmaera.camera;
			}
		}

		/**
* ポップアップを開く.
* @param [in] in_message     メッセージ
* @param [in] in_callback    コールバック.
*/		
        public void Open(string in_message, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> in_callback) {
			_initialize ();
			setWindow (in_message, in_callback);

			if(null != fade_) {
				fade_.FadeAlphaTo (Constants.kPopupFadeAlpha);
			}

			state_ = State.OPENING;
			scale_animation_.play ();
		}

        public void Open(string in_message, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> in_callback, TextAlignment in_alignmen) {
			Open (in_message, in_callback);
			// Set after Open because setWindow has already chosen an alignment from the message
			// length.
			message_text_.alignment = in_alignmen;
		}

        /**
* ポップアップを開く.
* @param [in] in_title		     タイトルを書きます.
* @param [in] in_title_color    タイトルの色をつけることができます. 
* @param [in] in_message     メッセージ
* @param [in] in_callback    コールバック.
*/
		public void Open(string in_title, Color in_title_color, string in_message, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> in_callback) {
			_initialize ();
			setWindow(in_title, in_title_color, in_message, in_callback);
			
			if(null != fade_) {
				fade_.FadeAlphaTo (Constants.kPopupFadeAlpha);
			}
			
			state_ = State.OPENING;
			scale_animation_.play ();
		}
		
        public void Open(string in_title, Color in_title_color, string in_message, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> in_callback, TextAlignment in_alignmen) {
			Open (in_title, in_title_color, in_message, in_callback);
			message_text_.alignment = in_alignmen;
		}
		/**
* ポップアップウィンドウを閉じる.
*/
        public void Close() {
			state_ = State.CLOSEING;
			scale_animation_.reverse ();

			if(null != fade_) {
				fade_.FadeAlphaTo (0.0f / 255.0f);				
			}

			// 登録値とその都度必要のコールバック関数を外す.
            for(int i = 0; i < callback_list_.Count; ++i) {
				// Removes exactly what setButton added to button i, using the same index pairing
				// with callback_list_.
				button_list_[i].ButtonPressedEvent -= pushCallback;
				button_list_[i].ButtonPressedEvent -= callback_list_[i].Value;
			}
		}
		
        /**
* メッセージ部はセットする
* コールバックをセット.
* @param [in] in_callback    コールバック.
*/
        protected virtual void setWindow(string in_message, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> in_callback) {
			// Three or more callbacks are rejected before any text is written, so Open still fades
			// and animates with the text cleared and no buttons shown.
			if(3 <= in_callback.Count) {
                Debug.LogError("out of bound : callback_list_.Count > " + callback_list_.Count);   // 3つ以上です.
				return;
			}

			if(null != title_text_) {
				// The title is hidden here and shown again by the titled overload.
				title_text_.gameObject.SetActive (false);
			}

			message_text_.text = in_message;
			// Stores the caller's list itself; _initialize assigns a new list on the next Open, so the
			// caller's list is left as it is.
			callback_list_ = in_callback;

			float add_height = getAddHeight (in_message);
            // The untitled message sits at its recorded position; the titled overload shifts it by
            // title_adjust_y_.
            setMessagePos(0.0f);
            setWindowHeight(add_height);
			setButton (add_height);
			setMessageAlignment ();
		}

        /**
         * コールバックをセット.
         * @param [in] in_title		     タイトルを書きます.
         * @param [in] in_title_color    タイトルの色をつけることができます. 
         * @param [in] in_message     メッセージ
         * @param [in] in_callback    コールバック.
         */
        protected virtual void setWindow(string in_title, Color in_title_color, string in_message, List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> in_callback) {
			if(3 <= in_callback.Count) {
                Debug.LogError("out of bound : callback_list_.Count > " + callback_list_.Count);   // 3つ以上です.
				return;
			}

			if(false == title_text_.gameObject.activeSelf) {
				title_text_.gameObject.SetActive (true);
			}

			title_text_.text = in_title;
			title_text_.color = in_title_color;
			message_text_.text = in_message;
			callback_list_ = in_callback;

			float add_height = getAddHeight (in_message);
			setTitlePos (add_height);
            setMessagePos(title_adjust_y_);
            setWindowHeight(add_height);
			setButton (add_height);
			setMessageAlignment ();
		}

        /**
* ウィンドウの高さをセットする.
* @param [in] add_height    高さ.
*/
        protected virtual void setWindowHeight(float add_height) {
			tk2dSlicedSprite slice = window_object_.GetComponent<tk2dSlicedSprite> ();
			Vector2 old_dimensions = slice.dimensions;
			// Width is kept, and the height becomes the base height from Awake plus add_height,
			// not the current height plus it.
			slice.dimensions = new Vector2 (old_dimensions.x, dimensions_.y + add_height);
		}

        /**
* ボタンの座標をセットし、コールバックを登録する.
* @param [in] add_height    高さ.
*/
        protected virtual void setButton(float add_height) {
			float button_y = 0.0f;
			// Buttons drop by half the added height; with add_height 60 they are placed at y -30.
			button_y = -add_height / 2.0f;

			for(int i = 0; i < callback_list_.Count; ++i) {
                KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate> it = callback_list_[i];

                button_list_[i].gameObject.SetActive(true);
                // The caller's delegate is added before pushCallback, so on a press it runs first
                // and the popup closes afterwards.
                button_list_[i].ButtonPressedEvent += it.Value;
                button_list_[i].ButtonPressedEvent += pushCallback;

                var sprite = button_list_[i].gameObject.GetComponent<tk2dSprite>();
                // The button's sprite is chosen by name from its ButtonType.
                sprite.spriteId = sprite.GetSpriteIdByName(_getButtonName(it.Key));
                }
			
			int callback_num = callback_list_.Count;
			if(callback_num == 1) {
				// コールバックが1つの時は画面中央に.
				button_list_[0].transform.localPosition = new Vector3(0.0f, button_y, -1.0f);
			}
			else {
				// Two callbacks place the buttons at -size_ and +size_; with no callbacks both are
				// still positioned but stay inactive from _initialize.
				button_list_[0].transform.localPosition = new Vector3(-size_, button_y, -1.0f);
				button_list_[1].transform.localPosition = new Vector3(size_, button_y, -1.0f);
			}
		}

        /**
* メッセージのアラインメントをセットする.
*/
        protected virtual void setMessageAlignment() {
			// 改行しないだろうという長さ以上なら左寄せにする.
			if(18 <= message_text_.text.Length) {
				message_text_.alignment = TextAlignment.Left;
			}
			else {
				message_text_.alignment = TextAlignment.Center;
			}
		}

        /**
* テキスト部.
* ウィンドウの高さが変わったら。
* タイトルの上端は元の位置のままにする.
*/
        protected virtual void setTitlePos(float add_height) {
            var old_pos = title_text_.transform.localPosition;
            // title_top_y_ is the title's distance below the base top edge: with base height 200,
            // title y 80 and add_height 60, that distance is 20 and the new y is 100 + 30 - 20 =
            // 110, still 20 below the grown half-height of 130.
            title_text_.transform.localPosition = new Vector3(old_pos.x, dimensions_.y / 2.0f - title_top_y_ + add_height / 2.0f, old_pos.z);
		}

        /**
* メッセージをセット.
*/
        protected virtual void setMessagePos(float adjust_y) {
            var old_pos = message_text_.transform.localPosition;
            message_text_.transform.localPosition = new Vector3(old_pos.x, message_pos_y_ + adjust_y, old_pos.z);
		}

        /**
* メッセージによって変化する余剰面積を計算し返す.
* ローカルで縦に広がった時は、ひとまとめのためにx行単位で計算し最終的な縦の加算値を返す.
* @return 追加値を返します.
*/
        protected virtual float getAddHeight(string in_message) {
			float line_height = TextUtility.getTextLineHeight(message_text_);
			float text_height = getTextHeight(in_message);
			int line_num = (int)(text_height / line_height);
			// A unit count of zero returns early instead of dividing by zero.
			if(line_num == 0 || unit_line_num_ == 0) {
				return 0.0f;
			}
			// Integer division groups extra lines into blocks of unit_line_num_: with line height
			// 20 and a unit of 3, 1 to 3 lines add 0, 4 to 6 add 60, and 7 to 9 add 120.
			float add_height = (line_num - 1) / unit_line_num_ * (line_height * unit_line_num_);
			return add_height;
		}

        /**
* メッセージを表示した時の高さを返す.
*/
        protected float getTextHeight(string in_message) {
			// Measures on a clone, so the real message text keeps its content; the clone sits at x
			// -2000 and exists until Unity processes the Destroy later in the frame.
			GameObject obj = Instantiate(message_text_.gameObject) as GameObject;

			obj.transform.localPosition = new Vector3(-2000, 0, 0);
			BoxText test = obj.GetComponent<BoxText>();

			float height = 0.0f;
			// Without a BoxText component on the clone the height stays 0, and getAddHeight then
			// adds nothing.
			if(null != test) {
                TextUtility.setBoxText(test.text_mesh, in_message, test.box_width);

				height = test.renderer.bounds.size.y;
			}
			Destroy(obj);
			return height;
		}

        /**
* コールバック関数が呼ばれた後に呼び出され、継承先でどのボタンが押されたのかで挙動を変える.
* @param [in] in_source    tk2dボタン.
*/
        protected void pushCallback(tk2dButton in_source) {
			// A press outside OPEN is logged but still closes the popup.
			if(State.OPEN != state_) {
				Debug.LogError("call PopupWindow._pushCallback.");
            }
            
			Close ();
		}

		protected TextMesh message_text { get { return message_text_; } }
		protected int unit_line_num { get { return unit_line_num_; } }

		private void Awake() {
			var slice = window_object_.GetComponent<tk2dSlicedSprite> ();
			dimensions_ = slice.dimensions;

            if (null != title_text_) {
                // Distance from the base top edge down to the title, used by setTitlePos.
                title_top_y_ = dimensions_.y / 2.0f - title_text_.transform.localPosition.y;
			}
			
			if(null != message_text_) {
				message_pos_y_ = message_text_.transform.localPosition.y;
			}
		}

		private void Update() {
			switch(state_) {
			case State.OPENING:
				_stepOpening ();
				break;
			case State.OPEN:
				_stepOpen ();
				break;
			case State.CLOSEING:
				_stepCloseing ();
				break;
			default:
				break;
			}
		}

		private void _initialize() {
			state_ = State.CLOSE;

			callback_list_ = new List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			message_text_.text = string.Empty;
			// Reactivates the object, which _stepCloseing deactivated at the end of the last
			// close.
			gameObject.SetActive (true);
			// The window starts at scale zero before scale_animation_ plays; all buttons are
			// hidden, and setButton reactivates only those with callbacks.
			window_object_.transform.localScale = Vector3.zero;
			foreach(var it in button_list_) {
				it.gameObject.SetActive (false);
			}
		}

		private void _stepOpening() {
			if(scale_animation_.isEnd ()) {
				state_ = State.OPEN;
			}
		}
		private void _stepOpen() {
		}

		private void _stepCloseing() {
			// アニメーション終了まで待つ.
			if(scale_animation_.isEnd ()) {
				state_ = State.CLOSE;
				gameObject.SetActive (false);
			}
		}

		private string _getButtonName(ButtonType in_type) {
			switch(in_type) {
			case ButtonType.OK:
				return "button_ok";
			case ButtonType.YES:
				return "botton_yes";
			case ButtonType.NO:
				return "botton_no";
			case ButtonType.CLOSE:
				return "button_close";
			case ButtonType.AGREE_YES:
				return "button_agree";
			case ButtonType.AGREE_NO:
				return "button_refusal";
            // RETRY and GIVEN_UP have no case of their own and fall back here to the OK sprite.
            default:
                Debug.LogWarning("non - correspondence ButtonType.");
                return "button_ok";
			}
		}
	}
}
