/*
 * Static helpers for Unity hierarchies, binary conversion, sorting, string-array membership, MD5
 * hex strings and frame-rate-independent factors. The hierarchy finders mostly use
 * GetComponentsInChildren, whose result includes the root itself, and return the first match. Byte
 * conversion either goes through BinaryFormatter, returning null on any exception, or copies
 * struct layouts through unmanaged memory that is freed in finally. The sorters copy a Dictionary
 * or Hashtable into a list and order it with private comparers; the descending comparers negate
 * the ascending result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class Utility
{
	//名前付きオブジェクトを、子階層から探して取得
	public static GameObject FindGameObject (GameObject root, string search_name)
	{
		if (root == null) {
			return null;
		}
		GameObject ret = null;
		// The array includes root itself, so a root with the searched name matches itself; the
		// first match in array order wins.
		Transform[] childList = root.GetComponentsInChildren<Transform>();
		for(int i=0; i<childList.Length; ++i)
		{
			GameObject tmpObj = childList[i].gameObject;
			if(tmpObj.name == search_name)
			{
				ret = tmpObj;
				break;
			}
		}

		return ret;
	}
	
	//子階層にそのオブジェクトを持っているか調べる
	//[ Note ]要GC対策
	public static GameObject FindGameObject (Transform root, GameObject go)
	{
		if (root == null) {
			return null;
		}
	    // Returns go itself when it is root or a descendant found by the search, and null
	    // otherwise.
	    var array = root.GetComponentsInChildren<Transform>();
		for(int i = 0; i < array.Length; ++i)
		{
			if(go == array[i].gameObject)
			{
				return array[i].gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// タグから子階層のゲームオブジェクトを取得
	/// [ Note ]
	/// 要GC対策
	/// 当関数を繰り返し呼び出す場合は、accessorの方の関数で代替される可能性あり
	/// </summary>
	public static GameObject FindGameObjectWithTag (GameObject root, string tag)
	{
		if (root == null) {
			return null;
		}
		GameObject ret = null;
		Transform[] childList = root.GetComponentsInChildren<Transform>();
		for(int i=0; i<childList.Length; ++i)
		{
			GameObject tmpObj = childList[i].gameObject;
			// Compares the tag property as a plain string; the first match in array order is
			// returned.
			if(tmpObj.tag != tag)
			{
				continue;
			}
			ret = tmpObj;
			break;
		}
		return ret;
	}

	//すべての親子関係を調べて、配列にして返す。
	/// <returns>
	/// [ Note ]
	/// 説明どおりなら、配列ではなくリストを返した方が良い。
	/// </returns>
	public static GameObject[] FindGameObjects (GameObject obj)
	{
		if (obj == null) {
			return null;
		}

		// One entry per Transform returned, the root included, in the same order.
		Transform[] objArray = obj.GetComponentsInChildren<Transform>();

		GameObject[] ret = new GameObject[objArray.Length];
		for(int i=0; i < objArray.Length; i++)
		{
			ret[i] = objArray[i].gameObject;
		}
		return ret;
	}
	//名前付きオブジェクトを、子階層から探して取得
	public static Transform FindTransform (Transform root, string search_name)
	{
		if (root == null)
		{
			return null;
		}
		Transform ret = null;
		Transform[] childList = root.GetComponentsInChildren<Transform>();

		for(int i=0; i<childList.Length; ++i)
		{
			Transform tmpObj = childList[i];

			/* JP
			 * 名前が一致したら、Transform情報を返す。 */
			/* EN
			 * If the name matched, it returns Transform information. */
			if(string.Compare(tmpObj.name, search_name) == 0)
			{
				ret = tmpObj;
				break;
			}
		}
		return ret;
	}
	//子階層オブジェクトをすべて取得して返す
	static public Transform[] FindTransforms(Transform trs)
	{
		// Unlike the finders above, this has no null check, so trs must not be null.
		return trs.GetComponentsInChildren<Transform>();
	}
	//子階層のコンポーネント取得
	public static T FindComponent<T>(Transform root) where T : MonoBehaviour 
	{
		// Depth-first: checks the node itself, then recurses into each direct child in order, and
		// stops at the first hit.
		var com = root.GetComponent<T>();
		if (com != null){
			return com;
		}
	    foreach (Transform trans in root)
	    {
	        com = FindComponent<T>(trans);
			if (com != null){
				return com;
			}
	    }
		return null as T;
	}
	//GUIテキストオブジェクト取得
	public static T FindTypeObject<T>(Transform parent, string obj_path) where T : Component
	{
		Transform	object_;
		// obj_path is a Find path relative to parent, such as Panel/Label; the result is null if
		// the path does not resolve or the component is missing.
		object_ = parent.Find (obj_path);
		if(object_== null) return null;
				
		return object_.gameObject.GetComponent<T> ();
	}
	//リソースから複製してコンポーネント取得
	public static T InstantiateTypeObject<T>(GameObject resource) where T : Component
	{
		GameObject	obj;
		// If the clone lacks T, the method returns null, but the clone remains in the scene.
		obj = UnityEngine.Object.Instantiate(resource) as GameObject;
		if (obj == null)
		{
			return null;
		}
		return obj.GetComponent<T>();
	}
	//親から再帰的にレイヤー情報を設定してく
	public static void SetLayerRecursively(GameObject go, int layer)
	{
		// Includes go itself; every Transform the call returns gets the same layer.
		Transform[] objArray = go.GetComponentsInChildren<Transform>();
		for(int i=0; i < objArray.Length; i++)
		{
			objArray[i].gameObject.layer = layer;
		}
	}
	//オブジェクトをバイト配列に変換
	public static byte[] Object2Byte(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		
		// Any serialization failure, such as a type that cannot be serialized, is swallowed, so
		// null means either null input or failure.
		try
		{
			// メモリストリームを作成
			MemoryStream mem = new MemoryStream();
			// フォーマッターを作成
			BinaryFormatter formatter = new BinaryFormatter();
			// シリアル化して、オブジェクトをバイナリデータに変換してメモリストリームに書き込む。
			formatter.Serialize(mem, obj);
			// メモリストリームからバイナリデータを取得
			return mem.ToArray();
		}
		catch(Exception)
		{
		}
	
		return null;
	}
	//バイト配列をオブジェクトに変換
	public static object Byte2Object(byte[] buf)
	{
		// Null or empty buffers return null before deserializing; malformed data also ends as null
		// through the catch.
		if (buf==null || buf.Length<=0)
		{
			return null;
		}
		try
		{
			// バイナリデータからメモリストリームを作、初期化
			MemoryStream mem = new MemoryStream(buf);
			// フォーマッターを作成
			BinaryFormatter formatter = new BinaryFormatter();
			// デシリアル化してオブジェクトに変換
			return formatter.Deserialize(mem);
		}
		catch(Exception)
		{
		}
		return null;
	}
	//構造体をバイト配列に変換
	public static byte[] Struct2Byte(System.Object str_data)
	{
		// The type must have a marshalable layout, and the buffer is exactly its marshaled size;
		// passing false to StructureToPtr frees nothing already in p, which suits freshly
		// allocated memory.
		int		nSize = Marshal.SizeOf(str_data);
		IntPtr	p	  = Marshal.AllocHGlobal(nSize);
		byte[]	byte_data = new byte[nSize];
	    try
	    {
			Marshal.StructureToPtr(str_data, p, false);
			Marshal.Copy(p, byte_data, 0, nSize);
	    }
		finally
		{
	        if (IntPtr.Zero != p)
			{
	            Marshal.FreeHGlobal(p);
			}
		}
		return byte_data;
	}
	//バイト配列を構造体に変換
	public static T Byte2Struct<T>(byte[] buf)
	{
		// buf must hold at least SizeOf(T) bytes or Marshal.Copy throws; extra bytes are ignored,
		// so a struct of two ints reads the first 8 bytes.
		var p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)));
		T ret;
		
	    try
	    {
			Marshal.Copy(buf, 0, p, Marshal.SizeOf(typeof(T)));
			ret = (T)Marshal.PtrToStructure(p, typeof(T));
		}
		finally
		{
	        if (IntPtr.Zero != p)
			{
	            Marshal.FreeHGlobal(p);
			}
		}
		return ret;
	}
	public static System.Object Byte2Struct(byte[] buf, Type type)
	{
		System.Object ret;
		// Same steps as the generic version, for a type known only at run time; the caller casts
		// the boxed result.
		int		nSize = Marshal.SizeOf(type);
		IntPtr	p	  = Marshal.AllocHGlobal(nSize);
		
	    try
	    {
			Marshal.Copy(buf,0,p,nSize);
			ret = Marshal.PtrToStructure(p, type);
	    }
		finally
		{
	        if (IntPtr.Zero != p)
			{
	            Marshal.FreeHGlobal(p);
			}
		}

		return ret;
	}

	//Dictionaryクラスの値ソート　true:昇順 false:降順
	public static List<KeyValuePair<TKey, TValue>> SortByValue<TKey, TValue>(Dictionary<TKey, TValue> dict, bool mode) where TValue : IComparable<TValue>
	{
		// Copies the pairs, so the dictionary stays untouched; an exception from a comparer is
		// swallowed, and the list comes back in whatever order the sort left it.
		List<KeyValuePair<TKey, TValue>> lst = new List<KeyValuePair<TKey, TValue>>(dict);
	    try
		{
			if(mode == true)
			{
				 lst.Sort(new ListValueSorter1<TKey, TValue>());
			}
			else
			{
				 lst.Sort(new ListValueSorter2<TKey, TValue>());
			}
		}
		catch
		{
		}
		return lst;
	}
	//Dictionaryクラスのキーでソート　true:昇順 false:降順
    public static List<KeyValuePair<TKey, TValue>> SortByKey<TKey, TValue>(Dictionary<TKey, TValue> dict, bool mode) where TKey : IComparable<TKey>
    {
        // Same copy-and-sort steps, ordered by key with the key comparers.
        List<KeyValuePair<TKey, TValue>> lst = new List<KeyValuePair<TKey, TValue>>(dict);
        try
		{
			if(mode == true)
			{
		        lst.Sort(new ListKeySorter1<TKey, TValue>());
			}
			else
			{
		        lst.Sort(new ListKeySorter2<TKey, TValue>());
			}
        }
        catch
		{
		}
        return lst;
    } 
	//Hashtableクラスの値ソート　true:昇順 false:降順
    public static ArrayList SortByValue<TKey, TValue>(Hashtable dict, bool mode) where TValue : IComparable
    {
        // An ArrayList built from a Hashtable holds DictionaryEntry items, which the comparers
        // unpack; TKey and TValue must be given explicitly because a Hashtable lets neither be
        // inferred.
        ArrayList lst = new ArrayList(dict);
		try
		{
			if(mode == true)
			{
				lst.Sort(new ValueSorter1<TKey, TValue> ());
			}
			else
			{
				lst.Sort(new ValueSorter2<TKey, TValue> ());
			}
		}
		catch
		{
		}
        return lst;
    }
	//Hashtableクラスのキーでソート　true:昇順 false:降順
    public static ArrayList SortByKey<TKey, TValue>(Hashtable dict, bool mode) where TKey : IComparable
    {
        // Same as the Hashtable value sort, but it casts and compares each entry's Key.
        ArrayList lst = new ArrayList(dict);
        try
		{
			if(mode == true)
			{
				lst.Sort(new KeySorter1<TKey, TValue>());
			}
			else
			{
				lst.Sort(new KeySorter2<TKey, TValue>());
			}
		}
        catch
		{
		}
        return lst;
    }
    //  指定した文字列配列が全て存在するかチェック
    //  引数：文字列配列A, 文字列配列B
    //  戻値  true  :文字列配列A に 文字列配列Bが全てある
    //        false :文字列配列A に 文字列配列Bがひとつでもない
    public static bool IsExistAnd(string[] strA, string[] strB )
    {
		// A null or empty array on either side gives false, and so does a strB longer than strA;
		// for example, strA {a} with strB {a, a} stops here.
		if(strA == null) return false;
		if(strB == null) return false;
		if(strA.Length <= 0) return false;
        if(strB.Length <= 0) return false;
		if(strA.Length < strB.Length) return false;
        // Each strB entry must match some strA entry through string.Compare, which is
        // case-sensitive and culture-aware; for example, strA {a, b, c} with strB {c, a} gives
        // true, and strB {c, d} fails at d.
        for (int rep = 0; rep < strB.Length; rep++)
        {
            bool isExistFlag = false;
            for (int cnt = 0; cnt < strA.Length; cnt++)
            {
                if (string.Compare(strA[cnt], strB[rep]) == 0)
                {
                    isExistFlag = true;
                    break;
                }
            }
            if (isExistFlag == false)
            {
                return false;
            }
        }
        return true;
    }
    //  指定した文字列配列がひとつでも存在するかチェック
    //  引数：文字列配列A, 文字列配列B
    //  戻値  true  :文字列配列A に 文字列配列Bがひとつでもある
    //        false :文字列配列A に 文字列配列Bがひとつでもない
    public static bool IsExistOr(string[] strA, string[] strB )
    {
		if(strA == null) return false;
		if(strB == null) return false;
		if(strA.Length <= 0) return false;
        if(strB.Length <= 0) return false;
        // Returns at the first strB entry found in strA; for example, strA {a, b} with strB {x, b}
        // returns true at b.
        for (int rep = 0; rep < strB.Length; rep++)
        {
            bool isExistFlag = false;
            for (int cnt = 0; cnt < strA.Length; cnt++)
            {
                if (string.Compare(strA[cnt], strB[rep]) == 0)
                {
                    isExistFlag = true;
                    break;
                }
            }
            if (isExistFlag == true)
            {
                return true;
            }
        }
        return false;
    }
    //  指定した文字列が含まれていないかチェック
    //  引数：文字列配列A, 文字列B
    //  戻値  true  :文字列配列A に 文字列Bがない
    //        false :文字列配列A に 文字列Bがある
    public static bool IsExistInverse(string[] strA, string strB )
    {
		// A null or empty strA gives false, the same result as finding strB.
		if(strA == null) return false;
		if(strA.Length <= 0) return false;

        for (int cnt = 0; cnt < strA.Length; cnt++)
        {
            if (string.Compare(strA[cnt], strB) == 0)
            {
                // あったらダメ
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Created once with the class and reused by every GetMD5Value call.
    /// </summary>
    private static MD5CryptoServiceProvider crypto = new MD5CryptoServiceProvider();

    public static byte[] GetMD5Value( string str )
    {
        // The string is hashed as its UTF-8 bytes.
        var byteValue = System.Text.Encoding.UTF8.GetBytes(str);
        return GetMD5Value(byteValue); 
    }

    public static byte[] GetMD5Value(byte[] byteValue)
    {
        var hash = crypto.ComputeHash(byteValue);
        return hash; 
    }

    public static string GetMD5String( string str )
    {
        byte[] valueList = GetMD5Value( str ); 
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < valueList.Length; ++i)
        {
            // Pads single-digit bytes so each byte yields two lowercase hex digits, such as 0x0a
            // giving 0a; the 16-byte hash becomes a 32-character string.
            if (valueList[i] < 0x10)
            {
                sb.Append('0');
            }
            sb.Append(Convert.ToString(valueList[i], 16));
        }
        return sb.ToString();
    }

	// Lerp関数に使うfactorをフレームレート非依存にするための関数
	public static float GetLerpFactorAtFrame(float factor)
	{
		// factor is the blend per frame at 60 fps, scaled to the actual frame time; with factor
		// 0.1 and deltaTime 1/30 the exponent is 2, so the result is 1 - 0.9^2 = 0.19, the same as
		// two 60 fps frames.
		return 1.0f - Mathf.Pow(1.0f - Mathf.Clamp01(factor), (Time.deltaTime / (1.0f / 60.0f)));
	}	

	// Lerp関数以外に使うfactorをフレームレート非依存にするための関数
	public static float GetFactorAtFrame(float factor)
	{
		// Decay form of the same scaling: factor 0.9 with deltaTime 1/30 gives 0.9^2 = 0.81, so
		// repeated multiplication shrinks a value at the same rate per second at any frame rate.
		return Mathf.Pow(Mathf.Clamp01(factor), (Time.deltaTime / (1.0f / 60.0f)));
	}	
    /// <summary>
    /// Ascending by value; ListValueSorter2 returns the same comparison negated.
    /// </summary>
    class ListValueSorter1<TKey, TValue> : IComparer<KeyValuePair<TKey, TValue>> where TValue : IComparable<TValue>
    {
        public int Compare(KeyValuePair<TKey, TValue> kvp1,KeyValuePair<TKey, TValue> kvp2)
        {
            return kvp1.Value.CompareTo(kvp2.Value);
	    }
    }

    class ListValueSorter2<TKey, TValue> : IComparer<KeyValuePair<TKey, TValue>> where TValue : IComparable<TValue>
    {
        public int Compare(KeyValuePair<TKey, TValue> kvp1, KeyValuePair<TKey, TValue> kvp2)
        {
            return (kvp1.Value.CompareTo(kvp2.Value)*-1);
        }
    }

    class ListKeySorter1<TKey, TValue> : IComparer<KeyValuePair<TKey, TValue>> where TKey : IComparable<TKey>
    {
        public int Compare(KeyValuePair<TKey, TValue> kvp1,KeyValuePair<TKey, TValue> kvp2)
        {
            return kvp1.Key.CompareTo(kvp2.Key);
	    }
    }

    class ListKeySorter2<TKey, TValue> : IComparer<KeyValuePair<TKey, TValue>> where TKey : IComparable<TKey>
    {
        public int Compare(KeyValuePair<TKey, TValue> kvp1, KeyValuePair<TKey, TValue> kvp2)
        {
            return (kvp1.Key.CompareTo(kvp2.Key)*-1);
        }
    }

    class ValueSorter1<TKey, TValue> : IComparer where TValue : IComparable
    {
        public int Compare(object x, object y)
        {
            // Unpacks the DictionaryEntry items; a Value that is not a TValue throws inside Sort,
            // and SortByValue swallows that failure.
            TValue xx = (TValue)((DictionaryEntry)x).Value;
            TValue yy = (TValue)((DictionaryEntry)y).Value;
            return xx.CompareTo(yy);
		}
    }

    class ValueSorter2<TKey, TValue> : IComparer where TValue : IComparable
    {
        public int Compare(object x, object y)
        {
            TValue xx = (TValue)((DictionaryEntry)x).Value;
            TValue yy = (TValue)((DictionaryEntry)y).Value;
            return (xx.CompareTo(yy)*-1);
		}
    }

    class KeySorter1<TKey, TValue> : IComparer where TKey : IComparable
    {
        public int Compare(object x, object y)
        {
            TKey xx = (TKey)((DictionaryEntry)x).Key;
            TKey yy = (TKey)((DictionaryEntry)y).Key;
            return xx.CompareTo(yy);
        }
    }

    class KeySorter2<TKey, TValue> : IComparer where TKey : IComparable
    {
        public int Compare(object x, object y)
        {
            TKey xx = (TKey)((DictionaryEntry)x).Key;
            TKey yy = (TKey)((DictionaryEntry)y).Key;
            return (xx.CompareTo(yy)*-1);
		}
    }
}
