/*
 * Component holding an inspector-serialised list of button positions, exposed through a
 * getter-only property.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.RaidBoss
{
    public class PopUpButtonPosition : MonoBehaviour
    {
        [SerializeField]
        private List<Vector3> button_position_list_ = new List<Vector3>();

        public List<Vector3> button_position_list { get{ return button_position_list_; } }
    }
}
