/*
 * Drives a column of mission rows. Each row is a MissionData set of window, icon, result mark and
 * text. Callers fill each row by index, and SlideIn moves all windows up from below with staggered
 * starts.
 */
using UnityEngine;

namespace ellania.PvP {
[System.Serializable]
public class MissionData
{
    public GameObject window_;
    public tk2dSprite icon_;
    public tk2dSprite judge_;
    public TextMesh text_;
}

// ミッションクラス
public class Mission : MonoBehaviour
{
    public enum JudgeType {
        kNone = 0,
        kSuccess,
        kFailed,
        kMax
    }

    public MissionData[] mission_list_;

	public void SetIcon ( int id , string sprite_name )
	{
        tk2dSprite icon = mission_list_[id].icon_;
        icon.spriteId = icon.GetSpriteIdByName(sprite_name);
	}

    /// <summary>
    /// kNone hides the mark and kSuccess shows the achieve sprite. Any other value, kFailed or
    /// kMax, shows the miss sprite.
    /// </summary>
    public void SetJudge(int id , JudgeType judge_type = JudgeType.kNone)
    {
        tk2dSprite judge = mission_list_[id].judge_;

        if (judge_type == JudgeType.kNone)
        {
            judge.renderer.enabled = false;
        }else{
            string sprite_name = string.Empty;       

            if (judge_type == JudgeType.kSuccess)
            {
                sprite_name = "PvP_mission_achieve";
            }else
            {
                sprite_name = "PvP_mission_miss";
            }
            judge.renderer.enabled = true;
            judge.spriteId = judge.GetSpriteIdByName(sprite_name);
        }
    }

    public void SetText(int id , string text)
    {
        mission_list_[id].text_.text = text;
    }

    // スライドイン
    public void SlideIn()
    {
        for(int i = 0; i < mission_list_.Length; i++)
        {
            // Each window moves from y -600 back to its current place over 0.5 s, starting 0.1 s
            // after the previous row. For example, the third row waits 0.2 s.
            iTween.MoveFrom(mission_list_[i].window_, iTween.Hash("y", -600, "time", 0.5f, "delay", 0.1f * i));
        }
    }
}

}
