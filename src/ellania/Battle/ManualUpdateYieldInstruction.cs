using System.Collections;

namespace ellania.Battle
{
	/// <summary>
	/// A yielded value that ManualCoroutineUpdater runs inline through its enumerator.
	/// </summary>
	public interface ManualUpdateYieldInstruction
	{
		IEnumerator GetEnumerator();
	}
}
