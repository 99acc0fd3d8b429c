/*
 * Arrow button that steps the connect limit. _push and _release forward to the owner object by
 * method name, sending _pushArrow with this button or _releaseArrow, and setColliderEnable lets
 * the owner turn the button's hit area on or off.
 */
using UnityEngine;

namespace ellania.Tournament.Setting
{
    public class ConnectArrowButton : MonoBehaviour
    {
        [SerializeField] GameObject owner_;
        [SerializeField] int        plus_value_;
        public int plus_value { get { return plus_value_; } }

        BoxCollider2D collider_;
        void Awake()
        {
            collider_ = gameObject.GetComponent(typeof(BoxCollider2D)) as BoxCollider2D;
        }

        public void setColliderEnable(bool in_enable)
        {
            collider_.enabled = in_enable;
        }

        void _push()
        {
            owner_.SendMessage("_pushArrow", this);
        }
        void _release()
        {
            owner_.SendMessage("_releaseArrow");
        }
    }
}
