/*
 * Shows the party's current combo count and a bonus figure derived from it, and plays a pop
 * animation whenever the count changes. Initialize subscribes OnChangeHitCount to the party; that
 * handler caps the count at 999 and calls Set. Set lays out both numbers and scales them up, and
 * Update then shrinks them back to normal size over time_. The object is visible only while the
 * count is above 0 and hide is false.
 */
using UnityEngine;

namespace ellania.Battle
{
    // コンボ情報.
    public class ComboInformation : MonoBehaviour
    {
        // コンボ回数のスプライト数字.
        [SerializeField]
        private SpriteNumberLite count_number_;

        // コンボ回数を使った際のオブジェクト配置位置修正.
        [SerializeField]
        private Transform count_ajust_;

        // ヒットカウントのスプライト数字.
        [SerializeField]
        private SpriteNumberLite damage_number_;

        // 増加画像.
        [SerializeField]
        private tk2dSprite plus_;

        // ヒットカウントを使った際のオブジェクト配置修正.
        [SerializeField]
        private Transform damage_ajust_;

        // スケール変更時間.
        [SerializeField]
        private float time_ = 0.2f;

        // スケール倍率.
        [SerializeField]
        private float scale_ = 4f;
        // 設定.
        private Settings settings_;
        // 所属するバトルパーティ.
        private Party party_;
        // コンボ回数.
        private int count_;
        // スケール変更経過時間.
        private float timer_;
        // 非表示フラグ.
        private bool hide_;

        // 初期化.
        public void Initialize(Settings settings, Party party)
        {
            settings_ = settings;
            party_ = party;
            party_.on_change_hit_count += OnChangeHitCount;
        }

        // 非表示フラグのセット.
        public bool hide
        {
            set { SetHide(value); }
        }

        // セット.
        private void Set(int count)
        {
            count_ = count;
            // コンボ数が 1 以上なら.
            if (count_ > 0)
            {
                Vector3 ajust_scale = Vector3.one * scale_;
                // コンボ.
                count_number_.number = count_;
                // Shifting the parent left by half the drawn width centres the number on its
                // anchor.
                count_ajust_.localPosition = new Vector3(-count_number_.GetDrawWidth() * 0.5f, 0f, 0f);
                count_ajust_.localScale = ajust_scale;
                // ダメージ.
                damage_number_.number = Mathf.FloorToInt(settings_.hit_count_rate_ * (count_ - 1) * 100f);
                // 増加画像.
                Vector3 plus_position = plus_.transform.localPosition;
                // Places the plus image's right bound at the left edge of the centred damage
                // number. It must run after the damage number is assigned, so that the measured
                // width is the new one.
                plus_position.x = damage_number_.transform.localPosition.x - damage_number_.GetDrawWidth() * 0.5f - plus_.GetBounds().max.x;
                plus_.transform.localPosition = plus_position;
                // ダメージ.
                damage_ajust_.localPosition = new Vector3(-damage_number_.GetDrawWidth() * 0.5f, 0f, 0f);
                damage_ajust_.localScale = ajust_scale;
                // スケール加工作成のためリセット.
                timer_ = 0;

                // 非表示フラグを考慮する.
                gameObject.SetActive(!hide_);
            }
            else
            {
                // コンボ回数を非表示にする.
                gameObject.SetActive(false);
            }
        }

        // 非表示フラグのセット.
        private void SetHide(bool flag)
        {
            hide_ = flag;
            gameObject.SetActive((count_ > 0) && !hide_);
        }

        // スケール変更.
        private void Update()
        {
            // スケール機能により、スケール値を徐々に下げる.
            if (timer_ < time_)
            {
                timer_ += Time.deltaTime;
                if (timer_ > time_)
                {
                    timer_ = time_;
                }
                // Scale falls linearly from scale_ to 1. With scale_ 4 and time_ 0.2, it is 2.5
                // after 0.1 seconds and 1 once the timer is clamped at time_.
                Vector3 scale = Vector3.one * (1f + (scale_ - 1f) * (1f - (timer_ / time_)));
                count_ajust_.localScale = scale;
                damage_ajust_.localScale = scale;
            }
        }

        // コンボ回数の変更時.
        private void OnChangeHitCount()
        {
            int count = Mathf.Min(party_.hit_count, 999);
            Set(count);
        }
    }
}
