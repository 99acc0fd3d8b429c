/*
 * Present-box button with a count badge. A count of zero or less shows the mask and records no
 * presents, after which setButtonEnable always turns the collider off. A positive count hides the
 * mask and lets setButtonEnable pass its argument through.
 */
using UnityEngine;

namespace ellania.Portal
{
public class Present : MonoBehaviour
{
	[SerializeField]
	private		Badge				badge_;

	[SerializeField]
	private		GameObject			present_mask_;
	
	[SerializeField]
	private Collider2D collider_;

	private bool  is_have_present_;

	public void setPresentCount( int in_count )
	{
		badge_.setBadgeNumber( in_count );

		if( in_count <= 0 )
		{
			is_have_present_ = false;
			_setMaskActive( true );
		}
		else
		{
			is_have_present_ = true;
			_setMaskActive( false );
		}
	}

	public void setButtonEnable( bool in_enabled )
	{
		if( is_have_present_ == false )
		{
			_setButtonEnable( false );
			return;
		}

		_setButtonEnable( in_enabled );
	}

	private void _setButtonEnable( bool in_enabled )
	{
		collider_.enabled = in_enabled;
	}

	private void _setMaskActive( bool in_enabled )
	{
		present_mask_.SetActive( in_enabled );
	}
}
}
