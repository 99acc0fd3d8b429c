/*
 * A list row that shows one regulation: a spawned icon, its name and description text, and an
 * OK/NG judgement. setItem removes the previous icon, then picks one of two setInformation
 * overloads by type, because NeedCard rows carry a card-id string instead of a sub ID.
 */
using UnityEngine;

namespace ellania.Tournament {
	/// <summary>
	/// レギュレーションアイテム
	/// </summary>
	public class RegulationItem : BaseItem<RegulationItemData> {

		[SerializeField]
		private GameObject	icon_prefab_;	// レギュレーションアイコンprefab
		[SerializeField]
		private TextMesh	name_;			// 名前
		[SerializeField]
		private TextMesh	description_;	// 説明
		[SerializeField]
		private TextMesh	judge_;			// 判定
		[SerializeField]
		private Transform	icon_root_;		// アイコン位置

		/// <summary>
		/// Kept so the next setItem can destroy the old icon before it makes a new one.
		/// </summary>
		private GameObject	icon_object_;	// アイコンオブジェクト(ReSet時に消すため)

		/// <summary>
		/// Every row reports the same fixed height of 100.
		/// </summary>
		public override int getHeight() {
			return 100;
		}

		public override void setItem(RegulationItemData in_item) {
			Object.Destroy(icon_object_);
			// NeedCard rows are described from need_card_; every other type uses sub_id_.
			if( in_item.type_ == RegulationDef.RegulationType.NeedCard ) {
				setInformation(in_item.type_, in_item.need_card_, in_item.judge_);
			}
			else {
				setInformation(in_item.type_, in_item.sub_id_, in_item.judge_);
			}
		}

		/// <summary>
		/// マッチボードアイコンとレギュレーション詳細の情報を一緒に作る。
		/// </summary>
		/// <param name="in_type">レギュレーションタイプ</param>
		/// <param name="in_sub_id">サブID</param>
		/// <param name="in_judge">OKかNGか</param>
		private void setInformation(RegulationDef.RegulationType in_type, int in_sub_id, RegulationItemData.Judge in_judge) {
			GameObject go = Instantiate(icon_prefab_) as GameObject;
			go.transform.parent = icon_root_;
			go.transform.localPosition = Vector3.zero;
			go.GetComponent<RegulationIcon>().setInformation(in_type, in_sub_id);
			// The icon and all of its children take this row's layer so they render with the row.
			go.layer = gameObject.layer;
			icon_object_ = go;
			ScriptHelper.SetLayerAllChildren(go.transform, gameObject.layer);

			name_.text = Singleton<TournamentMain>.instance.regulation_text_holder.getNameText(in_type, in_sub_id);
			description_.text = Singleton<TournamentMain>.instance.regulation_text_holder.getDescriptionText(in_type, in_sub_id);
			// Only Judge.OK shows a white OK; NG and None both show a red NG.
			judge_.text = in_judge == RegulationItemData.Judge.OK ? "OK" : "NG";
			judge_.color = in_judge == RegulationItemData.Judge.OK ? Color.white : Color.red;
		}

		private void setInformation(RegulationDef.RegulationType in_type, string in_need_card, RegulationItemData.Judge in_judge) {
			GameObject go = Instantiate(icon_prefab_) as GameObject;
			go.transform.parent = icon_root_;
			go.transform.localPosition = Vector3.zero;
			// The icon and the name use sub ID 0 here; only the description depends on the card
			// string.
			go.GetComponent<RegulationIcon>().setInformation(in_type, 0);
			go.layer = gameObject.layer;
			icon_object_ = go;
			ScriptHelper.SetLayerAllChildren(go.transform, gameObject.layer);

			name_.text = Singleton<TournamentMain>.instance.regulation_text_holder.getNameText(in_type, 0);
			description_.text = Singleton<TournamentMain>.instance.regulation_text_holder.getDescriptionText(in_type, in_need_card);
			judge_.text = in_judge == RegulationItemData.Judge.OK ? "OK" : "NG";
			judge_.color = in_judge == RegulationItemData.Judge.OK ? Color.white : Color.red;
		}
	}
}
