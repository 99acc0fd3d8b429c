/*
 * Serves as the base for tutorial events: each event overrides init, update, final and
 * end_trigger, while the protected helpers drive the shared overlay objects that
 * TutorialController hands out (hit mask, arrow, message window, icons, accent frame and popup).
 * The events shown here enable the hit mask, lift the control to be tapped above it with push,
 * open a window and wait for a click before setting their end flag. final then undoes this with
 * pop and the clear helpers. push_list_ records what pop must restore, and it is the only state
 * held besides param_ and the adventure flag.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania.Adventure;
using ellania.Battle;

namespace ellania.Tutorial {
public class TutorialEvent : ITutorialEvent {

	/// <summary>
	/// Integer given at construction; subclasses switch on it to choose a button name, message key
	/// or arrow position.
	/// </summary>
	protected int				param_		= 0;

	private bool				is_adventure_	= false;

	/// <summary>
	/// Snapshot taken by push so pop can put an object back: the GameObject, its original layer and
	/// its world-space z.
	/// </summary>
	private class				PushObject {
		public GameObject		push_object_;
		public int				push_layer_;
		public float			push_position_z_;
	}
	private List<PushObject>	push_list_ = new List<PushObject>();

	//------------------------------------------------------------------------
	public	TutorialEvent(int in_param) {
		param_	= in_param;
	}
	//------------------------------------------------------------------------
	public virtual void	init() {
		// Auto mode is turned off only when a GameObject named Battle exists; subclasses that
		// override init get this only by calling base.init.
		GameObject battle = GameObject.Find("Battle");
		if (battle != null) {
			battle.GetComponent<BattleScene>().SetAutoMode(false);
		}
	}
	public virtual void	update() {
	}
	public virtual void	final() {
	}
	/// <summary>
	/// Returns true by default, so an event that does not override it reports itself finished at
	/// once.
	/// </summary>
	public virtual bool	end_trigger () {
		return true;
	}
	//------------------------------------------------------------------------
	protected void	setHitmaskEnable(bool in_enables, bool in_fade = true) {
		GameObject hit_mask_object	= TutorialController.getHitMaskObject();
		hit_mask_object.SetActive(in_enables);
		// Enabling resets the colour to the green tint with alpha 0; with in_fade the alpha fades
		// to 0.25, without it the mask stays transparent while active.
		if (in_enables) {
			FadeQuad fade_quad = hit_mask_object.GetComponent<FadeQuad>();
			fade_quad.SetColor(new Color32(109, 247, 156, 0));
			if (in_fade) {
				fade_quad.FadeAlphaTo(0.25f);
			}
		}
	}
	protected tk2dUIItem	getHitmaskUIItem() {
		GameObject hit_mask_object	= TutorialController.getHitMaskObject();
		return hit_mask_object.GetComponent<tk2dUIItem>();
	}
	protected void	setArrow(float in_x, float in_y, float in_rotate_z = 0.0f) {
		GameObject arrow	= TutorialController.getArrowObject();
		// z is fixed at -10, and the same position becomes the TranslationAnimation base_position;
		// in_rotate_z is the z Euler angle in degrees.
		arrow.transform.localPosition	= new Vector3(in_x, in_y, -10.0f);
		arrow.GetComponent<TranslationAnimation>().base_position
									= arrow.transform.localPosition;
		arrow.transform.localEulerAngles	= new Vector3(0.0f, 0.0f, in_rotate_z);
		arrow.SetActive(true);
	}
	protected void	clearArrow() {
		GameObject arrow	= TutorialController.getArrowObject();
		arrow.SetActive(false);
	}
	protected void	openWindow(float in_x, float in_y, TutorialWindow.TurtorialMessageID in_message_id, bool in_next_icon = true) {
		// y is clamped at -470 from below: -600 becomes -470, while -215 is kept. The window sits
		// at z -1.
		if (in_y < -470.0f) {
			in_y	= -470.0f;
		}
		GameObject window	= TutorialController.getWindowObject();
		window.transform.localPosition	= new Vector3(in_x, in_y, -1.0f);
		window.SetActive(true);
		TutorialWindow tutorial_window	= window.GetComponent<TutorialWindow>();
		tutorial_window.setMessage(in_message_id);
		tutorial_window.setNextIconEnable(in_next_icon);
	}
	/// <summary>
	/// Works like the overload above, but the message is chosen by a string key.
	/// </summary>
	protected void	openWindow(float in_x, float in_y, string in_message_key, bool in_next_icon = true) {
		if (in_y < -470.0f) {
			in_y	= -470.0f;
		}
		GameObject window	= TutorialController.getWindowObject();
		window.transform.localPosition	= new Vector3(in_x, in_y, -1.0f);
		window.SetActive(true);
		TutorialWindow tutorial_window	= window.GetComponent<TutorialWindow>();
		tutorial_window.setMessage(in_message_key);
		tutorial_window.setNextIconEnable(in_next_icon);
	}
	protected void	closeWindow() {
		GameObject window	= TutorialController.getWindowObject();
		window.SetActive(false);
	}
	protected void	addClassIcon(float pos_x, float pos_y, int type) {
		GameObject icon		= TutorialController.getClassIconObject();
		icon.SetActive(true);
		TutorialIcon tutorial_icon	= icon.GetComponent<TutorialIcon>();
		tutorial_icon.addClassIcon(pos_x, pos_y, type);
	}
	protected void	addMariaIcon(float pos_x, float pos_y) {
		GameObject icon		= TutorialController.getClassIconObject();
		icon.SetActive(true);
		TutorialIcon tutorial_icon	= icon.GetComponent<TutorialIcon>();
		tutorial_icon.addMariaPieceIcon(pos_x, pos_y);
	}
	protected void	clearIcon() {
		GameObject icon		= TutorialController.getClassIconObject();
		TutorialIcon tutorial_icon	= icon.GetComponent<TutorialIcon>();
		tutorial_icon.clearIcon();
		icon.SetActive(false);
	}
	protected void	addAccentFrame(float pos_x, float pos_y, float size_x, float size_y, float scale_y = 1.0f) {
		GameObject frame_object	= TutorialController.getAccentFrameObject();
		frame_object.SetActive(true);
		TutorialAccentFrame accent_frame	= frame_object.GetComponent<TutorialAccentFrame>();
		accent_frame.addAccentFrame(pos_x, pos_y, size_x, size_y, scale_y);
	}
	protected void	setAccentFrameColor(Color in_color) {
		GameObject frame_object	= TutorialController.getAccentFrameObject();
		// Returns quietly when no accent frame object is found; each entry of accent_frame_list
		// must carry a tk2dSlicedSprite.
		if (frame_object == null) {
			return;
		}
		TutorialAccentFrame accent_frame	= frame_object.GetComponent<TutorialAccentFrame>();
		foreach (GameObject l_object in accent_frame.accent_frame_list) {
			tk2dSlicedSprite sprite	= l_object.GetComponent<tk2dSlicedSprite>();
			sprite.color	= in_color;
		}
	}
	protected void	addAccentArrow(float pos_x, float pos_y) {
		GameObject frame_object	= TutorialController.getAccentFrameObject();
		frame_object.SetActive(true);
		TutorialAccentFrame accent_frame	= frame_object.GetComponent<TutorialAccentFrame>();
		accent_frame.addAccentArrow(pos_x, pos_y);
	}
	protected void	addAccentArrow2(float pos_x, float pos_y) {
		GameObject frame_object	= TutorialController.getAccentFrameObject();
		frame_object.SetActive(true);
		TutorialAccentFrame accent_frame	= frame_object.GetComponent<TutorialAccentFrame>();
		accent_frame.addAccentArrow2(pos_x, pos_y);
	}
	protected void	addAccentCircle(float pos_x, float pos_y, float size_x, float size_y) {
		GameObject frame_object	= TutorialController.getAccentFrameObject();
		frame_object.SetActive(true);
		TutorialAccentFrame accent_frame	= frame_object.GetComponent<TutorialAccentFrame>();
		accent_frame.addAccentCircle(pos_x, pos_y, size_x, size_y);
	}
	protected void	clearAccentFrame() {
		GameObject frame_object	= TutorialController.getAccentFrameObject();
		TutorialAccentFrame accent_frame	= frame_object.GetComponent<TutorialAccentFrame>();
		accent_frame.clearAccentFrame();
		frame_object.SetActive(false);
	}
	protected void openPopupWindow(TutorialPopupWindow.PopType in_type)
	{
		GameObject popup_object	= TutorialController.getPopupWindowObject();
		popup_object.SetActive(true);

		TutorialPopupWindow window = popup_object.GetComponent<TutorialPopupWindow>();
		window.open(in_type);
	}
	protected void		playPageturnSE() {
		GameObject window	= TutorialController.getWindowObject();
		TutorialWindow tutorial_window	= window.GetComponent<TutorialWindow>();
		tutorial_window.playSE();
	}
	/// <summary>
	/// Moves the object onto the hit mask's layer and lowers its local z by 0.1, after recording
	/// the layer and world z it had. Pushing the same object twice adds two entries, and the second
	/// one holds the mask layer.
	/// </summary>
	protected void	push(GameObject l_object) {
		PushObject push_object			= new PushObject();
		push_object.push_object_		= l_object;
		push_object.push_layer_			= l_object.layer;
		push_object.push_position_z_	= l_object.transform.position.z;
		push_list_.Add(push_object);
		
		Transform hit_mask_object		= TutorialController.getHitMaskObject().transform;
		l_object.layer					= hit_mask_object.gameObject.layer;
		ScriptHelper.SetLayerAllChildren(l_object.transform);

		l_object.transform.localPosition
			= new Vector3(l_object.transform.localPosition.x, l_object.transform.localPosition.y,
				l_object.transform.localPosition.z - 0.1f);
	}
	/// <summary>
	/// Restores the first matching entry's layer and world z, then removes that entry. break is
	/// required because continuing a foreach over the List after Remove throws. An object never
	/// pushed is left untouched. Example: an object at world z 2 before push is back at world z 2
	/// after pop, whatever its x and y.
	/// </summary>
	protected void	pop(GameObject l_object) {
		foreach (PushObject push_object in push_list_) {
			if (push_object.push_object_.Equals(l_object)) {
				l_object.layer	= push_object.push_layer_;
				ScriptHelper.SetLayerAllChildren(l_object.transform);

				l_object.transform.position
					= new Vector3(l_object.transform.position.x, l_object.transform.position.y,
					push_object.push_position_z_);
				
				push_list_.Remove(push_object);
				break;
			}
		}
	}
	/// <summary>
	/// Drops all records without restoring any layer or z, so later pop calls for those objects do
	/// nothing.
	/// </summary>
	protected void	allRemove() {
		push_list_.Clear();
	}
	/// <summary>
	/// The adventure object is created and _endAdventure is subscribed to adv_end first. Only then
	/// are the drama data handed to the scene manager and the controller object activated.
	/// </summary>
	protected void	playAdventure(InGameDramaID in_drama_idx) {
		TutorialController.createTutorialAdventureObject();

		AdventureController adventure_controller	= TutorialController.getAdventureController();
		is_adventure_	= true;
		adventure_controller.adventure_lisnerer.adv_end	+= _endAdventure;

		GameSystem.scene_manager.setParamater(TutorialController.getDramaData(in_drama_idx));

		adventure_controller.gameObject.SetActive(true);
	}
	/// <summary>
	/// Lets subclasses poll whether a drama started by playAdventure is still running.
	/// </summary>
	protected bool	isAdventure() {
		return is_adventure_;
	}
	/// <summary>
	/// Handler for adv_end. It clears the flag and unsubscribes itself, so a later playAdventure
	/// adds only one handler, then hides the controller.
	/// </summary>
	private void	_endAdventure() {
		is_adventure_	= false;

		AdventureController adventure_controller	= TutorialController.getAdventureController();
		adventure_controller.adventure_lisnerer.adv_end	-= _endAdventure;

		adventure_controller.gameObject.SetActive(false);
	}
}
}
