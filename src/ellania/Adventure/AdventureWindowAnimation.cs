/*
 * Base class for window animations; showing and hiding only activate or deactivate the object, and
 * subclasses can override either method.
 */
using UnityEngine;

namespace ellania.Adventure
{
    public class AdventureWindowAnimation : MonoBehaviour
    {
        public virtual void inAnimation()
        {
            gameObject.SetActive(true);
        }

        public virtual void outAnimation()
        {
            gameObject.SetActive(false);
        }
    }
}
