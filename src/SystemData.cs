/// <summary>
/// Server addresses and service flags received at boot (BootGetUrlConnection), and the
/// achievement reporter.
/// </summary>
public class SystemData
{
	public string notice_url				= null;
	public string home_banner_url			= null;
	public string help_url					= null;
	public string contact_form_url			= null;
	public string terms_web_url				= null;
	public string charges_law_url			= null;
	public string settlement_law_web_url	= null;

	/// <summary>0 blocks the invite (reward) menu.</summary>
	public int invite_flg = 0;
	/// <summary>0 hides the Lobi button.</summary>
	public int lobi_flg = 0;
	public string atom_campaign_id = null;

	public Achievement achievement = new Achievement();
}
