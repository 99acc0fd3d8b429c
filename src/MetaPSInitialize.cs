/*
 * A MonoBehaviour with an empty Awake; attaching it does nothing.
 */
using UnityEngine;

public class MetapsInitialize : MonoBehaviour
{
#region メタップスの初期化
	void Awake()
	{
	}
#endregion
}
