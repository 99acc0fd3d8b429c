using UnityEngine;
using System.Collections;

public class FadeQuad : MonoBehaviour {

	private QuadVertexColor quad_;
	private Color32 source_color_ = Color.black;
	private Color32 destination_color_ = Color.black;
	private float time_;
	/// <summary>
	/// A negative value means no fade is running; is_fading depends on this.
	/// </summary>
	private float elapsed_time_ = -1.0f;
	private Callback callback_;

	[SerializeField]
	private float size_x_;
	[SerializeField]
	private float size_y_;
	[SerializeField]
	private float fade_time_ = 0.5f;
	[SerializeField]
	private Color32 color_ = new Color(0f, 0f, 0f, 0f);
	[SerializeField]
	private bool unscaled_timer_ = false;

	/// <summary>
	/// Gets or sets the color.
	/// </summary>
	/// <value>The color.</value>
	public Color32 color {
		get { return color_; }
		set { color_ = value; }
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="FadeQuad"/> is fade in process.
	/// </summary>
	/// <value><c>true</c> if is fading; otherwise, <c>false</c>.</value>
	public bool is_fading {
		get { return (elapsed_time_ >= 0f); }
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="FadeQuad"/> is fade in process.
	/// </summary>
	/// <value><c>true</c> if is fading; otherwise, <c>false</c>.</value>
	public bool is_fadeing {
		get { return is_fading; }
	}

	/// <summary>
	/// Gets or sets the fade time.
	/// </summary>
	/// <value>The fade time.</value>
	public float fade_time {
		get { return fade_time_; }
		set { fade_time_ = value; }
	}

	/// <summary>
	/// Gets or sets the timer type.
	/// </summary>
	/// <value>The timer type.</value>
	public bool unscaled_timer {
		get { return unscaled_timer_; }
		set { unscaled_timer_ = value; }
	}

	/// <summary>
	/// Gets the elapsed time.
	/// </summary>
	/// <value>The elapsed time.</value>
	public float elapsed_time {
		get { return elapsed_time_; }
	}

	/// <summary>
	/// Sets the size_x.
	/// </summary>
	/// <value>The size_x.</value>
	public float size_x {
		set { size_x_ = value; }
	}
	
	/// <summary>
	/// Sets the size_y.
	/// </summary>
	/// <value>The size_y.</value>
	public float size_y {
		set { size_y_ = value; }
	}

	/// <summary>
	/// Sets the color.
	/// </summary>
	/// <param name="color">Color.</param>
	public void SetColor(Color32 color)
	{
		QuadPreparation();
		
		color_ = color;
		quad_.color = color_;
		// A fully transparent quad is hidden so it does not take part in rendering.
		quad_.renderer.enabled = color_.a > 0;
	}

	/// <summary>
	/// Sets the alpha.
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	public void SetAlpha(float alpha)
	{
		Color32 color = color_;
		// Alpha is expected in 0–1. Values outside that range overflow the byte cast and wrap, for
		// example 1.5 becomes 126.
		color.a = (byte)Mathf.FloorToInt(255f * alpha);
		SetColor(color);
	}

	/// <summary>
	/// Fades the color to.
	/// </summary>
	/// <param name="color">Color.</param>
	public void FadeColorTo(Color32 color)
	{
		FadeColorTo(color, fade_time_);
	}

	/// <summary>
	/// Fades the color to.
	/// </summary>
	/// <param name="color">Color.</param>
	/// <param name="time">Time.</param>
	public void FadeColorTo(Color32 color, float time)
	{
		FadeColorTo(color, time, null);
	}

	/// <summary>
	/// Fades the color to.
	/// </summary>
	/// <param name="color">Color.</param>
	/// <param name="callback">Callback.</param>
	public void FadeColorTo(Color32 color, Callback callback)
	{
		FadeColorTo(color, fade_time_, callback);
	}
	
	/// <summary>
	/// Fades the color to.
	/// </summary>
	/// <param name="color">Color.</param>
	/// <param name="time">Time.</param>
	/// <param name="callback">Callback.</param>
	public void FadeColorTo(Color32 color, float time, Callback callback)
	{
		QuadPreparation();
		// Any pending callback of an interrupted fade runs now, before the new fade starts, so
		// earlier waiters are still released.
		InvokeCallback();
		
		source_color_ = color_;
		destination_color_ = color;
		time_ = time;
		// Starting at 0 marks the fade as running; Update moves it forward from here.
		elapsed_time_ = 0f;
		callback_ = callback;
		
		// Enabled even when fading towards transparent, so the fade is visible; Update hides it
		// again when the fade ends at alpha 0.
		quad_.renderer.enabled = true;
		
	}


	/// <summary>
	/// Fades the alpha to.
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	public void FadeAlphaTo(float alpha)
	{
		FadeAlphaTo(alpha, fade_time_);
	}

	/// <summary>
	/// Fades the alpha to.
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	/// <param name="time">Time.</param>
	public void FadeAlphaTo(float alpha, float time)
	{
		FadeAlphaTo(alpha, time, null);
	}
	
	/// <summary>
	/// Fades the alpha to.
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	/// <param name="callback">Callback.</param>
	public void FadeAlphaTo(float alpha, Callback callback)
	{
		FadeAlphaTo(alpha, fade_time_, callback);
	}
	
	/// <summary>
	/// Fades the alpha to.
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	/// <param name="callback">Callback.</param>
	public void FadeAlphaTo(float alpha, float time, Callback callback)
	{
		Color32 color = color_;
		color.a = (byte)Mathf.FloorToInt(255f * alpha);
		
		FadeColorTo(color, time, callback);
	}

	/// <summary>
	/// Fadeout this instance.
	/// </summary>
	public void Fadeout()
	{
		Fadeout(fade_time_);
	}

	/// <summary>
	/// Fadeout the specified time.
	/// </summary>
	/// <param name="time">Time.</param>
	public void Fadeout(float time)
	{
		Fadeout(time, null);
	}
	
	/// <summary>
	/// Fadeout the specified callback.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void Fadeout(Callback callback)
	{
		Fadeout(fade_time_, callback);
	}

	/// <summary>
	/// Fadeout the specified time and callback.
	/// </summary>
	/// <param name="time">Time.</param>
	/// <param name="callback">Callback.</param>
	public void Fadeout(float time, Callback callback)
	{
		// Fade out means the quad becomes opaque and covers the screen; fade in clears it.
		FadeAlphaTo(1f, time, callback);
	}


	/// <summary>
	/// Fadein this instance.
	/// </summary>
	public void Fadein()
	{
		Fadein(fade_time_);
	}

	/// <summary>
	/// Fadein the specified time.
	/// </summary>
	/// <param name="time">Time.</param>
	public void Fadein(float time)
	{
		Fadein(time, null);
	}
	
	/// <summary>
	/// Fadein the specified callback.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void Fadein(Callback callback)
	{
		Fadein(fade_time_, callback);
	}
	
	/// <summary>
	/// Fadein the specified time and callback.
	/// </summary>
	/// <param name="time">Time.</param>
	/// <param name="callback">Callback.</param>
	public void Fadein(float time, Callback callback)
	{
		FadeAlphaTo(0f, time, callback);
	}

	/// <summary>
	/// QuadPreparation.
	/// </summary>
	private void QuadPreparation()
	{
		if(quad_ == null){
			quad_ = QuadVertexColor.AddComponent(gameObject);

			if(size_x_ == 0f){
				// A size of 0 means the quad fills the screen, sized in pixels.
				size_x_ = Screen.width;
			}

			if(size_y_ == 0f){
				size_y_ = Screen.height;
			}

			quad_.size = new Vector2(size_x_ + 2f, size_y_ + 2f);// +2引くと白い枠が出る見た目だけ
			quad_.color = color_;

			quad_.renderer.enabled = false;
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		if(elapsed_time_ >= 0f){
			float delta = (unscaled_timer_ ? Time.unscaledDeltaTime : Time.deltaTime);
			elapsed_time_ += delta;

			// With time 0 or less, the first Update goes straight to the final colour and the
			// callback.
			if(elapsed_time_ < time_){
				float par = elapsed_time_ / time_;
				// Each channel is interpolated as an int before the cast, so the difference may be
				// negative. For example, alpha 255→0 at par 0.5 gives 255 + floor(-127.5) = 127.
				color_.r = (byte)(source_color_.r + Mathf.FloorToInt((destination_color_.r - source_color_.r) * par));
				color_.g = (byte)(source_color_.g + Mathf.FloorToInt((destination_color_.g - source_color_.g) * par));
				color_.b = (byte)(source_color_.b + Mathf.FloorToInt((destination_color_.b - source_color_.b) * par));
				color_.a = (byte)(source_color_.a + Mathf.FloorToInt((destination_color_.a - source_color_.a) * par));
				quad_.color = color_;

			}else{
				color_ = destination_color_;
				quad_.color = color_;

				if(color_.a <= 0){
					quad_.renderer.enabled = false;
				}

				// Cleared before the callback so that a callback starting a new fade is not
				// overwritten.
				elapsed_time_ = -1f;

				InvokeCallback();
			}
		}
	}

	/// <summary>
	/// Invokes the callback.
	/// </summary>
	private void InvokeCallback()
	{
		if(callback_ != null){
			Callback callback = callback_;
			// Cleared before the call so that a callback that starts another fade is not invoked
			// twice.
			callback_ = null;
			callback();
		}
	}

	/// <summary>
	/// Wait this instance.
	/// </summary>
	public Coroutine Wait()
	{
		Waiter waiter = new Waiter();
		if(is_fadeing){
			// Added to the pending callback, so several waiters and the user callback all fire
			// when the fade ends.
			callback_ += waiter.Callback;
		}else{
			waiter.Callback();
		}

		// Returns a coroutine the caller can yield on; it completes the frame after the fade
		// finishes, or right away when no fade is running.
		return StartCoroutine(waiter.WaitCoroutine());
	}

	/// <summary>
	/// Waiter.
	/// </summary>
	private class Waiter
	{
		private bool callbacked_ = false;

		/// <summary>
		/// Raises the callback event.
		/// </summary>
		public void Callback()
		{
			callbacked_ = true;
		}

		/// <summary>
		/// Waits the coroutine.
		/// </summary>
		/// <returns>The coroutine.</returns>
		public IEnumerator WaitCoroutine()
		{
			while(!callbacked_){
				yield return null;
			}
		}
	}

	public delegate void Callback();
	
}
