/*
 * Shows one status icon for a character at a time, cycling every time_ seconds through the
 * character's buffers that have an icon name. Start subscribes to the character's change event and
 * runs the handler once; the handler picks the next icon and hides this GameObject when none
 * qualifies. A single BufferIcon instance is created on first need and reused for every later
 * buffer.
 */
using UnityEngine;

namespace ellania {
    namespace Battle {
        public class CharacterBufferIcon : MonoBehaviour {
            [SerializeField]
            Character character_;

            [SerializeField]
            GameObject buffer_icon_prefab_;

            [SerializeField]
            Transform buffer_icon_root_;

            /// <summary>
            /// -1 means no icon is chosen, so NextIcon then starts searching at slot 0.
            /// </summary>
            int index_ = -1;
            [SerializeField]
            float time_ = 1.0f;
            float timer_;
            BufferIcon buffer_icon_;

            void Start() {
                character_.on_change_buffer += OnChangeBuffer;
                OnChangeBuffer();
            }
            void Update() {
                timer_ += Time.deltaTime;
                // Update does not run while the GameObject is inactive, so cycling pauses whenever
                // OnChangeBuffer hides it.
                if(timer_ >= time_) {
                    timer_ = 0;
                    NextIcon();
                }
            }
            void NextIcon() {
                int next_index = -1;
                var buffer_list = character_.buffer_list;
                var count = buffer_list.Length;
                var index = index_;
                // Scans at most count slots, starting after index_ and wrapping. With 4 slots and
                // index_ 2 it checks 3, 0, 1, 2, so a lone qualifying buffer is picked again. If
                // none is found, index_ becomes -1 and the current icon is left as it is.
                for (int i = 0; i < count; ++i) {
                    ++index;
                    if (index >= count) index = 0;
                    if (buffer_list[index] != null && !string.IsNullOrEmpty(buffer_list[index].icon_name)) {
                        next_index = index;
                        break;
                    }
                }
                index_ = next_index;
                if (index_ >= 0) {
                    var buffer = buffer_list[index_];
                    if (buffer_icon_ == null) {
                        var obj = Instantiate(buffer_icon_prefab_) as GameObject;
                        buffer_icon_ = obj.GetComponent<BufferIcon>();
                        var transform = obj.transform;
                        transform.parent = buffer_icon_root_;
                        transform.localPosition = Vector3.zero;
                        buffer_icon_root_.SetLayerAllChildren();
                    }
                    buffer_icon_.Set(buffer);
                }
            }
            void OnChangeBuffer() {
                var show = false;
                if (character_.buffer_count > 0) {
                    NextIcon();
                    show = index_ >= 0;
                } else {
                    show = false;
                }
                if (!show) {
                    index_ = -1;
                    timer_ = 0;
                }
                gameObject.SetActive(show);
            }
        }
    }
}
