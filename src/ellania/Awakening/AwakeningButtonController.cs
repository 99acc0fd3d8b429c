using UnityEngine;

namespace ellania.Awakening
{
	/// <summary>
	/// Look of the awakening button: lit and pressable when everything for awakening is ready,
	/// greyed out otherwise (AwakeningTop also switches its tk2dUIItem).
	/// </summary>
	public class AwakeningButtonController : MonoBehaviour
	{
		[SerializeField] private BoxCollider2D awakening_collider_;
		[SerializeField] private GameObject awakening_effect_;
		[SerializeField] private GameObject awakening_button_shadow_;

		public void awakeningMode()
		{
			_setMode(true);
		}

		public void noAwakeningMode()
		{
			_setMode(false);
		}

		private void _setMode(bool in_enable)
		{
			if (awakening_collider_ != null) awakening_collider_.enabled = in_enable;
			if (awakening_effect_ != null) awakening_effect_.SetActive(in_enable);
			if (awakening_button_shadow_ != null) awakening_button_shadow_.SetActive(!in_enable);
		}
	}
}
