/*
 * Drives a scrollable panel listing one character's buffers, buffs before debuffs and each group
 * in Kind order. Initialize hooks scrolling and the content once. Set switches which character's
 * change event the panel listens to and marks the list dirty; Update rebuilds it on the next
 * frame, so several changes in one frame cost one rebuild. Open and Close run coroutines that fade
 * and animate the panel. The back button is hooked only once opening finishes, on_close fires as
 * closing starts, and on_closed fires after the panel is deactivated.
 */
using UnityEngine;
using System.Collections;
using System;

namespace ellania {
    namespace Battle {
        public class CharacterBufferList : MonoBehaviour {
            public event Action on_close;
            public event Action on_closed;

            [SerializeField]
            FadeQuad fade_;
            [SerializeField]
            PointMoveAnimation upper_anchor_animation_;
            [SerializeField]
            tk2dUIItem back_button_;
            [SerializeField]
            PointMoveAnimation window_animation_;
            [SerializeField]
            tk2dUIScrollableArea scrollable_area_;
            [SerializeField]
            CharacterBufferListLayout content_;
            [SerializeField]
            Transform player_information_collider_mask_transform_;
            [SerializeField]
            Transform player_information_transform_;

            Character character_;
            bool buffer_changed_;

            public Character character { get { return character_; } }

            public void Initialize() {
                scrollable_area_.OnScroll += OnScroll;
                content_.Initialize();
            }

            public void Open() {
                gameObject.SetActive(true);
                StartCoroutine(OpenCoroutine());
            }
            public void Close() {
                StartCoroutine(CloseCoroutine());
            }

            public void Set(Character character) {
                // Returning early for the same character keeps the current scroll position;
                // otherwise the old subscription is dropped, the new one added and the scroll
                // reset to the top.
                if (this.character_ == character) return;
                if (this.character_ != null) this.character_.on_change_buffer -= OnChangeBuffer;
                this.character_ = character;
                if (this.character_ != null) this.character_.on_change_buffer += OnChangeBuffer;
                buffer_changed_ = true;
                scrollable_area_.Value = 0;
                content_.SetVisibleOffset(Vector2.zero);
            }

            /// <summary>
            /// Update runs only while the panel is active, so a change made while it is closed is
            /// rebuilt on the first frame after Open.
            /// </summary>
            void Update() {
                if (buffer_changed_) {
                    buffer_changed_ = false;
                    UpdateList();
                }
            }
            /// <summary>
            /// With no character set, the list is emptied.
            /// </summary>
            void UpdateList() {
                var buffer_list = character_ != null ? character_.buffer_list : new CharacterBuffer[0];
                var list = Array.FindAll(buffer_list, (buffer) => { return buffer != null; });
                // Array.Sort is not stable, so buffers with equal side and kind may appear in any
                // order among themselves.
                Array.Sort(list, BufferComparison);
                content_.SetDataList(list);
                scrollable_area_.ContentLength = content_.content_size.y;
            }
            /// <summary>
            /// Orders by side, then by kind, using integer differences: a kPower buff (0, 2) comes
            /// before a kDamageOverTime debuff (1, 0) because side is compared first.
            /// </summary>
            static int BufferComparison(CharacterBuffer lhs, CharacterBuffer rhs) {
                if (lhs.side != rhs.side) {
                    return ((int)lhs.side) - ((int)rhs.side);
                } else {
                    if (lhs.kind != rhs.kind) {
                        return ((int)lhs.kind) - ((int)rhs.kind);
                    } else {
                        return 0;
                    }
                }
            }

            IEnumerator OpenCoroutine() {
                var fade_position = fade_.transform.position;
                fade_.transform.position = new Vector3(0, 0, fade_position.z);
                fade_.FadeAlphaTo(0.5f);
                // Places the collider mask 5 units lower on z than the player information panel.
                player_information_collider_mask_transform_.position = player_information_transform_.position + new Vector3(0, 0, -5);
                back_button_.gameObject.SetActive(true);
                upper_anchor_animation_.gameObject.SetActive(true);
                upper_anchor_animation_.setPoint(0);
                upper_anchor_animation_.setPoint(1);
                window_animation_.gameObject.SetActive(true);
                window_animation_.setPoint(0);
                window_animation_.setPoint(1);
                while (fade_.is_fadeing) yield return null;
                while (!upper_anchor_animation_.isEnd()) yield return null;
                while (!window_animation_.isEnd()) yield return null;
                // Hooking the button only after every animation ends stops a click from closing
                // the panel while it is still opening.
                back_button_.OnClick += OnClickBackButton;
                back_button_.enabled = true;
            }
            IEnumerator CloseCoroutine() {
                // Unhooking first means extra clicks during the close cannot start another
                // CloseCoroutine.
                back_button_.OnClick -= OnClickBackButton;
                back_button_.enabled = false;
                if (on_close != null) on_close();
                fade_.Fadein();
                upper_anchor_animation_.setPoint(0);
                window_animation_.setPoint(0);
                while (fade_.is_fadeing) yield return null;
                while (!upper_anchor_animation_.isEnd()) yield return null;
                upper_anchor_animation_.gameObject.SetActive(false);
                gameObject.SetActive(false);
                if (on_closed != null) on_closed();
            }

            void OnChangeBuffer() {
                buffer_changed_ = true;
            }

            void OnScroll(tk2dUIScrollableArea scrollable_area) {
                if (character_ != null) {
                    // Maps the 0 to 1 scroll value onto the hidden length: Value 0.5 with content
                    // 800 and visible area 300 gives a y offset of 250.
                    content_.SetVisibleOffset(new Vector2(0, scrollable_area_.Value * (scrollable_area_.ContentLength - scrollable_area_.VisibleAreaLength)));
                }
            }
            void OnClickBackButton() {
                this.Close();
                BattleScene.instance.PlaySe("cancel");
            }
        }
    }
}
