using UnityEngine;

namespace ellania.Adventure {	
	public class AdventureCommand_BackGroundSet : IAdventureCommand
	{
		/// <summary>
		/// 初期化
		/// </summary>
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
		{
			in_owner.back_ground_field.createBackGround(in_param1);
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
			// Done immediately: createBackGround runs once in init, and param2 is ignored.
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
