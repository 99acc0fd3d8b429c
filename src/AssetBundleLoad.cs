/*
 * Queues asset-bundle entries and loads them by dealing the queue across up to four
 * AssetBundleLoadRoutine components added to this GameObject. Callers fill the queue with the
 * AddLoad overloads, then call LoadStart, which hands every entry not yet dispatched to a routine
 * and starts the routines. Update then polls the routines each frame. Once none is still loading,
 * or any reports an error, Update resets the batch through EndProcess and calls the stored
 * completion callback once, passing true when no error occurred. Abort resets the same state but
 * does not call the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//---------------------------------------
public class AssetBundleLoad : MonoBehaviour
{
    /// <summary>
    /// Number of routine slots; entries are dealt round-robin over this many slots, so at most this
    /// many requests run at once.
    /// </summary>
    private const int LOAD_ROUTINE_NUM = 4;

    /// <summary>
    /// Only the first Awake sets this. Later instances return early and leave it pointing at the
    /// first.
    /// </summary>
    private static AssetBundleLoad m_Instance;

    /// <summary>
    /// Entries in the current batch. m_Index counts how many have already been handed to routines,
    /// and EndProcess empties the list.
    /// </summary>
    private List<DownloadData> m_List = new List<DownloadData>();
    private AssetBundleLoadRoutine[] m_Routine = new AssetBundleLoadRoutine[LOAD_ROUTINE_NUM];

    private bool m_Error;

    private bool m_Loading;
    private int m_Index;
    private bool m_Indicator;

    /// <summary>
    /// Next slot for round-robin dispatch. It carries over between LoadStart calls until EndProcess
    /// resets it to zero.
    /// </summary>
    private int m_RoutineIndex;

    /// <summary>
    /// Built up with += across LoadStart calls. Update invokes it and clears it once, when the
    /// batch ends.
    /// </summary>
    private System.Action<bool> m_LoadDelegate = null;

    //---------------------------------------
    public static AssetBundleLoad Instance
    {
        get { return m_Instance; }
    }

    //---------------------------------------
    void Awake()
    {
        if (m_Instance != null)
            return;
        m_Instance = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is polled until AssetBundleData reports complete, so a batch cannot end before
        // then.
        if (AssetBundleData.Instance.IsComplete == false)
            return;

        if (m_Loading == false)
            return;

        // Set to true when at least one routine is still running. An error forces it back to false
        // and stops the scan, so the batch ends at once even while other routines are busy.
        bool complete = false;

        for (int i = 0; i < m_Routine.Length; i++)
        {
            if (m_Routine[i] == null)
                continue;
            if (m_Routine[i].IsError == true)
            {
                m_Error = true;
                complete = false;
                break;
            }
            if (m_Routine[i].IsLoad == false)
                continue;
            complete = true;
        }

        // Example: routines 0 and 1 idle and routine 2 still loading keeps the batch open. All
        // idle, or any error, ends it.
        if (complete == false)
        {
            EndProcess();
            // コールバック.
            if (m_LoadDelegate != null)
            {
                // The field is cleared before the call, so a callback that starts a new batch
                // registers into an empty field rather than being wiped afterwards.
                System.Action<bool> dlgt = m_LoadDelegate;
                m_LoadDelegate = null;
                dlgt(!m_Error);
            }
        }
    }

    //---------------------------------------
    public void Abort()
    {
        // Unlike the Update path, the pending callback is dropped without being called.
        EndProcess();
        m_LoadDelegate = null;
    }

    //---------------------------------------
    private void EndProcess()
    {
        m_Loading = false;
        m_List.Clear();
        m_Index = 0;
        m_RoutineIndex = 0;

        if (m_Indicator == true)
            m_Indicator = false;

        for (int i = 0; i < m_Routine.Length; i++)
        {
            if (m_Routine[i] == null)
                continue;
            m_Routine[i].Clear();
        }
    }

    //---------------------------------------
    public bool LoadStart()
    {
        return LoadStart(null);
    }
    public bool LoadStart(System.Action<bool> dlgt)
    {
        return LoadStart(dlgt, false);
    }
    public bool LoadStart(System.Action<bool> dlgt, bool indicator)
    {
        return LoadStart(dlgt, indicator, false);
    }
    public bool LoadStart(System.Action<bool> dlgt, bool indicator, bool single)
    {
        // Nothing new to dispatch: the callback still runs immediately with true, and the false
        // return tells the caller no batch was started.
        if (m_List.Count <= 0 || m_Index >= m_List.Count)
        {
            Debug.Log("Load return : index=" + m_Index + " / count=" + m_List.Count);
            // コールバック.
            if (dlgt != null)
                dlgt(true);
            return false;
        }

        m_Loading = true;
        m_Error = false;

        if (indicator == true && m_Indicator == false)
            m_Indicator = true;

        // Dispatch resumes at m_Index, so a second LoadStart in the same batch hands out only
        // entries added since the previous call.
        for (; m_Index < m_List.Count; )
        {
            DownloadData data = m_List[m_Index++];
            if (single == true)
            {
                if (m_Routine[0] == null)
                {
                    m_Routine[0] = gameObject.AddComponent<AssetBundleLoadRoutine>();
                }
                Debug.LogWarning("LoadRoutine : idx=" + 0 + " / file=" + data.file);
                m_Routine[0].AddLoad(data);
            }
            else
            {
                // Wraps the slot. Example: with four routines and six new entries, the slots used
                // are 0, 1, 2, 3, 0, 1.
                m_RoutineIndex = m_RoutineIndex % m_Routine.Length;
                if (m_Routine[m_RoutineIndex] == null)
                {
                    m_Routine[m_RoutineIndex] = gameObject.AddComponent<AssetBundleLoadRoutine>();
                }
                m_Routine[m_RoutineIndex].AddLoad(data);
                ++m_RoutineIndex;
            }
        }

        for (int i = 0; i < m_Routine.Length; i++)
        {
            if (m_Routine[i] == null)
                continue;
            // Every existing routine is told to start. A routine that is already running, or holds
            // nothing, ignores the call.
            m_Routine[i].LoadStart();
        }

        if (dlgt != null)
            m_LoadDelegate += dlgt;

        return true;
    }

    //---------------------------------------
    public bool IsLoadData
    {
        get { return m_List.Count > 0; }
    }
    public bool IsLoad
    {
        get { return m_Loading; }
    }
    public bool IsError
    {
        get { return m_Error; }
    }
    public int TotalCount
    {
        get { return m_List.Count; }
    }
    public int GetCurrentCount()
    {
        if (IsLoadData == false)
            return 0;
        int rest = 0;
        for (int i = 0; i < m_Routine.Length; i++)
        {
            if (m_Routine[i] == null)
                continue;
            rest += m_Routine[i].Rest;
        }
        // Counts entries no longer held by any routine, e.g. 10 queued with 3 and 2 still held
        // gives 5. An entry still downloading counts as held.
        return m_List.Count - rest;
    }
    public float GetProgress()
    {
        if (IsLoadData == false)
            return 0.0f;
        // Adds up each routine's current-request progress, so the total runs from 0 up to the
        // number of routines rather than 0 to 1.
        float progress = 0.0f;
        for (int i = 0; i < m_Routine.Length; i++)
        {
            if (m_Routine[i] == null)
                continue;
            progress += m_Routine[i].Progress;
        }
        return progress;
    }

    //---------------------------------------
    public bool AddLoad(DownloadData data)
    {
        return AddLoad(data, null);
    }
    public bool AddLoad(DownloadData data, System.Action<DownloadData> dlgt)
    {
        if (data == null)
            return false;

        // ACB, ACFはDLのみ.
        if (string.Compare(data.ext, ".acf") == 0 ||
            string.Compare(data.ext, ".acb") == 0)
        {
            // Entries with these extensions return false without changing refcount or the queue.
            return false;
        }

        // パック.
        if (data.pack != null)
        {
            Debug.Log("add load.");
            // A packed entry is redirected to its pack, so the pack is queued and referenced in
            // place of the member.
            return AddLoad(data.pack, dlgt);
        }

        // Already loaded: only the reference count rises. The callback is not stored, so it is
        // never called for this add.
        if (data.asset != null)
        {
            data.refcount++;
        }
        else
        {
            data.refcount++;
            data.dlgt += dlgt;
            // Duplicates are queued only once, but every add still raises refcount and appends its
            // callback.
            if (m_List.Contains(data) == false)
                m_List.Add(data);
        }
        return true;
    }
    public void AddLoad(DownloadData[] data)
    {
        if (data == null)
            return;
        for (int i = 0; i < data.Length; i++)
        {
            AddLoad(data[i]);
        }
    }
    public void AddLoad(List<DownloadData> data)
    {
        if (data == null)
            return;
        for (int i = 0; i < data.Count; i++)
        {
            AddLoad(data[i]);
        }
    }
    public bool AddLoad(string file)
    {
        return AddLoad(file, null);
    }
    public bool AddLoad(string file, System.Action<DownloadData> dlgt)
    {
        if (ResourceLoader.NeedDownloadData == false)
            return false;
        // When download data isn't needed, nothing is queued and false is returned. Otherwise the
        // name is resolved to an entry through ABD.GetDataFullPath.
        return AddLoad(ABD.GetDataFullPath(file), dlgt);
    }
    public void AddLoad(string[] files)
    {
        if (files == null)
            return;
        for (int i = 0; i < files.Length; i++)
            AddLoad(files[i]);
    }
    public void AddLoadDirectory(string path)
    {
        if (ResourceLoader.NeedDownloadData == false)
            return;
        // Looks up the directory's entries and sends each through the single-entry AddLoad, so the
        // same extension and pack rules apply.
        AddLoad(ABD.DirectoryDictionary[path]);
    }
    public void AddLoadDirectory(string[] paths)
    {
        if (paths == null)
            return;
        for (int i = 0; i < paths.Length; i++)
            AddLoadDirectory(paths[i]);
    }
    public void AddLoadCategory(string category)
    {
        if (ResourceLoader.NeedDownloadData == false)
            return;
        AddLoad(ABD.CategoryDictionary[category]);
    }
    public void AddLoadCategory(string[] categories)
    {
        if (categories == null)
            return;
        for (int i = 0; i < categories.Length; i++)
            AddLoadCategory(categories[i]);
    }
    public void AddLoadTag(string tag)
    {
        if (ResourceLoader.NeedDownloadData == false)
            return;
        AddLoad(ABD.TagDictionary[tag]);
    }
    public void AddLoadCategoryTag(string category, string tag)
    {
        if (ResourceLoader.NeedDownloadData == false)
            return;
        // Keeps only tag entries whose category matches exactly (string.Compare is
        // case-sensitive).
        AddLoad(ABD.TagDictionary[tag].FindAll(t => string.Compare(t.category, category) == 0));
    }
}
