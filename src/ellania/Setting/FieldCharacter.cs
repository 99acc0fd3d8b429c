/*
 * A slot on the party field that shows one member, keyed by its instance id. setInstanceId stores
 * the id, shows or hides the slot and sets the ban marker from the raid limit in the scene's
 * SettingData. on_down starts a drag-swap through PartyField unless leader-change mode is active.
 */
using UnityEngine;

namespace ellania.Setting
{
	////////////////////
	// フィールドに配置したキャラクタークラス.
	////////////////////
	public class FieldCharacter : MonoBehaviour
	{
		////////////////////
		// public
		////////////////////

		/// <summary>
		/// インスタンスIDを取得します. 
		/// </summary>
		public long instance_id{
			get{ return instance_id_; }
		}
		/// <summary>
		/// リーダーフラグを取得または、設定します.
		/// </summary>
		public bool leader_flag{
			get{ return leader_flag_; }
			set{ leader_flag_ = value; }
		}
		/// <summary>
		/// インスタンスIDを設定します.
		/// </summary>
		public void setInstanceId( long in_instance_id )
		{
			instance_id_ = in_instance_id;
			// Only -1 hides the slot. Id 0 and other negative ids stay visible, so clearField
			// passes 0 and then deactivates the slot itself.
			gameObject.SetActive( in_instance_id != -1 );
			ban_.SetActive( checkBan() );
		}
		/// <summary>
		/// 下げた時の処理.
		/// </summary>
		public void on_down()
		{
			// リーダー画面の場合選択しない.
			if( instance_id_ >= 0 && !Singleton<SettingMain>.instance.characters_window_group.leader_change ) {
				Singleton<SettingMain>.instance.party_firld.setSelectCharacter( instance_id_ );
			}
		}
		/// <summary>
		/// 情報オブジェクトをオフにします.
		/// </summary>
		public void offInfomationObject()
		{
			shadow_.SetActive( false );
		}


		////////////////////
		// private
		////////////////////
		[SerializeField] private GameObject shadow_;
		[SerializeField] private GameObject ban_;

		private long instance_id_;

		private bool leader_flag_ = false;

		private bool checkBan()
		{
			SettingData l_data = GameSystem.scene_manager.getParameter() as SettingData;
			// Only positive card ids with a non-zero limit type are checked. A false result from
			// checkRaidLimit means the card is banned.
			if( instance_id_ > 0 && l_data != null && l_data.limit_type_ != 0 ) {
				CardData l_card = GameSystem.instance.game_data.getCard( instance_id_);
				return !CardUtility.checkRaidLimit(l_card.base_id,l_data.limit_type_,l_data.limit_select_ );
			}
			return false;
		}
		private void _pushLeader()
		{
			Singleton<SettingMain>.instance.party_firld.setLeaderInstance( instance_id_ );
		}
	}
}
