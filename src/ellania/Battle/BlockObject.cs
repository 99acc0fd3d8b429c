/*
 * Counts time while enabled; once the serialized duration passes, raises on_end with itself every
 * frame until disabled.
 */
using UnityEngine;
using System;

namespace ellania.Battle {

public class BlockObject : MonoBehaviour {

	public event Action<BlockObject> on_end;

	private float timer_ = 0f;

	[SerializeField]
	private float time_ = 1f;

	void Update( )
	{
		timer_ += Time.deltaTime;

		if ( timer_ >= time_ ) {
			if ( on_end != null ) {
				on_end( this );
			}
		}
	}

	void OnEnable( )
	{
		// Re-enabling restarts a full countdown.
		timer_ = 0f;
	}

}

}
