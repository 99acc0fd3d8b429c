using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using ellania.Iap;

namespace ellania.Iap
{
	/// <summary>
	/// Runs one purchase session: shows one of two product lists, routes back-key presses, and
	/// destroys its own GameObject once the list's closing scale animation ends. cp_list_ needs at
	/// least two entries, index 0 for group 0 products and index 1 for all other groups.
	/// </summary>
	public class IapFacade : Singleton<IapFacade> {

		/// <summary>
		/// Iap result.
		/// </summary>
		public delegate void delegateIapResult( int in_buy_cp );

		/// <summary>
		/// result
		/// </summary>
		private delegateIapResult delegate_iap_result_ = null;

		/// <summary>
		/// Confirms the product identifier.
		/// </summary>
		/// <value>The confirm product identifier.</value>
		private Action<InAppPurchaseControl.ProductInfo> delegate_select_product_id_ = null;

		/// <summary>
		/// IAPコントロール.
		/// </summary>
		private IapControl iap_control_ = null;

		/// <summary>
		/// ロード時に表示するバナー.
		/// </summary>
		[SerializeField]
		private BannerObject banner_ = null;

		/// <summary>
		/// バナーサイズ.
		/// </summary>
		[SerializeField]
		private Vector2 banner_size_ = new Vector2();

		/// <summary>
		/// 商品リスト.
		/// </summary>
		[SerializeField]
		private List<IapCpList> cp_list_ = new List<IapCpList>();

		/// <summary>
		/// 年齢認証ポップアップ.
		/// </summary>
		[SerializeField]
		private AgeVerificationPopUpObject age_popup_ = null;

		/// <summary>
		/// The cancel object list.
		/// </summary>
		[SerializeField]
		private List<GameObject> cancel_object_list_ = new List<GameObject>();

		/// <summary>
		/// Se list.
		/// </summary>
		[SerializeField]
		private List<AudioClip> se_list_ = new List<AudioClip>();

		/// <summary>
		/// android_back_key.
		/// </summary>
		[SerializeField]
		private AndroidBackKey android_back_key_ = null;

		/// <summary>
		/// The hit mask.
		/// </summary>
		[SerializeField]
		private BoxCollider2D hit_mask_ = null;

		/// <summary>
		/// IAPタイプ.
		/// </summary>
		private IapType iap_type_ = IapType.SHOP_ONLY;

		/// <summary>
		/// The delegate age result.
		/// </summary>
		private AgeVerificationPopUpObject.delegateAgeResult delegate_age_result_ = null;

		/// <summary>
		/// Iapの商品リスト番号.
		/// </summary>
		private int iap_group_id_ = 0;

		/// <summary>
		/// The result_cp.
		/// </summary>
		private int result_cp_ = 0;

		/// <summary>
		/// The android_back_key_push_delegate_.
		/// </summary>
		private tk2dButton.ButtonHandlerDelegate android_back_key_push_delegate_ = null;

		/// <summary>
		/// Gets Android Back.
		/// </summary>
		/// <value>The android_back_key.</value>
		public AndroidBackKey android_back_key{ get { return android_back_key_; } }

		/// <summary>
		/// Starts the iap.
		/// </summary>
		/// <param name="in_success">In success.</param>
		public void startIap( delegateIapResult in_success, IapType in_type ) {
			Debug.Log( "startIap." );
			delegate_iap_result_ = in_success;
			iap_type_ = in_type;

			// SHOP_ONLY uses list 0 and every other type uses list 1. settingCpList can still
			// force list 0 when no product belongs to another group.
			if ( iap_type_ == IapType.SHOP_ONLY ) {
				iap_group_id_ = 0;
			} else {
				iap_group_id_ = 1;
			}
			StartCoroutine( _startIap() );
		}

		/// <summary>
		/// Sets the banner.
		/// </summary>
		/// <param name="in_banner_name">In banner name.</param>
		public void setBanner( string in_banner_name ) {
			if ( in_banner_name != string.Empty ) {
				banner_.gameObject.SetActive( true );
				banner_.resize = banner_size_;
				banner_.load( in_banner_name );
			} else {
				banner_.gameObject.SetActive( false );
			}
		}

		/// <summary>
		/// Settings the cp list.
		/// </summary>
		/// <param name="in_list">In list.</param>
		/// <param name="in_select_product_id">In select product identifier.</param>
		public void settingCpList( InAppPurchaseControl.ProductInfo[] in_list, Action<InAppPurchaseControl.ProductInfo> in_select_product_id ) {
			// Products are split on group_id. Group 0 goes to list 0 and any other value goes to
			// list 1, so ids {0, 0, 3} give two shop items and one package item.
			List<InAppPurchaseControl.ProductInfo> group_00 = new List<InAppPurchaseControl.ProductInfo>();
			List<InAppPurchaseControl.ProductInfo> group_10 = new List<InAppPurchaseControl.ProductInfo>();

			// グループ選別
			foreach( var item in in_list ) {
				if ( item.group_id == 0 ) {
					group_00.Add( item );
				} else {
					group_10.Add( item );
				}
			}

			// shopのみならshopのみ用のリストを取得
			if ( group_10.Count <= 0 ) {
				iap_type_ = IapType.SHOP_ONLY;
				iap_group_id_ = 0;
			}

			// Update stays off while the list is open, because Update destroys this object once
			// the scale animation has ended. _success and _cancel turn it back on after reversing
			// the animation.
			enabled = false;

			// ショップリスト活性.
			cp_list_[iap_group_id_].gameObject.SetActive( true );
			cp_list_[iap_group_id_].scale_animation.enabled = true;
			cp_list_[iap_group_id_].scale_animation.play();
			cp_list_[iap_group_id_].select_item = _selectItem;

			// Both lists are filled, but only the active list gets the select_item callback.
			cp_list_[0].setItemList( group_00 );
			cp_list_[1].setItemList( group_10 );

			delegate_select_product_id_ = in_select_product_id;
		}

