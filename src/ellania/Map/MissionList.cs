/*
 * A list of MissionData rows that adds nothing to BaseList.
 */
using UnityEngine;

namespace ellania.Map 
{
    public class MissionList : BaseList<MissionData>
    {
    }
}
