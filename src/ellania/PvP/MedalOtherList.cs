using UnityEngine;

namespace ellania.PvP {
// メダル:その他交換リスト
public class MedalOtherList : BaseList<MedalOtherData>
{
}

}
