/*
 * Declares three empty lineup subtypes that give each exchange tab its own element type, and
 * MedalListIcon, which opens the character info scene.
 */
using UnityEngine;

namespace ellania.PvP {
// メダル:キャラクター交換データ
[System.Serializable]
public class MedalCharaData : MedalShopLineupData
{
}

// メダル:アビリティ交換データ
[System.Serializable]
public class MedalAbilityData : MedalShopLineupData
{
}

// メダル:その他交換
[System.Serializable]
public class MedalOtherData : MedalShopLineupData
{
}

public class MedalListIcon : MonoBehaviour
{
	public void ToCharaInfo()
	{
		var pvp_main_ = Singleton<PvPMain>.instance;
		pvp_main_.PlaySeSelect();
		// The target scene is stored on PvPMain before the "Go" event is sent to its FSM.
		pvp_main_.next_scene_name = "CharacterInfomation";
		pvp_main_.fsm.SendEvent("Go");
	}
}

}
