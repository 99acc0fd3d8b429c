using System;
using UnityEngine;

namespace ellania
{
	/// <summary>
	/// Reference data for sortie limits: one definition table per limit type (type 1 at index 0),
	/// indexed by the limit value, giving the name shown for the limit.
	/// </summary>
	public class SortieLimitData : ScriptableObject
	{
		[Serializable]
		public class LimitDef
		{
			public string limit_name_;
		}

		[Serializable]
		public class LimitDefList
		{
			public LimitDef[] limit_def_list_;
		}

		public LimitDefList[] limit_def_list_;
	}
}
