/*
 * Chooses which section of the detail window to show from the tournament status, and sets the
 * title to match. All three sections are hidden first, then at most one is set up, activated and
 * titled. Statuses not listed in the switch leave every section hidden and the title unchanged.
 * The party section is never shown from here.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// 詳細ウィンドウを管理する.
	/// </summary>
	public class DetailWindow : MonoBehaviour
	{
		// メンバ.
		[SerializeField] DetailTitle		detail_title_;
		[SerializeField] DetailStatus		detail_status_;
		[SerializeField] DetailRegulation	detail_regulation_;
		[SerializeField] DetailParty		detail_party_;
	
		// 初期化処理.
		public void setup()
		{
			TournamentDetail td = Singleton<TournamentMain>.instance.tournament_detail;
			TournamentInfo   ti = td.tournament_info;
			// 表示を隠す.
			detail_status_.gameObject.SetActive( false );
			detail_regulation_.gameObject.SetActive( false );
			detail_party_.gameObject.SetActive( false );

			// 大会状態ごとに表示対象を決める.
			switch( ti.tournament_status )
			{
			case GameDef.TOURNAMENT_STATUS_INFO://公開中.
			case GameDef.TOURNAMENT_STATUS_ENTRY://エントリー受付中.
				// setup runs while the section is still inactive, so it fills in content before
				// the object appears.
				detail_regulation_.setup();
				detail_regulation_.gameObject.SetActive( true );
				detail_title_.setMode( DetailTitle.Mode.Regulation );
				break;
			case GameDef.TOURNAMENT_STATUS_PRE_ROUND://エントリー締め切り.
			case GameDef.TOURNAMENT_STATUS_ROUND://開催中.
				detail_status_.setup();
				detail_status_.gameObject.SetActive( true );
				detail_title_.setMode( DetailTitle.Mode.Status );
				break;
			}
		}
	}
}
