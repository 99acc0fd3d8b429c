/*
 * Loads a queue of entries one at a time, each through a coroutine that issues a WWW request and
 * stores the resulting bytes or asset bundle on the entry. Update runs a Procedure each frame.
 * LoadStart sets Init, and Init starts the coroutine for the head entry and parks on Wait. The
 * coroutine's result then hands the Procedure to Success, which drops the head and goes to Init
 * again or to Finish, or to Error, which sets the error flag and goes to Finish. Finish and Clear
 * null the Procedure's Func, which is what IsLoad reads as idle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//---------------------------------------
public class AssetBundleLoadRoutine : MonoBehaviour
{
    private bool m_Error;
    /// <summary>
    /// The request in flight. Progress reads it, and Dispose releases it.
    /// </summary>
    private WWW m_WWW;
    private List<DownloadData> m_List = new List<DownloadData>();
    private Procedure m_Proc = new Procedure();

    //---------------------------------------
    private void Update()
    {
        m_Proc.Execute();
    }

    //---------------------------------------
    private void OnDestroy()
    {
        Clear();
    }

    //---------------------------------------
    private void Init()
    {
        // Always the head entry. It stays in the list until Success removes it, so Rest still
        // counts it while it downloads.
        StartCoroutine(Load(m_List[0]));
        m_Proc.Func = Wait;
    }
    //---------------------------------------
    private void Wait()
    {

    }
    //---------------------------------------
    private void Success()
    {
        m_List.RemoveAt(0);

        if (m_List.Count <= 0)
        {
            m_Proc.FuncExec = Finish;
        }
        else
        {
            m_Proc.FuncExec = Init;
        }
    }
    //---------------------------------------
    private void Error()
    {
        // Stops this routine at the failed entry. That entry and the ones behind it stay in the
        // list until Clear runs.
        m_Error = true;
        m_Proc.FuncExec = Finish;
    }
    //---------------------------------------
    private void Finish()
    {
        Dispose();
        m_Proc.Func = null;
    }
    //---------------------------------------
    private void Dispose()
    {
        if (m_WWW != null)
        {
            m_WWW.Dispose();
            m_WWW = null;
        }
    }

    //---------------------------------------
    public int Rest
    {
        get { return m_List.Count; }
    }
    public float Progress
    {
        get
        {
            if (m_WWW == null)
                return 0.0f;
            return m_WWW.progress;
        }
    }
    public bool IsLoadData
    {
        get { return m_List.Count > 0; }
    }
    public bool IsLoad
    {
        get { return m_Proc.Func != null; }
    }
    public bool IsError
    {
        get { return m_Error; }
    }

    //---------------------------------------
    public void Clear()
    {
        Dispose();
        m_Error = false;
        m_List.Clear();
        m_Proc.Func = null;
    }

    //---------------------------------------
    public void LoadStart()
    {
        if (m_List.Count <= 0)
            return;
        // A routine that is already running ignores this, so entries added meanwhile are reached
        // by the current chain.
        if (m_Proc.Func != null)
            return;
        m_Proc.Func = Init;
        m_Error = false;
    }

    //---------------------------------------
    public void AddLoad(DownloadData data)
    {
        if (data == null)
            return;
        m_List.Add(data);
    }

    //---------------------------------------
    IEnumerator Load(DownloadData data)
    {
        // データパス.
        string FilePath = ABD.GetWWWDataPath() + data.path + data.file + data.ext;
        Debug.Log("ABD.GetWWWDataPath():" + ABD.GetWWWDataPath() );
        Debug.Log("data path:" + data.path );
        Debug.Log("file:" + data.file + "." + data.ext );

        // バンドル化されているファイルなら拡張子を差し替え.
        if (string.Compare(data.type, ABD.FILE_TYPE_RAWDATA) != 0)
        {
            // Example: path "a/", file "b" and ext ".png" on a non-raw type gives the data path
            // followed by "a/b.png.unity3d".
            FilePath += ".unity3d";
        }

        // Releases any earlier request before the new one takes its place in m_WWW.
        Dispose();

        // WWW.
        WWW www = new WWW(FilePath);
        m_WWW = www;
        data.state = DownloadData.STATE.LOADING;
        // m_WWW can be disposed and nulled or replaced during this wait by Clear, OnDestroy or a
        // new batch, hence the check after it that it is still this request.
        yield return www;

        if (m_WWW != www)
            yield break;

        // すでに次のリクエストを送ったのなら無視する.
        if (m_WWW != null && m_WWW.error == null)
        {
            if (string.Compare(data.type, ABD.FILE_TYPE_RAWDATA) == 0)
            {
                data.bytes = m_WWW.bytes;
                data.state = DownloadData.STATE.LOADED;
            }
            else
            {
                data.asset = m_WWW.assetBundle;
                data.state = DownloadData.STATE.LOADED;
            }

            // コールバック.
            if (data.dlgt != null)
            {
                // The entry's callbacks fire once. Nulling them keeps a later load of the same
                // entry from repeating them.
                data.dlgt(data);
                data.dlgt = null;
            }

            m_Proc.FuncExec = Success;
        }
        else
        {
            // The failure is recorded on the entry, and Error then ends this routine's chain.
            data.state = DownloadData.STATE.LOAD_ERROR;
            m_Proc.FuncExec = Error;
        }
    }
}
