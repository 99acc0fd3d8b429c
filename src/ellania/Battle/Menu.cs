/*
 * Runs the battle menu, which slides pages in and out over a dimmed background. Open and Close
 * only record a requested state. Update applies that request once no transition is running and
 * starts an open or close coroutine. Every transition goes through StartMenuCoroutine, which sets
 * wait_ so only one runs at a time; MenuCoroutine clears it when the inner coroutine ends. Pages
 * move between each other by calling SwapPage, which slides the current page out and the new one
 * in between the move_position_ points.
 */
using UnityEngine;
using System.Collections;

namespace ellania.Battle
{
	public class Menu : MonoBehaviour
	{
		public tk2dUIItem back_button { get { return this.back_button_; } }
		public MainMenu main_menu { get { return this.main_menu_; } }
		public ItemMenu item_menu { get { return this.item_menu_; } }
		public SettingMenu setting_menu { get { return this.setting_menu_; } }
		
		/// <summary>
		/// Nothing animates here; Update picks up the request on a later frame, once no transition
		/// is running.
		/// </summary>
		public void Open()
		{
			this.request_open_state_ = true;
		}

		public void Close()
		{
			this.request_open_state_ = false;
		}
		
		/// <summary>
		/// Ignored during a transition. When the menu is closed this opens it; when it is open the
		/// current page decides what Back means.
		/// </summary>
		public void OnAndroidBackKey()
		{
			if (this.wait_) {
				return;
			}
			if (!this.open_) {
				BattleScene.instance.PlaySe("select");
				this.Open();
			}
			else if (this.current_page_ != null) {
				this.current_page_.OnAndroidBackKey();
			}
		}
		
		/// <summary>
		/// Refused while a transition runs or while an open or close request is still waiting for
		/// Update, so a swap cannot overlap the open or close animation. With next true the old
		/// page exits toward move_position_[2] and the new one enters from [0]; with false the
		/// directions are reversed.
		/// </summary>
		public bool SwapPage(MenuPage new_page, bool next)
		{
			if (this.wait_ ||
				this.open_ != this.request_open_state_) {
				return false;
			}
			
			return this.StartMenuCoroutine(this.SwapCoroutine(new_page, next));
		}

		/// <summary>
		/// This is the only place wait_ is set. Update ignores the false result, and its request
		/// simply waits for a later frame.
		/// </summary>
		private bool StartMenuCoroutine(IEnumerator enumerator)
		{
			if (this.wait_) {
				return false;
			}
			this.wait_ = true;
			this.StartCoroutine(this.MenuCoroutine(enumerator));
			return true;
		}
		
		private void Update()
		{
			if (this.wait_) {
				return;
			}
			if (this.open_ != this.request_open_state_) {
				// open_ changes here, before the animation finishes, so SwapPage checks against
				// the target state rather than the animated one.
				this.open_ = this.request_open_state_;
				if (this.request_open_state_) {
					this.StartMenuCoroutine(this.OpenCoroutine());
				}
				else {
					this.StartMenuCoroutine(this.CloseCoroutine());
				}
			}
		}

		private bool request_open_state_;
		private bool open_;
		private bool wait_;
		/// <summary>
		/// The z of the player information window before OpenCoroutine shifts it, restored by
		/// CloseCoroutine.
		/// </summary>
		private float last_player_infomation_z_;
		private MenuPage current_page_;
		[SerializeField] private FadeQuad fade_;
		[SerializeField] private PointMoveAnimation upper_anchor_animation_;
		/// <summary>
		/// Read as [0] and [2] for the two slide ends and [1] for the resting spot, so at least
		/// three entries are needed whenever a page is swapped.
		/// </summary>
		[SerializeField] private Vector3[] move_position_ = new Vector3[0];
		[SerializeField] private float move_time_ = 0.5f;
		[SerializeField] private tk2dUIItem back_button_;
		[SerializeField] private GameObject root_object_;
		[SerializeField] private MainMenu main_menu_;
		[SerializeField] private ItemMenu item_menu_;
		[SerializeField] private SettingMenu setting_menu_;
		
		/// <summary>
		/// Waits for the inner coroutine so wait_ stays set for the whole transition.
		/// </summary>
		private IEnumerator MenuCoroutine(IEnumerator enumerator)
		{
			yield return this.StartCoroutine(enumerator);
			this.wait_ = false;
		}
		
