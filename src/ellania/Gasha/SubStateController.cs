/*
 * Switches Gasha sub-screens. Each SubState maps to one child GameObject with its own
 * PlayMakerFSM. Actions write next_state, and changeNextState then hides the current object,
 * shifts current to previous, shows the next object and starts its FSM. None and Exit have no
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Gasha
{
	public class SubStateController : MonoBehaviour
	{
		public enum SubState
		{
			None,
			Exit,

			Top,
			Ability,
			FriendTicket,

			Info,

			RingChara,
			RingItem,
			RingGasha,
		}
		
		
		/// <summary>
		/// Starts at Top, so the first changeNextState opens the Top screen.
		/// </summary>
		private SubState next_state_ = SubState.Top;
		
		/// <summary>
		/// Defaults to None, the first enum member, so the first change skips the deactivation
		/// step.
		/// </summary>
		private SubState now_state_;
		private SubState prev_state_;
		
		private string next_scene_;
		private object next_param_;
		
		private Dictionary<SubState, GameObject> sub_obj_;
		private PlayMakerFSM current_fsm_;
		
		[SerializeField] private GameObject top_obj_;
		[SerializeField] private GameObject ability_obj_;
		[SerializeField] private GameObject friend_ticket_obj_;
		[SerializeField] private GameObject info_obj_;
		[SerializeField] private GameObject ring_chara_obj_;
		[SerializeField] private GameObject ring_item_obj_;
		[SerializeField] private GameObject ring_gasha_obj_;
		
		
		//=========================================================
		#region properties
		
		public SubState now_state { get { return now_state_; } }
		
		public SubState next_state { get { return next_state_; } set { next_state_ = value; } }
		public SubState prev_state { get { return prev_state_; } }
		
		public string next_scene { get { return next_scene_; } set { next_scene_ = value; } }
		public object next_param { get { return next_param_; } set { next_param_ = value; } }
		
		public PlayMakerFSM current_fsm { get { return current_fsm_; } }
		
		#endregion
		//=========================================================
		#region public method
		
		public void changeNextState()
		{
			if(now_state_ != SubState.None)
				sub_obj_[now_state_].SetActive(false);
			
			// prev_state_ is what SubInfoBackState reads to go back.
			prev_state_ = now_state_;
			now_state_ = next_state_;
			// Cleared after use. A second call without setting next_state looks up None, which is
			// not a key, and throws KeyNotFoundException.
			next_state_ = SubState.None;
			
			sub_obj_[now_state_].SetActive(true);
			
			// The target object must carry a PlayMakerFSM, and its FSM restarts on every switch.
			current_fsm_ = sub_obj_[now_state_].GetComponent<PlayMakerFSM>();
			current_fsm_.Fsm.Start();
		}
		
		public GameObject getSubState(SubState in_state)
		{
			// Throws for None or Exit, which Awake never adds.
			return sub_obj_[in_state];
		}
		
		#endregion
		//=========================================================
		#region private method
		
		private void Awake()
		{
			// Built in Awake, so the serialized objects must be assigned before any state change.
			sub_obj_ = new Dictionary<SubState, GameObject>();
			sub_obj_.Add(SubState.Top, top_obj_);
			sub_obj_.Add(SubState.Ability, ability_obj_);
			sub_obj_.Add(SubState.FriendTicket, friend_ticket_obj_);
			sub_obj_.Add(SubState.Info, info_obj_);
			sub_obj_.Add(SubState.RingChara, ring_chara_obj_);
			sub_obj_.Add(SubState.RingItem, ring_item_obj_);
			sub_obj_.Add(SubState.RingGasha, ring_gasha_obj_);
		}
		
		#endregion
		//=========================================================
	}
}
