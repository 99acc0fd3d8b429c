using UnityEngine;
using System;
using ellania;

/// <summary>
/// ポップアップ共通設定用クラス.
/// </summary>
namespace ellania
{
	[System.Serializable]
	public class PopupWindowCommonSetting
	{
		/// <summary>
		/// Gets the android_back_key.
		/// </summary>
		/// <value>The android_back_key.</value>
		public AndroidBackKey android_back_key { get { return android_back_key_; } }

		/// <summary>
		/// Se list.
		/// </summary>
		[SerializeField]
		private AudioClip[] se_list_ = new AudioClip[0];

		/// <summary>
		/// android_back_key.
		/// </summary>
		[SerializeField]
		private AndroidBackKey android_back_key_ = null;

		/// <summary>
		/// Gets the se chip.
		/// </summary>
		/// <returns>The chip.</returns>
		/// <param name="in_se_name">In se name.</param>
		public AudioClip _getSEChip( string in_se_name) {
			foreach( var item in se_list_ ) {
				// Names match case-sensitively and the first match wins. An unknown name logs an
				// error and returns null.
				if ( item.name.Equals( in_se_name ) ) {
					return item;
				}
			}
			Debug.LogError( "Don't use " + in_se_name );
			return null;
		}
	}
}
