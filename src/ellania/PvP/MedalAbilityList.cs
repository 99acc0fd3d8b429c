using UnityEngine;

namespace ellania.PvP {
// メダル:アビリティ交換リスト
public class MedalAbilityList : BaseList<MedalAbilityData>
{
}

}
