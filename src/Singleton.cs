using UnityEngine;

/// <summary>
/// シングルトンクラス
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// インスタンス取得
    /// </summary>
    public static T instance
    {
        get
        {
            // Searches the loaded objects on every access. Returns null when no instance is
            // active.
            return (T)FindObjectOfType(typeof(T));
        }
    }
}
