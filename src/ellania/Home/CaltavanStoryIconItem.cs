using UnityEngine;

namespace ellania.Home
{
	/// <summary>
	/// Adds no members of its own; all behaviour comes from FeatureReleaseIconBase.
	/// </summary>
	public class CaltavanStoryIconItem : FeatureReleaseIconBase
	{
	}
}
