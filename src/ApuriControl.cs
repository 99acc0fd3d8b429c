/*
 * Runs a scrolling message ticker beside a character whose hand and body are animated in and out.
 * play() starts the sequence, and Update then calls _step every frame. _step dispatches on
 * apuri_action_type_: Entry and Exit run the hand and body animations in order using
 * apuri_action_state_, and Prepare, MovetoStop, MoveWait, Move and MoveEnd form a loop that slides
 * one text across. Clicks on the UI item alternate between _pushExit and _pushEntry, because each
 * handler rewrites the method name the item sends. While the character is out, a fixed dot text
 * scrolls instead of the list messages.
 */
using UnityEngine;
using System.Collections.Generic;

public class ApuriControl : MonoBehaviour
{
	/// <summary>
	/// Sub-steps for the Entry and Exit phases. Each step that waits stays put while the previous
	/// animation's isEnd() returns true.
	/// </summary>
	private enum ApuriActionState
	{
		ApuriHandEntry,
		ApuriBodyEntry,
		ApuriEntryEnd,

		ApuriBodyExit,
		ApuriHandExit,
		ApuriExitEnd,
	}

	/// <summary>
	/// Phase that _step dispatches on each frame while is_play_ is set.
	/// </summary>
	private enum ApuriActionType
	{
		Prepare,
		MovetoStop,
		MoveWait,
		Move,
		MoveEnd,
		
		Entry,
		Exit,
	}
	
	[SerializeField] private TextMesh	   apuri_message_text_mesh_;
	[SerializeField] private BoxCollider2D apuri_collider_;
	[SerializeField] private tk2dUIItem    apuri_ui_item_;
	/// <summary>
	/// Start x of the text. Its negation is also the base of the end x computed in _prepare.
	/// </summary>
	[SerializeField] private float		   move_point_;
	/// <summary>
	/// X where the text pauses before it scrolls on.
	/// </summary>
	[SerializeField] private float		   stop_point_x_;
	/// <summary>
	/// Seconds to hold at stop_point_x_, measured with Time.deltaTime.
	/// </summary>
	[SerializeField] private float		   move_wait_time_;
	[SerializeField] private PointMoveAnimation apuri_hand_;
	[SerializeField] private PointMoveAnimation apuri_body_;
	
	[SerializeField] private List<InfoMessage> apuri_message_list_ = new List<InfoMessage>();
	/// <summary>
	/// Units moved left per frame during Move. It is not scaled by frame time.
	/// </summary>
	[SerializeField] private float			   speed_ = 1.0f;
	
	
	/// <summary>
	/// Overwritten by play() and by the push handlers, so this serialized start value only matters
	/// before play().
	/// </summary>
	[SerializeField] private ApuriActionState apuri_action_state_ = ApuriActionState.ApuriBodyEntry;
	private ApuriActionType apuri_action_type_;

	private int font_size_;
	private int message_count_;
	/// <summary>
	/// Estimated text width, taken as font size times character count.
	/// </summary>
	private int message_length_;
	private float start_point_x_;
	private float end_point_x_;
	
	private float move_timer_;
	
	private bool is_play_;
	/// <summary>
	/// Set once entry finishes and cleared once exit finishes. It picks list messages or the dot
	/// text, and whether _next advances message_count_.
	/// </summary>
	private bool is_apuri_entry_;
	
	
	//============================================================
	#region public method

	public void play()
	{
		// The collider stays off during the entry animation, and _prepare turns it back on. The
		// next click is routed to _pushExit.
		apuri_collider_.enabled = false;
		apuri_ui_item_.SendMessageOnClickMethodName = "_pushExit";
		apuri_action_state_ = ApuriActionState.ApuriHandEntry;
		apuri_action_type_ = ApuriActionType.Entry;
		is_play_ = true;
	}
	
	public void setApuriMessage(InfoMessage[] in_message_list)
	{
		// Appends and keeps duplicates. The list needs at least one entry by the time entry
		// completes, because _prepare indexes it.
		apuri_message_list_.AddRange(in_message_list);
	}
	
	#endregion
	//============================================================
	#region private method

	private void Start()
	{
		// Caches the font size for the width estimate in _prepare.
		font_size_ = apuri_message_text_mesh_.fontSize;
		start_point_x_ = move_point_;
	}
	
	private void Update()
	{
		if(is_play_)
		{
			_step();
		}
	}
	
	private void _step()
	{
		switch(apuri_action_type_)
		{
		case ApuriActionType.Entry:
			_entry();
			break;

		case ApuriActionType.Prepare:
			_prepare();
			break;
			
		case ApuriActionType.MovetoStop:
			_moveToStop();
			break;
			
		case ApuriActionType.MoveWait:
			_moveWait();
			break;
			
		case ApuriActionType.Move:
			_move();
			break;
			
		case ApuriActionType.MoveEnd:
			_next();
			break;
			
		case ApuriActionType.Exit:
			_exit();
			break;
		}
	}
	