		/// <summary>
		/// Sets the button enable.
		/// </summary>
		/// <param name="in_enable">In enable.</param>
		public void setButtonEnable( bool in_enable ) {

			// Cancelボタンの切り替え
			foreach( var item in cancel_object_list_ ) {
				item.SetActive( in_enable );
			}

			// ショップリスト内の切り替え
			foreach( var item in cp_list_ ) {
				item.setColliderEnables( in_enable );
			}

			// Each true call adds another _cancel subscription, so true and false calls should
			// stay paired.
			if ( in_enable ) {
				android_back_key_.back += _cancel;
			} else {
				android_back_key_.back -= _cancel;
			}
		}

		/// <summary>
		/// Inputs the age.
		/// </summary>
		/// <param name="in_result">In result.</param>
		public void inputAge( AgeVerificationPopUpObject.delegateAgeResult in_result ) {
			// 戻るボタン可能にする.
			android_back_key_.back += _cancel;

			// 商品リストを非アクティブ
			cp_list_[iap_group_id_].gameObject.SetActive( false );

			// 年齢認証アクティブ
			age_popup_.gameObject.SetActive( true );

			// The result callback is stored before the popup starts, because _delegateAgeResult
			// forwards to it.
			delegate_age_result_ = in_result;
			age_popup_.startAgeVerification( _delegateAgeResult );
		}

		/// <summary>
		/// Plaies the se.
		/// </summary>
		/// <param name="in_se_name">In se name.</param>
		public void playSe( string in_se_name ) {
			AudioClip clip = _getAudioClip( se_list_, in_se_name );
			if ( clip != null ) {
				GameSystem.instance.audio_system.PlaySe( clip );
			} else {
				Debug.LogWarning( "***** playSe is null" );
			}
		}

		/// <summary>
		/// Sets the hit mask.
		/// </summary>
		/// <param name="in_enable">In enable.</param>
		public void setHitMask( bool in_enable ) {
			hit_mask_.enabled = in_enable;
		}

		/// <summary>
		/// Releases the delegate.
		/// </summary>
		public void releaseDelegate() {
			// Clears the pushed-result delegate and removes both back-key handlers this class can
			// subscribe.
			android_back_key_push_delegate_ = null;
			unregisterAndroidBackKeyDelegate();
			android_back_key_.back -= _cancel;
		}

		/// <summary>
		/// Registers the android back delegate.
		/// </summary>
		public void registerAndroidBackDelegate() {
			android_back_key_.back += _pushAndroidBackKey;
		}

		/// <summary>
		/// Unregisters the android back key delegate.
		/// </summary>
		public void unregisterAndroidBackKeyDelegate() {
			android_back_key_.back -= _pushAndroidBackKey;
		}

