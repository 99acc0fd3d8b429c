/*
 * Boss battle icon that adds a remaining-challenge badge to the base unlock icon. Opening the
 * feature only swaps the sprite, while setButtonEnable drives both the collider and the badge.
 */
using UnityEngine;


namespace ellania.Home
{
    /// <summary>
    /// ボスバトルのアイコン用の制御クラス
    /// </summary>
    public class BossBattleIconItem : FeatureReleaseIconBase
    {
        /// 挑戦回数フレーム
        [SerializeField] GameObject challenge_count_frame_ = null;
        /// 挑戦回数Text
        [SerializeField] TextMesh challenge_count_ = null;


        /// <summary>
        /// Unlike the base version, the collider is left as it is here; setButtonEnable controls
        /// it.
        /// </summary>
        public override void setFeatureOpen(bool in_is_open)
        {
            is_feature_release_ = in_is_open;
            setButtonIcon( in_is_open);
        }

        public override void setButtonEnable(bool in_enable)
        {
            //入れられていない場合
            if(!is_feature_release_)
            {
                // While locked the badge stays hidden, but the collider below still follows
                // in_enable, unlike the base class, which forces it off.
                challenge_count_frame_.SetActive(false);
            }
            else
            {
                challenge_count_frame_.SetActive(in_enable);
            }
            setColliderEnable(in_enable);
        }

        /// <summary>
        /// 残りチャレンジ回数のセッター
        /// </summary>
        public void setChallengeCount(int in_challenge_count)
        {
            // A count of 0 or less hides the badge; the text is still rewritten, e.g. 3 gives
            // "あと3回".
            bool active_frame = in_challenge_count > 0 ? true : false;

            challenge_count_frame_.SetActive(active_frame);

            _setChallengeCount( in_challenge_count);
        }

        void _setChallengeCount( int in_challenge_count) {
            challenge_count_.text = "あと" + in_challenge_count + "回";
        }
    }
}