	private void _prepare()
	{
		if(is_apuri_entry_)
		{
			// Throws if the list is empty, since message_count_ starts at 0.
			apuri_message_text_mesh_.text = apuri_message_list_[message_count_].message;
		}
		else
		{
			apuri_message_text_mesh_.text = "・・・・・・・・・。";
		}
		
		// Example: a font size of 30 and 10 characters give a width of 300.
		message_length_ = font_size_ * apuri_message_text_mesh_.text.Length;
		
		Vector3 position = apuri_message_text_mesh_.transform.localPosition;
		position.x = start_point_x_;
		apuri_message_text_mesh_.transform.localPosition = position;
		
		// Example: with move_point_ 400 and a width of 300, the end x is -700, so the whole text
		// runs past the far side.
		end_point_x_ = -move_point_ + -message_length_;
		
		// Clicks are accepted only once a message starts scrolling.
		apuri_collider_.enabled = true;
		move_timer_ = 0f;
		apuri_action_type_ = ApuriActionType.MovetoStop;
	}
	
	private void _moveToStop()
	{
		Vector3 position = apuri_message_text_mesh_.transform.localPosition;
		// Fixed step of 20 units per frame, snapped to the stop point on overshoot.
		position += Vector3.left * 20f;
		if(position.x < stop_point_x_)
		{
			position.x = stop_point_x_;
			apuri_action_type_ = ApuriActionType.MoveWait;
		}
		apuri_message_text_mesh_.transform.localPosition = position;
	}
	
	private void _moveWait()
	{
		// Accumulates real time. The first frame with a total above move_wait_time_ starts the
		// scroll.
		move_timer_ += Time.deltaTime;
		if(move_timer_ > move_wait_time_)
		{
			apuri_action_type_ = ApuriActionType.Move;
		}
	}
	
	private void _move()
	{
		Vector3 position = apuri_message_text_mesh_.transform.localPosition;
		// Overshoot is clamped to end_point_x_ before the phase switches to MoveEnd.
		position += Vector3.left * speed_;
		if(position.x < end_point_x_)
		{
			position.x = end_point_x_;
			apuri_action_type_ = ApuriActionType.MoveEnd;
		}
		apuri_message_text_mesh_.transform.localPosition = position;
	}
	
	private void _next()
	{
		if(is_apuri_entry_)
		{
			// Wraps around. With 3 messages the index runs 0, 1, 2, 0. With an empty list Count -
			// 1 is -1, so the index stays at 0.
			if(message_count_ >= apuri_message_list_.Count - 1)
				message_count_ = 0;
			else
				message_count_ ++;
		}
		// Loops back to Prepare, which resets the text to start_point_x_.
		apuri_action_type_ = ApuriActionType.Prepare;
	}


	private void _entry()
	{
		switch(apuri_action_state_)
		{
		// The hand moves first. The body starts only after the hand check in the next case.
		case ApuriActionState.ApuriHandEntry:
			apuri_hand_.setPoint(1);
			apuri_action_state_ = ApuriActionState.ApuriBodyEntry;
			break;
		
		case ApuriActionState.ApuriBodyEntry:
			if(apuri_hand_.isEnd()) return;
			apuri_body_.setPoint(1);
			apuri_action_state_ = ApuriActionState.ApuriEntryEnd;
			break;
		
		case ApuriActionState.ApuriEntryEnd:
			if(apuri_body_.isEnd()) return;
			// From here Prepare shows list messages instead of the dot text.
			is_apuri_entry_ = true;
			apuri_action_type_ = ApuriActionType.Prepare;
			break;
		}
	}

	private void _exit()
	{
		switch(apuri_action_state_)
		{
		case ApuriActionState.ApuriBodyExit:
			// On exit the text is reset to the dot text at the start x at once, before the body
			// leaves.
			apuri_message_text_mesh_.text = "・・・・・・・・・・。";
			Vector3 position = apuri_message_text_mesh_.transform.localPosition;
			position.x = start_point_x_;
			apuri_message_text_mesh_.transform.localPosition = position;
			// The body goes first on exit, and the hand follows once the body check passes.
			apuri_body_.setPoint(0);
			apuri_action_state_ = ApuriActionState.ApuriHandExit;
			break;
		
		case ApuriActionState.ApuriHandExit:
			if(apuri_body_.isEnd()) return;
			apuri_hand_.setPoint(0);
			apuri_action_state_ = ApuriActionState.ApuriExitEnd;
			break;
		
		case ApuriActionState.ApuriExitEnd:
			if(apuri_hand_.isEnd()) return;
			// Scrolling resumes with the dot text and without advancing the message index.
			is_apuri_entry_ = false;
			apuri_action_type_ = ApuriActionType.Prepare;
			break;
		}
	}

	/// <summary>
	/// Reached only through the UI item's click message name. It re-runs the entry the same way
	/// play() does.
	/// </summary>
	private void _pushEntry()
	{
		apuri_ui_item_.SendMessageOnClickMethodName = "_pushExit";
		apuri_action_state_ = ApuriActionState.ApuriHandEntry;
		apuri_action_type_ = ApuriActionType.Entry;
		apuri_collider_.enabled = false;
	}

	/// <summary>
	/// Hands the next click to _pushEntry and starts the exit sequence. The collider stays off
	/// until _prepare.
	/// </summary>
	private void _pushExit()
	{
		apuri_ui_item_.SendMessageOnClickMethodName = "_pushEntry";
		apuri_action_state_ = ApuriActionState.ApuriBodyExit;
		apuri_action_type_ = ApuriActionType.Exit;
		apuri_collider_.enabled = false;
	}

	#endregion
	//============================================================
}
