/*
 * Controls one area tab icon and maps each IconStatus onto its color, selection highlight, locked
 * sprite and collider. setIconStatus applies all four: SELECTED gives a white, highlighted,
 * clickable icon; NOT_SELECT gives a white, clickable icon; NOT_PRESS and HIDE give a gray icon
 * with no collider. A click is forwarded to the owner object as _pushTab with this tab.
 */
using UnityEngine;
using ellania;

namespace ellania.Boss {
public class BossAreaTab : MonoBehaviour {
		#region EnumList
	public enum IconStatus {
		SELECTED   ,//選択時
		NOT_SELECT  ,//未選択時
		NOT_PRESS  ,//未解放時
		HIDE,//非表示
	}
		#endregion

		#region Value
	[SerializeField]
		private tk2dSprite icon_;
	[SerializeField]
		private tk2dSprite not_press_;
	[SerializeField]
		private tk2dSprite select_;
	[SerializeField]
		private Collider2D icon_collider_;
	private BossBattleAreaData area_data_;
	private GameObject owner_;
		#endregion
	public Vector2 icon_position {
		set { icon_.transform.localPosition = new Vector3 (value.x, value.y, icon_.transform.localPosition.z); }
	}
	public BossBattleAreaData area_data { get{return area_data_;}set{area_data_ = value;} }
	public GameObject owner { set{owner_=value;}}
	public void setIconColor(IconStatus in_status) {
		// Gray is the default, so any status without a case of its own keeps it.
		icon_.color = Color.gray;
		switch (in_status) {
		case IconStatus.SELECTED:
			{
				icon_.color = Color.white;
			}
			break;
		case IconStatus.NOT_SELECT:
			{
				icon_.color = Color.white;
			}
			break;
		case IconStatus.NOT_PRESS:
			break;
		case IconStatus.HIDE:
			break;
		}
	}
	public void setIconSelect(IconStatus in_status) {
		select_.gameObject.SetActive (false);
		switch (in_status) {
		case IconStatus.SELECTED:
			{
				select_.gameObject.SetActive (true);
			}
			break;
		case IconStatus.NOT_SELECT:
			break;
		case IconStatus.NOT_PRESS:
			break;
		case IconStatus.HIDE:
			break;
		}
	}
	//開放不可のステータスを管理・更新

	public void setIconNotPress(IconStatus in_status) {
		// The not-press sprite is hidden for every status, because no case turns it back on.
		not_press_.gameObject.SetActive (false);
		switch (in_status) {
		case IconStatus.SELECTED:
			break;
		case IconStatus.NOT_SELECT:
			break;
		case IconStatus.NOT_PRESS:
			break;
		case IconStatus.HIDE:
			break;
		}
	}

	public void setIconCollider(IconStatus in_status) {
		// Disabled first, so only SELECTED and NOT_SELECT leave the icon clickable.
		icon_collider_.enabled = false;
		switch (in_status) {
		case IconStatus.SELECTED:
			{
				icon_collider_.enabled = true;
			}
			break;
		case IconStatus.NOT_SELECT:
			{
				icon_collider_.enabled = true;
			}
			break;
		case IconStatus.NOT_PRESS:
			break;
		case IconStatus.HIDE:
			break;
		}
	}

	public void setIconStatus(IconStatus in_status){
		setIconColor (in_status);
		setIconSelect (in_status);
		setIconNotPress (in_status);
		setIconCollider (in_status);
	}

	//エリアのスプライトを入れ替える
	private void _setIconImage(int in_area_id) {
		icon_.spriteId = icon_.GetSpriteIdByName ("boss_area_icon_" + in_area_id);
	}

	//クリックされたら
	private void _push() {
		// Needs owner_ to be set first, which BossAreaMenu.setAreaDataList does for every tab.
		owner_.SendMessage ("_pushTab", this);
	}
}
}
