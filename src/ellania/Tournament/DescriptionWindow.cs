/*
 * Adds a read-only accessor for a message TextMesh to the CloseWindow open and close behaviour.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// 説明ウィンドウ.
	/// </summary>
	public class DescriptionWindow : CloseWindow
	{
		//メッセージ.
		[SerializeField] protected TextMesh message_;
		public TextMesh message{
			get {
				return message_;
			}
		}
	}
}