		/// <summary>
		/// Sets the android back key delegate.
		/// </summary>
		/// <param name="in_android_back_delegate">In android back delegate.</param>
		public void setAndroidBackKeyDelegate( tk2dButton.ButtonHandlerDelegate in_android_back_delegate ) {
			android_back_key_push_delegate_ = in_android_back_delegate;
		}

		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake() {
			// Needs an IapControl in the scene at Awake. Its purchase success is routed to
			// _success.
			iap_control_ = FindObjectOfType( typeof(IapControl) ) as IapControl;
			iap_control_.delegate_success = _success;

			// Cancelボタンは非活性に.
			foreach( var item in cancel_object_list_ ) {
				item.SetActive( false );
			}
		}

		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start() {
			// The lists start at zero scale so their scale animation grows them into view.
			foreach( var item in cp_list_ ) {
				item.scale_animation.gameObject.transform.localScale = Vector3.zero;
			}

			enabled = false;
			setButtonEnable( false );
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update() {
			// This only runs after enabled is set true, which always follows a reverse() of the
			// active list's animation.
			if ( cp_list_[iap_group_id_].scale_animation.isEnd() ) {
				Destroy( gameObject );
			}
		}

		/// <summary>
		/// _startIap.
		/// </summary>
		/// <returns>The iap.</returns>
		private IEnumerator _startIap() {
			// 通信開始.
			iap_control_.StartInitialize();
			yield return true;
		}

		/// <summary>
		/// 成功した場合の処理.
		/// </summary>
		private void _success( InAppPurchase.TransactionInfo? in_tinfo, int in_cp, int in_destination ) {
			Debug.Log( "_success." );
			// The popup and the header update happen only when a result callback exists. The list
			// closes and this object is destroyed either way.
			if ( delegate_iap_result_ != null ) {
				_openPopupWindow( "マリアピースを購入しました。", in_cp );

				if ( GameSystem.portal_manager._header_ctrl != null ) {
					GameSystem.portal_manager._header_ctrl.SetStone( in_cp );
				}
			}

			cp_list_[iap_group_id_].scale_animation.reverse();
			enabled = true;
		}

		/// <summary>
		/// Delegates the age result.
		/// </summary>
		/// <param name="in_year">In year.</param>
		/// <param name="in_mouth">In mouth.</param>
		private void _delegateAgeResult( int in_year, int in_mouth ) {
			// The list is restored and the popup hidden before forwarding. A back press arrives
			// here as year 0, month 0.
			cp_list_[iap_group_id_].gameObject.SetActive( true );
			age_popup_.gameObject.SetActive( false );
			delegate_age_result_.Invoke( in_year, in_mouth );
		}

		/// <summary>
		/// Selects the item.
		/// </summary>
		/// <param name="in_select_item">In select item.</param>
		private void _selectItem( InAppPurchaseControl.ProductInfo in_select_item ) {

			// When SelectProduct refuses, the buttons are re-enabled so another item can be
			// chosen. On success they stay as the caller left them.
			if ( iap_control_.SelectProduct( in_select_item.productID ) ) {

				// 商品.
				delegate_select_product_id_.Invoke( in_select_item );
			} else {
				Singleton<IapFacade>.instance.setButtonEnable( true );
			}
		}

		/// <summary>
		/// Cancel.
		/// </summary>
		private void _cancel() {
			Debug.Log( "***** push_android_back_key::_cancel  *****" );
			playSe( "cancel" );
			// _cancel removes itself first, so a further back press while closing does not run it
			// again.
			android_back_key_.back -= _cancel;
			if ( age_popup_.gameObject.activeSelf ) {
				_delegateAgeResult( 0, 0 );
			} else {
				// In shop-only mode the list closes and initialization restarts with the same
				// callback. Update is not enabled here.
				if ( iap_type_ == IapType.SHOP_ONLY ) {
					cp_list_[iap_group_id_].scale_animation.reverse();
					startIap( delegate_iap_result_, IapType.SHOP_ONLY );
				} else {
					// For other types the list closes, this object is destroyed when the animation
					// ends, and the callback gets the user's current cp count.
					cp_list_[iap_group_id_].scale_animation.reverse();
					enabled = true;

					if ( delegate_iap_result_ != null ) {
						delegate_iap_result_( GameSystem.instance.game_data.user_data.cp_num );
					}
				}
			}
		}

		/// <summary>
		/// Opens the popup window.
		/// </summary>
		/// <param name="in_message">In message.</param>
		private void _openPopupWindow( string in_message, int in_cp ) {
			// Kept for _pushResult, which reports it when OK or back is pressed.
			result_cp_ = in_cp;
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list =
				new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();

			list.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
				PopupWindow.ButtonType.OK, _pushResult ) );
			GameSystem.instance.popup_window.Open( in_message, list );

			// ボタン無効.
			Singleton<IapFacade>.instance.setButtonEnable( false );

			// Android.
			registerAndroidBackDelegate();
			// While the result popup is open, back acts like OK: _pushAndroidBackKey calls
			// _pushResult and then closes the popup.
			setAndroidBackKeyDelegate( _pushResult );
		}

		/// <summary>
		/// Pushs the result.
		/// </summary>
		/// <param name="in_source">In source.</param>
		private void _pushResult( tk2dButton in_source ) {
			playSe( "select" );
			// No null check is needed here, since _openPopupWindow runs only from _success when
			// the callback is set. Back then switches from the popup handler to _cancel.
			delegate_iap_result_( result_cp_ );
			unregisterAndroidBackKeyDelegate();
			android_back_key_.back += _cancel;
		}

		/// <summary>
		/// Pushs the android back key.
		/// </summary>
		private void _pushAndroidBackKey() {
			if ( android_back_key_push_delegate_ != null ) {
				// A null source is passed because no button was pressed.
				android_back_key_push_delegate_( null );
			}
			GameSystem.instance.popup_window.Close();
		}

		/// <summary>
		/// Gets the audio clip.
		/// </summary>
		/// <returns>The audio clip.</returns>
		/// <param name="in_list">In list.</param>
		/// <param name="in_name">In name.</param>
		private AudioClip _getAudioClip( List<AudioClip> in_list, string in_name ) {
			// The first clip whose name compares equal wins. A missing name logs an error and
			// yields null.
			int idx = in_list.FindIndex( ( AudioClip clip ) => { return string.Compare( clip.name, in_name ) == 0; } );

			if ( 0 <= idx ) {
				return in_list[idx];

			} else {
				Debug.LogError( "none AudioClip : name > [" + in_name + "]" );
			}

			return null;
		}
	}
}
