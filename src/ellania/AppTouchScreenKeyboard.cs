/*
 * Opens the device's on-screen keyboard and reports the entered text once through a callback.
 * stertKeyboard stores the settings, opens the keyboard and enables the component so that Update
 * starts polling. Update passes the clipped text, or an empty string, to delegate_result and then
 * disables itself. checkSpace is a separate helper that tests whether text has any visible
 * character.
 */
using UnityEngine;
using System.Globalization;

namespace ellania
{
	/// <summary>
	/// delegate_result is called with no null check, so it must be assigned before the keyboard
	/// closes. message_max_ caps the result in UTF-16 chars.
	/// </summary>
	public class AppTouchScreenKeyboardInfo
	{
		public delegate void delegateKeyboardResult(string in_result);

		public TouchScreenKeyboardType type;
		public bool autocorrection = true;
		public bool multiline;
		public bool secure;

		public string init_message_ = string.Empty;
		public int message_max_ = 10;
		public delegateKeyboardResult delegate_result = null;
		public string debug_message_ = string.Empty;
	}

	public class AppTouchScreenKeyboard : MonoBehaviour
	{
		private const char HALF_SIZE_SPACE = ' ';
		private const char EM = '　';
		private const char CR_LINE_BREAK = '\r';
		private const char LF_LINE_BREAK = '\n';

		private AppTouchScreenKeyboardInfo info_;
		private TouchScreenKeyboard keyboard_;
		private string message_ = string.Empty;

		//=====================================================================
		// public function :

		public void stertKeyboard( AppTouchScreenKeyboardInfo in_result )
		{
			info_ = in_result;
			message_ = info_.init_message_;

			// Enabling the component starts the Update polling, and Update turns it off again
			// after it reports.
			enabled = true;
			keyboard_ = TouchScreenKeyboard.Open( message_, info_.type,
			                                     info_.autocorrection, info_.multiline, info_.secure );
		}

		/// <summary>
		/// Returns true at the first character that is not a half-width space, full-width space, CR
		/// or LF. An empty string, or one like two spaces and a newline, returns false.
		/// </summary>
		public bool checkSpace( string in_text )
		{
			char[] char_array = in_text.ToCharArray();

			foreach( char work in char_array )
			{
				if( work != HALF_SIZE_SPACE &&
				   work != EM &&
				   work != CR_LINE_BREAK &&
				   work != LF_LINE_BREAK )
				{
					return true;
				}
			}

			return false;
		}

		//=====================================================================
		// Unity function :

		private void Update()
		{
			if( keyboard_.done )
			{
				//入力情報が空欄の場合はパネルを閉じる
				if( !( string.IsNullOrEmpty( keyboard_.text ) ) && _check( keyboard_.text ) )
				{
					// Input only gets here when it is non-empty and passes _check. It is then cut
					// to message_max_ chars.
					message_ = _clipString( keyboard_.text, info_.message_max_ );
					info_.delegate_result( message_ );
				}
				else
				{
					info_.delegate_result( string.Empty );
				}

				enabled = false;
			}
			else if( !keyboard_.active || keyboard_.wasCanceled )
			{
				//キーボードが閉じられた
				info_.delegate_result( string.Empty );
				enabled = false;
			}
		}

		//=====================================================================
		// private function :


		private string _clipString( string in_str, int in_max )
		{
			// Cuts by UTF-16 chars: with in_max 10, a 12-char string keeps its first 10, and
			// shorter or equal strings come back unchanged.
			if( in_max < in_str.Length )
			{
				return in_str.Substring( 0, in_max );
			}
			return in_str;
		}

		/// <summary>
		/// Rejects text where any text element spans more than one char, such as surrogate pairs or
		/// combining marks. For example, 3 chars counted as 2 elements returns false.
		/// </summary>
		private bool _check( string in_text )
		{
			StringInfo count = new StringInfo( in_text );

			if( count.LengthInTextElements < in_text.Length )
			{
				return false;
			}

			return true;
		}

	}
}
