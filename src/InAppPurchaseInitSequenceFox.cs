using UnityEngine;

/// <summary>
/// foxアプリ配信用IAPイニシャライザ.
/// </summary>
public class InAppPurchaseInitSequenceFox : InAppPurchaseInitSequence
{
	/// <summary>
	/// ライセンスキー
	/// </summary>
	private static readonly string base64EncodedPublicKey =
        @"YOUR_BASE64_ENCODED_PUBLIC_KEY";

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void OnSingletonAwake()
	{
		// The public key is stored and billing is set up before the base awake runs.
		AppPreference.IAPDefinition_setBase64encodedpublickey(base64EncodedPublicKey);
		AndroidUnityActivity.IabSetup();
		base.OnSingletonAwake();
	}

	/// <summary>
	/// Determines whether this instance is ready to initialize.
	/// </summary>
	/// <returns><c>true</c> if this instance is ready to initialize; otherwise, <c>false</c>.</returns>
	protected override bool IsReadyToInitialize () {
		// Initialization waits until the portal header exists and holds a non-empty user name.
		// After that the base class decides.
		if (
			GameSystem.portal_manager == null ||
			GameSystem.portal_manager._header_ctrl == null ||
			string.IsNullOrEmpty(GameSystem.portal_manager._header_ctrl._user_name)
		) {
			return false;
		}
		return base.IsReadyToInitialize ();
	}
}
