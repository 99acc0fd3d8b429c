/*
 * Shows a message in a sliced window that is resized to the chosen alignment. A null message
 * leaves the window untouched.
 */
using UnityEngine;

namespace ellania.Battle
{
	public class MessageWindow : MonoBehaviour
	{
		public enum Align
		{
			kLeft,
			kCenter
		}

		public void SetMessage(string message, Align align)
		{
			if (message != null) {
				this.gameObject.SetActive(true);
				this.text_.text = message;
				
				Vector2 dimensions = this.window_.dimensions;
				Transform text_transform = this.text_.transform;
				Vector3 text_position = text_transform.localPosition;
				if (align == Align.kLeft) {
					this.text_.alignment = TextAlignment.Left;
					this.text_.anchor = TextAnchor.MiddleLeft;
					Vector3[] border_positions = this.window_.GetCurrentSpriteDef().positions;
					// Border width is the sprite def's x span times borderLeft. For example, a
					// maximum of 600 and a border of 20 give a text x of -(300 - 20) = -280, which
					// is the inner left edge.
					text_position.x = -(this.maximum_window_width_ * 0.5f - (border_positions[1].x - border_positions[0].x) * this.window_.borderLeft);
					dimensions.x = this.maximum_window_width_;
				}
				else {
					this.text_.alignment = TextAlignment.Center;
					this.text_.anchor = TextAnchor.MiddleCenter;
					text_position.x = 0f;
					Vector3[] border_positions = this.window_.GetCurrentSpriteDef().positions;
					// Measured from the renderer bounds after the text was set, plus both borders.
					// For example, text 250 wide with 20 + 20 borders gives 290, which is clamped
					// up to the 300 minimum.
					float text_width = text_transform.renderer.bounds.size.x + (this.window_.borderLeft + this.window_.borderRight) * (border_positions[1].x - border_positions[0].x);
					dimensions.x = Mathf.Clamp(text_width, this.minimum_window_width_, this.maximum_window_width_);
				}
				this.window_.dimensions = dimensions;
				text_transform.localPosition = text_position;
			}
		}

		[SerializeField] private tk2dSlicedSprite window_;
		[SerializeField] private TextMesh text_;
		[SerializeField] private float minimum_window_width_ = 300f;
		[SerializeField] private float maximum_window_width_ = 600f;
	}
}
