/*
 * Drives a cut-in sequence for a character named apuri. A hand, a body and a message slide in one
 * after another, and the message stays until stop() is called. Then all three slide out in reverse
 * order and the object deactivates itself. play() compares the battle result's win rate with three
 * thresholds and starts the sequence only when one is reached. Update polls the current state, and
 * when that poll sets next_state_, it runs the new state's init in the same frame before
 * switching.
 */
using UnityEngine;

namespace ellania.Gasha
{
	public class AnimGashaApuri : MonoBehaviour
	{
		/// <summary>
		/// Steps in playing order. Each moving step polls a PointMoveAnimation's isEnd to hand over
		/// to the next step.
		/// </summary>
		enum State
		{
			None,
			Start,
			HandIn,
			BodyIn,
			TextIn,
			Main,
			TextOut,
			BodyOut,
			HandOut,
			Exit,
		}

		/// <summary>
		/// Which threshold the win rate reached. None means no cut-in is played.
		/// </summary>
		enum Stage
		{
			None,
			First,
			Second,
			Final,
		}
		
		[SerializeField]
		private PointMoveAnimation apuri_hand_;

		[SerializeField]
		private PointMoveAnimation apuri_body_;
		
		[SerializeField]
		private TextMesh apuri_message_text_mesh_;
		
		[SerializeField]
		private PointMoveAnimation text_anim_;

		/// <summary>
		/// Compared against win_rate / 100 from the highest stage down, so the highest threshold
		/// the rate reaches decides the stage.
		/// </summary>
		[SerializeField]
		private int first_rate_min_;

		[SerializeField]
		private int second_rate_min_;

		[SerializeField]
		private int final_rate_min_;

		/// <summary>
		/// Candidate messages for each stage. getMessage picks one at random, so the array for a
		/// reachable stage needs at least one entry.
		/// </summary>
		[SerializeField]
		private string[] first_message_;

		[SerializeField]
		private string[] second_message_;

		[SerializeField]
		private string[] final_message_;
		
		private State now_state_;
		private State next_state_;
		private Stage stage_;
		/// <summary>
		/// Set by stop() and read only in Main, so a stop requested while things are still sliding
		/// in takes effect once the message is fully shown.
		/// </summary>
		private bool is_stop_;

		public int first_rate_min
		{
			get
			{
				return first_rate_min_;
			}
		}

		public int second_rate_min
		{
			get
			{
				return second_rate_min_;
			}
		}

		public int final_rate_min
		{
			get
			{
				return final_rate_min_;
			}
		}

		public void play()
		{
			is_stop_ = false;
			calcStage();
			if (stage_ != Stage.None) {
				gameObject.SetActive(true);
				// The text starts hidden at point 0, and initTextIn shows it only after the
				// message has been set.
				text_anim_.gameObject.renderer.enabled = false;
				text_anim_.setPoint(0);
				// Only the request is made here; Update switches to Start on the next frame and to
				// HandIn on the frame after.
				next_state_ = State.Start;
			}
		}

		public void stop()
		{
			// Ignored when the last play() found no stage, since no sequence was started.
			if (stage_ != Stage.None) {
				is_stop_ = true;
			}
		}

		void Update()
		{
			switch (now_state_) {
			case State.Start: {
				next_state_ = State.HandIn;
				break;
			}
			case State.HandIn: {
				updateHandIn();
				break;
			}
			case State.BodyIn: {
				updateBodyIn();
				break;
			}
			case State.TextIn: {
				updateTextIn();
				break;
			}
			case State.Main: {
				updateMain();
				break;
			}
			case State.TextOut: {
				updateTextOut();
				break;
			}
			case State.BodyOut: {
				updateBodyOut();
				break;
			}
			case State.HandOut: {
				updateHandOut();
				break;
			}
			case State.Exit: {
				break;
			}
			default: {
				break;
			}
			}
			
			// The new state's init runs right after the old state's update, before now_state_
			// changes. Start has no init, and Exit's init deactivates the object.
			if (next_state_ != now_state_) {
				switch (next_state_) {
				case State.HandIn: {
					initHandIn();
					break;
				}
				case State.BodyIn: {
					initBodyIn();
					break;
				}
				case State.TextIn: {
					initTextIn();
					break;
				}
				case State.Main: {
					initMain();
					break;
				}
				case State.TextOut: {
					initTextOut();
					break;
				}
				case State.BodyOut: {
					initBodyOut();
					break;
				}
				case State.HandOut: {
					initHandOut();
					break;
				}
				case State.Exit: {
					initExit();
					break;
				}
				}
				now_state_ = next_state_;
			}
		}

		private void initHandIn()
		{
			apuri_hand_.setPoint(1);
		}

		private void updateHandIn()
		{
			if (apuri_hand_.isEnd()) {
				next_state_ = State.BodyIn;
			}
		}

		private void initBodyIn()
		{
			apuri_body_.setPoint(1);
		}

		private void updateBodyIn()
		{
			if (apuri_body_.isEnd()) {
				next_state_ = State.TextIn;
			}
		}

		private void initTextIn()
		{
			apuri_message_text_mesh_.text = getMessage();
			text_anim_.gameObject.renderer.enabled = true;
			text_anim_.setPoint(1);
		}	

		private void updateTextIn()
		{
			if (text_anim_.isEnd()) {
				next_state_ = State.Main;
			}
		}
		
		private void initMain()
		{
		}
		
		private void updateMain()
		{
			// The flag is cleared once consumed, so the exit happens only once per stop.
			if (is_stop_) {
				next_state_ = State.TextOut;
				is_stop_ = false;
			}
		}

		private void initTextOut()
		{
			text_anim_.setPoint(2);
		}

		private void updateTextOut()
		{
			if (text_anim_.isEnd()) {
				next_state_ = State.BodyOut;
			}
		}

		private void initBodyOut()
		{
			apuri_body_.setPoint(0);
		}

		private void updateBodyOut()
		{
			if (apuri_body_.isEnd()) {
				next_state_ = State.HandOut;
			}
		}

		private void initHandOut()
		{
			apuri_hand_.setPoint(0);
		}

		private void updateHandOut()
		{
			if (apuri_hand_.isEnd()) {
				next_state_ = State.Exit;
			}
		}

		private void initExit()
		{
			gameObject.SetActive(false);
		}

		private void calcStage()
		{
			GashaResultData result_data = Singleton<AnimGashaDirection>.instance.result_data;
			BattleGachaResult result = result_data.gasha_exec_response_.battle_gacha_result;
			// Integer division, e.g. a raw 6599 gives 65, which with thresholds 30/50/80 selects
			// Second; below first_rate_min_ the stage stays None.
			int win_rate = result.win_rate / 100;
			stage_ = Stage.None;
			if (win_rate >= final_rate_min_) {
				stage_ = Stage.Final;

			} else if (win_rate >= second_rate_min_) {
				stage_ = Stage.Second;

			} else if (win_rate >= first_rate_min_) {
				stage_ = Stage.First;

			}
		}

		private string getMessage()
		{
			string[] message = null;
			switch (stage_) {
			case Stage.First: {
				message = first_message_;
				break;
			}
			case Stage.Second: {
				message = second_message_;
				break;
			}
			case Stage.Final: {
				message = final_message_;
				break;
			}
			default: {
				return null;
			}
			}

			// Random.Range with ints excludes the upper bound, so index is 0 to Length-1.
			int index = Random.Range(0, message.Length);
			return message[index];
		}
	}
}
