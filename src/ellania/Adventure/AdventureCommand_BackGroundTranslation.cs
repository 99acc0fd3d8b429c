using UnityEngine;

namespace ellania.Adventure {	
	public class AdventureCommand_BackGroundTranslation : IAdventureCommand
	{
		/// <summary>
		/// 初期化
		/// </summary>
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
		{
			// param1 must parse as an int and becomes x. y is reset to 0 and z to 1 every time.
			in_owner.back_ground_field.bg_object.transform.localPosition = new Vector3(int.Parse(in_param1), 0, 1);
		}

		/// <summary>
		/// 更新
		/// </summary>
		public void update()
		{
		}

		/// <summary>
		/// 終了判定
		/// </summary>
		public bool trigger()
		{
			// Completes in a single step.
			return true;
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		public void final()
		{
		}
	}
}
