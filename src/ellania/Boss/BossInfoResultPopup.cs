/*
 * Result popup that opens with a message and buttons. It then adds one ranking row built from a
 * prefab, shows the damage dealt, and shows the new-record image when BossInfoMain reports a new
 * score.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

namespace ellania.Boss {
public class BossInfoResultPopup : PopupWindow{

	[SerializeField]
	TextMesh	text_damage_;

	[SerializeField]
	tk2dSprite	image_record_;

	[SerializeField]
	GameObject	item_obj_;

	[SerializeField]
	BossRankingItem	prefab_ranking_item_;

	private	BossRankingItem	ranking_item_;

	#region property

	public	TextMesh	text_damage{ get { return text_damage_;} }
	public	tk2dSprite	image_record{ get { return image_record_;} }
	public	GameObject	item_obj{ get { return item_obj_;} }
	public	BossRankingItem	prefab_ranking_item{ get { return prefab_ranking_item_;} }

	#endregion

	public	void	Open(int in_damage, BossBattleRankingData in_data, string in_message, 
	                     List<KeyValuePair<ButtonType, tk2dButton.ButtonHandlerDelegate>> in_callback){
		base.Open(in_message, in_callback);
		ranking_item_ = Instantiate(prefab_ranking_item_) as BossRankingItem;
		ranking_item_.transform.parent = item_obj_.transform;
		ranking_item_.transform.localPosition = Vector3.zero;
		ranking_item_.transform.localScale = Vector3.one;
		// The layer is applied to the whole instantiated hierarchy, because setting only the root
		// would leave its children on their prefab layers.
		SetLayer(ranking_item_.gameObject, LayerMask.NameToLayer("GameSystem"));
		ranking_item_.setItem(in_data);
		ranking_item_.setDaamge(in_data.score);
		text_damage_.text = in_damage.ToString();
		bool recordFlg = Singleton<BossInfoMain>.instance.checkNewScore();
		image_record_.gameObject.SetActive(recordFlg);
	}
	
	/// <summary>
	/// Works depth-first: sets the object's layer, then recurses into each child Transform.
	/// </summary>
	public void SetLayer(GameObject in_obj, int in_layer)
	{
		in_obj.layer = in_layer;
		foreach (Transform j in in_obj.transform)
		{
			SetLayer(j.gameObject, in_layer);
		}
	}
}

}
