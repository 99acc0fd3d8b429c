using UnityEngine;
using ellania.Portal;

namespace ellania.RaidBoss
{
    /// <summary>
    /// レイドイベント選択シーン.
    /// </summary>
    public class RaidBossInfomation : MonoBehaviour
    {
    }
}
