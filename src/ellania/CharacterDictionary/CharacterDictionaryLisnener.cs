/*
 * Re-raises the private _Filter and _click methods, reached by message name such as the item's
 * SendMessage call, as the filter and click events, skipping each when no handler is attached.
 */
using System;

using UnityEngine;

namespace ellania.CharacterDictionary {
public class CharacterDictionaryLisnener : MonoBehaviour {
	
	public event Action filter;
	public event clickEventHandler click;
	
	private void _Filter()
	{
		if (filter != null) {
			filter();
		}
	}
	
	private void _click( CharacterDictionaryData in_data )
	{
		if (click != null) {
			click(in_data);
		}
	}
}
}
