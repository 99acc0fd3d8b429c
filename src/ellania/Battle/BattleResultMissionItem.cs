/*
 * Shows one mission label with a crown and a clear marker. setMissionText trims and wraps the
 * title. setClear marks a mission cleared earlier and blocks later updates, while
 * setMissionClearParam shows the effect, clear marker and crown for a mission met now. Update adds
 * up frame time, and isEnd turns true once end_time_ seconds have passed, whatever the clear
 * state.
 */
using UnityEngine;

namespace ellania.Battle
{
	public class BattleResultMissionItem : MonoBehaviour
	{
        private const string crown_sprite_name_ = "map_quest_crown_gold";

		[SerializeField]
		private TextMesh text_;

        [SerializeField]
        private tk2dSprite crown_;

		[SerializeField]
		private GameObject clear_;

        [SerializeField]
        private GameObject eff_;

		[SerializeField]
		private float end_time_;

		/// <summary>
		/// Character index at which a line break is inserted.
		/// </summary>
		[SerializeField]
		private int line_range_ = 8;

		/// <summary>
		/// Maximum title length kept before wrapping.
		/// </summary>
		[SerializeField]
		private int text_range_ = 17;

		private float timer_;
		private bool is_end_;
		private bool is_clear_;

        public void setMissionText(string in_text)
        {
            _setMissionText(in_text);
        }

        public void setMissionClearParam(int id, bool in_enabled)
        {
            // クリアしてる
            if (is_clear_) return;

            if (in_enabled)
            {
                eff_.SetActive(true);
                _setMissionClear(false);
                _setMissionClearCrown();
            }
        }

        public void setClear(int id)
        {
            is_clear_ = true;

            _setMissionClear(true);
            _setMissionClearCrown();
        }

		public bool isEnd()
		{
			return is_end_;
		}

        void Update()
        {
            timer_ += Time.deltaTime;

            if (timer_ > end_time_)
            {
                is_end_ = true;
            }
        }

        private void _setMissionText(string in_text)
        {
            string str = in_text;
            // With the defaults, a 20-character title is cut to 17 characters and then gets a
            // newline after its 8th character, giving lines of 8 and 9.
            if (str.Length > text_range_)
            {
                Debug.LogWarning(" ----- out of mission text ! Limit : " + text_range_ + ", TextLength : " + str.Length + " ----- ");
                str = str.Substring(0, text_range_);
            }

            // Because the test is >=, an exactly 8-character title gets a newline at its end.
            if (str.Length >= line_range_)
            {            
                str = str.Insert(line_range_, "\n");
            }

            text_.text = str;
        }

        private void _setMissionClear(bool in_is_clear)
        {
            // For a mission cleared earlier, the marker's ScaleAnimation is disabled before the
            // marker is activated; a mission cleared now keeps it enabled.
            if(in_is_clear)
            clear_.GetComponent<ScaleAnimation>().enabled = false;

            clear_.SetActive(true);
        }

        private void _setMissionClearCrown()
        {
            string sprite_name = string.Empty;

            sprite_name = crown_sprite_name_;

            // Both clear paths set the same gold crown sprite.
            crown_.spriteId = crown_.GetSpriteIdByName(sprite_name);
        }

	}
}
