using UnityEngine;

namespace ellania
{
	/// <summary>
	/// Transform extensions called without a using from ellania and its sub-namespaces
	/// (Battle.Party, Tutorial, Scenario, BaseList); the work is ScriptHelper's.
	/// </summary>
	public static class Extensions
	{
		// Gives every child the transform's own layer (the caller set gameObject.layer first).
		public static void SetLayerAllChildren(this Transform trans)
		{
			ScriptHelper.SetLayerAllChildren(trans);
		}

		public static void SetLayerAllChildren(this Transform trans, int layer)
		{
			ScriptHelper.SetLayerAllChildren(trans, layer);
		}
	}
}
