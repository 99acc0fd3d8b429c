/*
 * Plays a window's slide-in or slide-out animation with its colliders disabled, and enables them
 * again when the animation ends. The component enables itself only while an animation runs, so
 * Update polls just during that time.
 */
namespace ellania
{
	public class MoveWindowController : UnityEngine.MonoBehaviour
	{
		private TranslationAnimation					anim_;
		/// <summary>
		/// Other code, such as the ability slot request, switches these colliders through
		/// collider_controller.
		/// </summary>
		private ColliderEnableController				collider_controller_		= new ColliderEnableController();

		public ColliderEnableController					collider_controller			{ get { return collider_controller_; } }


		public void					open()
		{
			// The list is rebuilt from this GameObject on each call, so it reflects the window's
			// current hierarchy.
			collider_controller_.clearList();
			collider_controller_.addList(gameObject);
			collider_controller_.setEnable(false);
			anim_.play();
			// Enabling the component lets Update watch for the end of the animation.
			enabled		= true;
		}
		/// <summary>
		/// Like open(), this sets enabled, so colliders come back once the reverse animation
		/// ends.
		/// </summary>
		public void					close()
		{
			collider_controller_.clearList();
			collider_controller_.addList(gameObject);
			collider_controller_.setEnable(false);
			anim_.reverse();
			enabled		= true;
		}

		private void				Awake()
		{
			anim_									= GetComponent<TranslationAnimation>();
			// Starts disabled, so Update does not re-enable colliders until open or close is
			// called.
			enabled									= false;
		}

		private void				Update()
		{
			// Once the animation ends, the colliders are enabled again and the component turns
			// itself off until the next open or close.
			if(anim_.isEnd())
			{
				collider_controller_.setEnable(true);
				enabled		= false;
			}
		}
	}
}
