/*
 * Displays one buffer as a list row: an icon built once from a prefab under buffer_icon_root_ and
 * reused by later Set calls, plus the buffer's effect name as text. A null buffer hides the whole
 * row.
 */
using UnityEngine;

namespace ellania.Battle
{
    // キャラクターのバッファリストの表示.
    public class CharacterBufferListItem : MonoBehaviour
    {
        // バフアイコン.
        private BufferIcon buffer_icon_;

        // バフアイコンのプレファブ.
        [SerializeField]
        private GameObject buffer_icon_prefab_;

        // バフアイコンのルート.
        [SerializeField]
        private Transform buffer_icon_root_;

        // テキスト.
        [SerializeField]
        private TextMesh text_;

        public void Set(CharacterBuffer buffer)
        {
            if (buffer != null)
            {
                // バフアイコンを作る.
                if (buffer_icon_ == null)
                {
                    // The icon is created lazily on the first non-null Set; later calls only
                    // refresh the existing icon.
                    GameObject obj = Instantiate(buffer_icon_prefab_) as GameObject;
                    buffer_icon_ = obj.GetComponent<BufferIcon>();
                    Transform transform = obj.transform;
                    transform.parent = buffer_icon_root_;
                    transform.localPosition = Vector3.zero;
                    // レイヤーの調整.
                    ScriptHelper.SetLayerAllChildren(buffer_icon_root_);
                }
                buffer_icon_.Set(buffer);
                if (!string.IsNullOrEmpty(buffer.effect_name))
                {
                    // テキスト.
                    text_.text = buffer.effect_name;
                    text_.gameObject.SetActive(true);
                }
                else
                {
                    // A null or empty effect_name hides the text object, so old text from an
                    // earlier buffer is not left visible.
                    text_.gameObject.SetActive(false);
                }
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
