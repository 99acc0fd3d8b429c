/*
 * Static helpers around Unity transforms and objects: a depth-first component search, parenting
 * with a reset local transform, layer propagation down a hierarchy, and null-checked instantiate
 * and destroy wrappers.
 */
using UnityEngine;

/// <summary>
/// 各ゲームオブジェクトに登録するコンポーネントの再利用性を高めたクラス
/// </summary>
public static class ScriptHelper
{
    /// <summary>
    /// 渡したオブジェクトとその子オブジェクトから、指定した型のコンポーネントを検索して返す
    /// 再起的に検索し、最初に見つかったコンポーネントを返す
    /// </summary>
    /// <param name="trans">親オブジェクト</param>
    /// <returns>見つからなければnull</returns>
    public static T GetComponentInChildren<T>(Transform trans) where T : Component
    {
        // Searches depth-first: this object, then each child's whole subtree in child order,
        // stopping at the first match; returns null when nothing in the hierarchy has T.
        T component = trans.GetComponent<T>();
        if (component == null)
        {
            foreach (Transform child in trans)
            {
                component = GetComponentInChildren<T>(child);
                if (component != null)
                    break;
            }
        }
        return component;
    }

    /// <summary>
    /// 渡した２つのゲームオブジェクトを親子にして、
    /// 親に渡したオブジェクトを子にして、座標の調整を行う
    /// </summary>
    /// <param name="parent">親になるオブジェクト</param>
    /// <param name="child">子になるオブジェクト</param>
    public static void SetTransformChild(Transform parent, Transform child)
    {
        // Resetting the local values after parenting puts the child at the parent's origin with
        // the parent's rotation and scale.
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
    }

    /// <summary>
    /// 渡したゲームオブジェクトのレイヤーを全て、渡したオブジェクトのレイヤーに変える
    /// 再起的に取得（孫オブジェクトも）
    /// </summary>
    public static void SetLayerAllChildren(this Transform trans)
    {
        // Copies trans's own layer to every descendant.
        SetLayerAllChildren(trans, trans.gameObject.layer, true);
    }

    /// <summary>
    /// 渡したゲームオブジェクトのレイヤーを全て、渡した引数のレイヤーに変える
    /// 再起的に取得（孫オブジェクトも）
    /// </summary>
    /// <param name="trans">親</param>
    /// <param name="layer">子に設定するレイヤー名</param>
    public static void SetLayerAllChildren(this Transform trans, int layer)
    {
        SetLayerAllChildren(trans, layer, true);
    }

    /// <summary>
    /// 渡したゲームオブジェクトのレイヤーを全て、渡した引数のレイヤーに変える
    /// 再起フラグで孫オブジェクトを登録するかを決める
    /// </summary>
    /// <param name="trans">親</param>
    /// <param name="layer">子に設定するレイヤー名</param>
    public static void SetLayerAllChildren(this Transform trans, int layer, bool recursive)
    {
        // Only children are changed and trans keeps its own layer; with recursive false only
        // direct children are set and grandchildren keep theirs.
        foreach (Transform child in trans)
        {
            child.gameObject.layer = layer;
            if (recursive)
                SetLayerAllChildren(child, layer, recursive);
        }
    }

    /// <summary>
    /// 渡したプレハブを複製して返す
    /// </summary>
    /// <param name="prefab"></param>
    /// <returns></returns>
    public static Object InstantiatePrefab(Object prefab)
    {
        return Object.Instantiate(prefab);
    }

    /// <summary>
    /// ゲームオブジェクトのDestroyを行う
    /// </summary>
    /// <param name="obj">破壊したいゲームオブジェクト</param>
    public static void DestroyGameObject(GameObject obj)
    {
        // Unity's bool conversion is false both for null and for already destroyed objects, so
        // both are skipped.
        if (obj)
        {
            Object.Destroy(obj);
        }
    }

    /// <summary>
    /// コンポーネントが付いているゲームオブジェクトを破棄する
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="instance"></param>
    public static void DestroyComponentGameObject<T>(T instance) where T : Component
    {
        if (instance != null)
        {
            // Destroys the whole GameObject the component sits on, not just the component.
            Object.Destroy(instance.gameObject);
        }
    }
}
