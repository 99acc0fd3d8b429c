using UnityEngine;

namespace ellania.PvP {
// メダル:キャラクター交換リスト
public class MedalCharaList : BaseList<MedalCharaData>
{
}

}
