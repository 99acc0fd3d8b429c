/*
 * Pops up a window showing a pack's three rarity rates. Open resets to CLOSE, fills the texts,
 * places the window and plays the scale animation. Update polls that animation, moving OPENING to
 * OPEN. After _push reverses it, CLOSEING ends by deactivating the object and raising on_closed.
 */
using UnityEngine;
using System;


namespace ellania.Gasha
{
public class GashaBalloonWindow : MonoBehaviour
{
	enum State
	{
		OPENING,
		OPEN,
		CLOSEING,
		CLOSE,
	}
	
	[SerializeField]
	private GameObject window_object_;
	
	[SerializeField]
	private ScaleAnimation scale_animation_;
	
	[SerializeField]
	private TextMesh[] rate_;

	private State state_ = State.CLOSE;
	
	public event Action on_closed;
	
	public void Open( GachaPack gacha_pack, Transform parent, Vector3 pos )
	{
		_initialize();
		_setWindow( gacha_pack, parent, pos );
		state_ = State.OPENING;
		scale_animation_.play();
	}
	
	void Update()
	{
		switch( state_ )
		{
		case State.OPENING:
			_stepOpening();
			break;
			
		case State.OPEN:
			_stepOpen();
			break;
			
		case State.CLOSEING:
			_stepCloseing();
			break;
		}
	}
	
	private void _initialize()
	{
		state_ = State.CLOSE;
		gameObject.SetActive( true );
		window_object_.transform.localScale = Vector3.zero;
	}
	
	private void _setWindow( GachaPack gacha_pack, Transform parent, Vector3 pos )
	{
		// Rates are divided by 100 and truncated, so a rate_r of 1250 shows "12％"; rate_ needs at
		// least three entries.
		rate_[0].text = ( (int)(gacha_pack.rate_r / 100f) ).ToString() + "％";
		rate_[1].text = ( (int)(gacha_pack.rate_sr / 100f) ).ToString() + "％";
		rate_[2].text = ( (int)(gacha_pack.rate_ssr / 100f) ).ToString() + "％";
			
		if( parent != null )
		{
			window_object_.transform.parent = parent;
		}
		window_object_.transform.localPosition = pos;
		window_object_.transform.localScale = Vector3.one;
	}
	
	private void _stepOpening()
	{
		if( scale_animation_.isEnd() )
		{
			state_ = State.OPEN;
		}
	}
	
	private void _stepOpen()
	{

	}
	
	private void _stepCloseing()
	{
		if( scale_animation_.isEnd() )
		{
			state_ = State.CLOSE;
			gameObject.SetActive( false );
			
			if( on_closed != null )
			{
				on_closed();
			}
		}
	}
	
	private void _push()
	{
		// Pushes while opening or closing are ignored, so the reverse animation starts only from a
		// fully open window.
		if( state_ == State.OPEN )
		{
			state_ = State.CLOSEING;
			scale_animation_.reverse();
		}
	}
}
}
