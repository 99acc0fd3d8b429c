/*
 * Feature icon whose collider stays enabled even when locked, while the icon image follows the
 * open state.
 */
namespace ellania.Home {
	public class PvpIconItem : FeatureReleaseIconBase
	{
		public override void setFeatureOpen( bool in_is_open )
		{
			is_feature_release_ = in_is_open;
			setColliderEnable( true );
			setButtonIcon( in_is_open );
		}
		
		public override void setButtonEnable( bool in_enable )
		{
			setColliderEnable( in_enable );
		}
	}
}