		private IEnumerator OpenCoroutine()
		{
			BattleScene scene = BattleScene.instance;
			scene.SetAutoButtonEnabled(false);
			
			PlayerInformationWindow player_information_window = BattleScene.instance.player_information_window;
			Transform player_information_window_transform = player_information_window.transform;
			Vector3 player_information_window_position = player_information_window_transform.position;
			this.last_player_infomation_z_ = player_information_window_position.z;
			// Moves the window 10 units along z and remembers the old z so the close can undo it
			// exactly.
			player_information_window_position.z += -10f;
			player_information_window_transform.position = player_information_window_position;
			
			tk2dUIItem menu_button = player_information_window.menu_button;
			menu_button.GetComponent<tk2dBaseSprite>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
			menu_button.collider2D.enabled = false;

			this.fade_.FadeAlphaTo(0.5f);
			this.back_button_.gameObject.SetActive(true);
			this.root_object_.SetActive(true);
			this.upper_anchor_animation_.time_scale = false;
			this.upper_anchor_animation_.gameObject.SetActive(true);
			this.upper_anchor_animation_.setPoint(1);

			// Started separately so the main page slides in at the same time as the fade and
			// anchor animation; it is awaited last.
			Coroutine swap_coroutine = this.StartCoroutine(this.SwapCoroutine(this.main_menu_, true));

			while (this.fade_.is_fadeing) {
				yield return null;
			}
			while (!this.upper_anchor_animation_.isEnd()) {
				yield return null;
			}
			yield return swap_coroutine;
		}
		
		private IEnumerator CloseCoroutine()
		{
			BattleScene scene = BattleScene.instance;

			this.fade_.Fadein();
			this.upper_anchor_animation_.time_scale = false;
			this.upper_anchor_animation_.setPoint(0);
			
			// Swapping to null slides the current page out (toward [0], since next is false) and
			// leaves no current page.
			Coroutine swap_coroutine = this.StartCoroutine(this.SwapCoroutine(null, false));

			while (this.fade_.is_fadeing) {
				yield return null;
			}
			while (!this.upper_anchor_animation_.isEnd()) {
				yield return null;
			}
			yield return swap_coroutine;
			
			this.upper_anchor_animation_.gameObject.SetActive(false);
			this.root_object_.SetActive(false);
			
			PlayerInformationWindow player_information_window = BattleScene.instance.player_information_window;
			Transform player_information_window_transform = player_information_window.transform;
			Vector3 player_information_window_position = player_information_window_transform.position;
			player_information_window_position.z = this.last_player_infomation_z_;
			player_information_window_transform.position = player_information_window_position;
			
			// After a retire, the menu button and auto button stay greyed and disabled.
			if (!scene.retired) {
				tk2dUIItem menu_button = player_information_window.menu_button;
				menu_button.GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f, 1f);
				menu_button.collider2D.enabled = true;
				scene.SetAutoButtonEnabled(true);
			}
		}
		
		/// <summary>
		/// Both slides run together. The old page gets SetPageActive(false) first so it stops
		/// reacting during the slide. It is deactivated, and the new page enabled, only after both
		/// slides finish. current_page_ changes last.
		/// </summary>
		private IEnumerator SwapCoroutine(MenuPage new_page, bool next)
		{
			Coroutine current_page_coroutine = null;
			if (this.current_page_ != null) {
				this.current_page_.SetPageActive(false);
				current_page_coroutine = this.StartCoroutine(PageMoveCoroutine(this.current_page_.transform, this.move_position_[1], this.move_position_[next ? 2 : 0], this.move_time_));
			}
			
			Coroutine new_page_coroutine = null;
			if (new_page != null) {
				new_page.gameObject.SetActive(true);
				new_page_coroutine = this.StartCoroutine(PageMoveCoroutine(new_page.transform, this.move_position_[next ? 0 : 2], this.move_position_[1], this.move_time_));
			}
			
			if (current_page_coroutine != null) {
				yield return current_page_coroutine;
			}
			if (new_page_coroutine != null) {
				yield return new_page_coroutine;
			}

			if (this.current_page_ != null) {
				this.current_page_.gameObject.SetActive(false);
			}
			if (new_page != null) {
				// Set before SetPageActive because page handlers such as SettingMenu reach the
				// menu through this reference.
				new_page.menu = this;
				new_page.SetPageActive(true);
			}
			this.current_page_ = new_page;
		}
		
		/// <summary>
		/// Uses unscaled time, so the slide still advances when Time.timeScale is 0. The final
		/// assignment lands exactly on the target; if time is 0 or less, the page snaps there at
		/// once.
		/// </summary>
		private static IEnumerator PageMoveCoroutine(Transform trans, Vector3 from, Vector3 to, float time)
		{
			float timer = 0f;
			while (timer < time) {
				float t = timer / time;
				t = TimeFunc.OutQuad(t);
				trans.localPosition = Vector3.Lerp(from, to, t);
				yield return null;
				timer += Time.unscaledDeltaTime;
			}
			trans.localPosition = to;
		}
	}
}
