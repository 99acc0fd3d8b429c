/*
 * Looks up popup titles and messages by TextID in a serialized list of entries. Each lookup scans
 * the list in order and returns the first entry whose id matches, or logs an error and returns
 * null when none matches.
 */
using System;
using UnityEngine;

namespace ellania.Tournament
{
	public class TournamentPopup : MonoBehaviour
	{
		//=============================================================
	    public enum TextID
		{
			None = 0,				//! NONE
			EntryFinish,			//! 「参加完了」
			RegulationViolation,	//! 「レギュレーション違反です。」
		}
		
		//=============================================================
		[Serializable]
		public class TextData {
			public TextID	id_ = TextID.None;
			public string	title_	 = string.Empty;
			public string	message_ = string.Empty;
		}

		[SerializeField] private TextData[]	text_data_ = null;
		
		//=============================================================
		public string getMessage( TextID in_id ){
			TextData data = _getTextData( in_id );
			return data.message_;
		}

		public TextData getTextData( TextID in_id )
		{
			return _getTextData( in_id );
		}
		
		private TextData _getTextData( TextID in_id ){
			foreach( TextData data in text_data_ ){
				if( data.id_ == in_id ){
					return data;
				}
			}
			Debug.LogError( "getMessage error id=" + in_id );
			return null;
		}
	}
}
