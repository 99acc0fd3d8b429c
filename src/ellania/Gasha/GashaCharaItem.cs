/*
 * Shows one character's card panel in the gacha list. setItem looks up the character and its skill
 * in master data and fills the name, voice, stat and skill text meshes. loadCard, loadCardTexture,
 * dispose and release move the card object through loading and unloading. A load failure sets an
 * error flag that callers poll through isError, and it also aborts the asset bundle manager.
 * setItem should come before the parameterless loadCard, because that overload reuses the id
 * stored by setItem.
 */
using UnityEngine;

namespace ellania.Gasha
{
    public class GashaCharaItem : MonoBehaviour
    {
        private enum Window
        {
            Chara,
        }

        private bool error_ = false;
        public bool isError() { return error_; }

        [SerializeField]
        private TextMesh name_;
        [SerializeField]
        private TextMesh cv_name_;
        [SerializeField]
        private TextMesh hp_;
        [SerializeField]
        private TextMesh atk_;
        [SerializeField]
        private TextMesh def_;
        [SerializeField]
        private TextMesh rec_;
        [SerializeField]
        private TextMesh guts_;

        [SerializeField]
        private TextMesh skill_name_;

        [SerializeField]
        private BoxText skill_text_;

        [SerializeField]
        private CardObject card_obj_;

        [SerializeField]
        private GameObject style_icon_;

        /// <summary>
        /// Id of the character last passed to setItem; the parameterless loadCard loads this id.
        /// </summary>
        private int base_id_ = 0;
        public int base_id { get { return base_id_; } }

        /// <summary>
        /// Vertical offset for the text window; setItem resets it to zero and nothing else here
        /// changes it.
        /// </summary>
        private float window_plus_y_ = 0f;
        public float window_plus_y { get { return window_plus_y_; } }

        [SerializeField]
        private ObjectPosKeeper obj_pos_keeper_;

        [SerializeField]
        private PointMoveAnimation anim_;
        public PointMoveAnimation anim { get { return anim_; } }

        [SerializeField]
        private GameObject root_;
        public GameObject root { get { return root_; } }

        public void setItem(int in_base_id)
        {
            base_id_ = in_base_id;
            // The position keeper is reinitialised on every refill, because this panel is reused
            // for different characters.
            obj_pos_keeper_.init();

            if (root_ != null) root_.SetActive(true);

            // The result is used without a null check, so the id must exist in master data.
            CharacterBase chara = GameSystem.master_storage.getCharacter(in_base_id);

            name_.text = chara.name;
            cv_name_.text = "CV:" + chara.character_voice;
            hp_.text = chara.max_hp.ToString();
            atk_.text = chara.max_atk.ToString();
            def_.text = chara.max_def.ToString();
            rec_.text = chara.max_rec.ToString();
            guts_.text = chara.max_guts.ToString();

            //テキストボックスのオフセットをリセット
            window_plus_y_ = 0f;

            //スキルについて
            SkillBase skill = GameSystem.master_storage.getSkill(chara.skill_id);

            // A character without a resolvable skill gets an empty skill name and text, so nothing
            // from the previous character is left showing.
            if(skill != null)
            {
                //スキル名をセット
                string skillName = CardUtility.convertSkillName(skill.name);
                skill_name_.text = skillName;

                //スキル説明をセット
                skill_text_.text = skill.text;//スキル説明
            }else
            {
                //スキル名をセット
                skill_name_.text = string.Empty;

                //スキル説明をセット
                skill_text_.text = string.Empty;//スキル説明
            }

        }

        public void enableCard(bool is_enable)
        {
            card_obj_.renderer.enabled = is_enable;
            style_icon_.renderer.enabled = is_enable;
        }

        public void loadCard()
        {
            loadCard(base_id_);
        }
        public void loadCard(int in_base_id)
        {
            // The flag is cleared before each load so an earlier failure does not stick;
            // loadCardError sets it again if this load fails.
            error_ = false;
            card_obj_.load(in_base_id, null, loadCardError);

        }

        public void loadCardTexture()
        {
            card_obj_.loadTexture();
        }

        public void dispose()
        {
            card_obj_.Dispose();
        }

        public void release()
        {
            card_obj_.Release(false);
        }

        /// <summary>
        /// Error callback passed to card_obj_.load. Besides setting the flag, it aborts pending
        /// asset bundle work.
        /// </summary>
        private void loadCardError()
        {
            Debug.Log("banner:LoadCardError");
            AssetBundleManager.Abort();
            error_ = true;
        }
    }
}
