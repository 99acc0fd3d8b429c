/*
 * Holds two inspector-assigned text assets; getTextData encodes the Android asset's text as UTF-8
 * bytes and returns them.
 */
using UnityEngine;

public class BootDebugData : MonoBehaviour {


    [SerializeField]
    private TextAsset text_data_android_;
    [SerializeField]
    private TextAsset text_data_ios_;

    public BootDebugData() { }

    //このクラスにTextDataを取得する関数を追加するようにしました。
    public byte[] getTextData()
    {
        return System.Text.UTF8Encoding.UTF8.GetBytes(text_data_android_.text);
    }
}
