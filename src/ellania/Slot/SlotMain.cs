/*
 * Scene controller for the slot screen, and the singleton that the other slot classes reach
 * through Singleton<SlotMain>. It copies the player's rings and tickets from game data and keeps
 * the selected character icon and the slot results. It also counts started and finished slot bar
 * effects. It drives the main PlayMaker FSM with "Select", "Back" and "Launcher". It subscribes to
 * the portal launcher and header buttons on Awake and unsubscribes on destroy.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Slot
{
public class SlotMain : SceneMain< SlotMain >
{
	private const int slot_max = 5;
	[SerializeField]
	private SlotListHolder slot_list_holder_;
	[SerializeField]
	private SlotCharaDataDisplay slot_data_display_;
	/// <summary>
	/// Rings shown as the cost when the player holds no all-slot ticket.
	/// </summary>
	[SerializeField]
	private int consume_rings_ = 10;
	[SerializeField]
	private int all_slot_ticket_;
	[SerializeField]
	private int single_slot_ticket_;
	[SerializeField]
	private int have_ring_;
	[SerializeField]
	private float effect_delay_ = 0.2f;
	[SerializeField]
	private TextMesh consume_rings_text_;
	[SerializeField]
	private AndroidBackKey android_back_key_;
	[SerializeField]
	private GameObject guard_collider_;
	private PlayMakerFSM main_fsm_;
	
	/// <summary>
	/// Indexed by slot number, so the order must match the character's slots.
	/// </summary>
	[SerializeField]
	private List< FreeAbilitySlot > free_abiliyt_slot_list_ = new List<FreeAbilitySlot>();
	
	private slotCostType slot_cost_type_;
	private int char_slot_max_;
	private ListCharacterIcon char_icon_;
	private string next_scene_name_ = string.Empty;
	private List< SlotData > after_slot_data_list_ = new List<SlotData>();
	
	private float timer_;
	private int active_effect_counter_;
	/// <summary>
	/// Raised by SlotBarEventListener each time a bar finishes opening.
	/// </summary>
	private int effect_end_counter_;
	
	public slotCostType slot_cost_type{
		get{ return slot_cost_type_; }
		set{ slot_cost_type_ = value; }
	}
	
	public int char_slot_max{
		get{ return char_slot_max_ ; }
		set{ char_slot_max_ = value; }
	}
	
	public ListCharacterIcon char_icon{
		get{ return char_icon_; }
		set{ char_icon_ = value; }
	}
	
	public List< SlotData > after_slot_data_list{
		get{ return after_slot_data_list_; }
		set{ after_slot_data_list_ = value; }
	}
	
	public int effect_end_counter{
		get{ return effect_end_counter_; }
		set{ effect_end_counter_ = value; }
	}
	
	public int active_effect_counter{
		get{ return active_effect_counter_; }
		set{ active_effect_counter_ = value; }
	}
	
	public PlayMakerFSM main_fsm{
		get{ return main_fsm_; }
	}
	
	public SlotListHolder slot_list_holder{
		get{ return slot_list_holder_; }
	}
	
	public SlotCharaDataDisplay slot_data_display{
		get { return slot_data_display_ ; }
	}
	
	public string next_scene_name{
		get{ return next_scene_name_ ; }
	}
	
	public int consume_rings{
		get{ return consume_rings_ ; }
	}
	
	public AndroidBackKey android_back_key{
		get { return android_back_key_; }	
	}
	
	public GameObject guard_collider{
		get { return guard_collider_; }	
	}
	
	public int have_ring{
		get { return have_ring_; }	
	}
	public int single_slot_ticket{
		get { return single_slot_ticket_; }	
	}
	public int all_slot_ticket{
		get { return all_slot_ticket_; }	
	}
	public float effect_delay{
		get { return effect_delay_; }	
	}
	
	public void updateUserData(){
		SlotItemData slot_data = GameSystem.instance.game_data.slot_item_data_;
		have_ring_ = slot_data.ring_num;
		GameSystem.portal_manager._header_ctrl.SetRing( have_ring_ );
		all_slot_ticket_ = slot_data.slot_lot_all_ticket;
		single_slot_ticket_ = slot_data.slot_lot_single_ticket;
		slot_data_display_.ring_object.text = have_ring_.ToString();

		// Any all-slot ticket shows a cost of "0"; with none, the default shows "10".
		if ( all_slot_ticket_ > 0) {
			consume_rings_text_.text = "0";
		} else { 
			consume_rings_text_.text = consume_rings_.ToString();
		}
	}
		
	/// <summary>
	/// Called once per frame, since it advances timer_ by Time.deltaTime. It shows one more slot
	/// bar every effect_delay_ seconds until the character's max_slot bars are shown. With 0.2 s
	/// and max_slot 3, bars appear after about 0.2, 0.4 and 0.6 s. active_effect_counter_ has to be
	/// reset to 0 before a new run.
	/// </summary>
	public void createSlotAllEffect(){
		int _slot_max = GameSystem.master_storage.getCharacter( char_icon_.card_entity.base_.base_id ).max_slot;
		if( active_effect_counter_ < _slot_max ){
			timer_ += Time.deltaTime;
			if( timer_ >= effect_delay_ ){
				free_abiliyt_slot_list_[ active_effect_counter_ ].slot_bar.SetActive( true );
				active_effect_counter_ ++;
				timer_ = 0.0f;
			}
		}
	}
	
	public void createSlotEffect( int slot_index ){
		free_abiliyt_slot_list_[ slot_index ].slot_bar.SetActive( true );
		// A single-slot lottery counts as one started effect.
		active_effect_counter_ = 1;
	}
	
	public void InactiveParticleList(){
		foreach( FreeAbilitySlot ui in free_abiliyt_slot_list_ ){
			foreach( GameObject particle in ui.effect_list ){
				particle.SetActive( false );
			}
		}
	}
	
	private void Awake()
	{
		main_fsm_ = gameObject.GetComponent<PlayMakerFSM>();
		GameSystem.portal_manager.Init();
		GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
		GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
		playBgm( 0 );
		updateUserData();
	}
	
	private void _pushLauncherButton( string in_scene_name ){
		_pushHeaderAndLauncherEvent( in_scene_name );
	}
	
	private void _pushHeaderButton(){
		_pushHeaderAndLauncherEvent( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
	}
	
	private void _pushHeaderAndLauncherEvent( string in_scene_name ){
		// Taps are ignored while the fade overlay is at all visible or a fade is running.
		if( GameSystem.instance.fade.color.a > 0 ) {
			return;
		}
		if( !GameSystem.instance.fade.is_fadeing ){
		guard_collider_.SetActive( true );
			playSe( "select" );
			// Exposed through next_scene_name before "Launcher" is sent.
			next_scene_name_ = in_scene_name;
			main_fsm_.SendEvent("Launcher");
			
		}
	}

	private void OnDestroy()
	{
		// Unsubscribes only while the launcher controller still exists, and re-enables its panel
		// on the way out.
		if( GameSystem.portal_manager._launcher_ctrl != null) {
			GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
		}
	}
	
	private void _back(){
		playSe( "cancel" );
		main_fsm_.SendEvent("Back");
	}
	
	/// <summary>
	/// Reached through SendMessage from SlotCharaDataDisplay._pushStart.
	/// </summary>
	private void _pushSlotIcon(){
		main_fsm_.SendEvent("Select");
	}
}
}
