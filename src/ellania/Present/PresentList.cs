namespace ellania.Present
{
	using UnityEngine;

	/// <summary>
	/// 所持品リスト
	/// </summary>
	public class PresentList : BaseList<PresentData>
	{
	}
}
