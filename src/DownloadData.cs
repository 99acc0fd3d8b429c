/*
 * Describes one file from the downloaded listing: its parsed fields, the runtime bundle or bytes,
 * the pack entry whose archive holds it, a reference count and a STATE. CheckState derives the
 * state from what is loaded, whether the file is on disk, and whether its md5 matches ABD.FileMD5
 * under the entry's id; the properties only read that state.
 */
using UnityEngine;
using System;
using System.IO;

public class DownloadData
{
    #region enums
    public enum STATE
    {
        UNKNOWN = -1,
        NOT_EXISTS,
        OBSOLETE,
        DOWNLOADING,
        DL_ERROR,
        EXISTS,
        LOADING,
        LOAD_ERROR,
        LOADED,
    }
    #endregion

    #region member_variables
    public string type;
    public string file;
    public string ext;
    public string path;
    public string category;
    public string id;
    public int revision;
    public string md5;
    public int loader;
    public string[] tags;

    public AssetBundle asset;
    public byte[] bytes;
    public DownloadData pack;

    public int refcount;

    public bool immediate;

    public STATE state = STATE.UNKNOWN;

    public Action<DownloadData> dlgt;
    #endregion

    #region properties
    /// <summary>
    /// A missing, outdated or failed file needs downloading.
    /// </summary>
    public bool NeedDownload
    {
        get
        {
            return ((this.state == STATE.NOT_EXISTS) ||
                    (this.state == STATE.OBSOLETE) ||
                    (this.state == STATE.DL_ERROR));
        }
    }

    public bool Downloading
    {
        get
        {
            return (this.state == STATE.DOWNLOADING);
        }
    }

    public bool Exists
    {
        get
        {
            return (this.state == STATE.EXISTS);
        }
    }

    public bool Loading
    {
        get
        {
            return (this.state == STATE.LOADING);
        }
    }

    /// <summary>
    /// Pack members are ready once the pack's bundle is loaded; other entries are ready once they
    /// hold a bundle or bytes.
    /// </summary>
    public bool IsReadyToUse
    {
        get
        {
            if (this.pack != null)
            {
                return (this.pack.asset != null);
            }

            return ((this.bytes != null) || (this.asset != null));
        }
    }
    #endregion

    #region functions
    /// <summary>
    /// Pack members update the pack entry instead, leaving their own state unchanged.
    /// </summary>
    public void CheckState()
    {
        if (this.pack != null)
        {
            this.pack.CheckState();
            return;
        }

        if (this.IsReadyToUse)
        {
            state = STATE.LOADED;
            return;
        }

        string path = ABD.GetAssetDownloadPath() + this.path + this.file + this.ext;
        // Example: a non-raw entry with path "chara/", file "hero" and ext ".png" is looked for as
        // "chara/hero.png.unity3d" under the download directory, while raw data keeps the bare
        // name. A file found there is EXISTS only if its md5 matches, and OBSOLETE otherwise.
        if (string.Compare(this.type, ABD.FILE_TYPE_RAWDATA) != 0)
        {
            path += ".unity3d";
        }

        if (File.Exists(path))
        {
            if (ABD.FileMD5.ContainsKey(this.id) && (ABD.FileMD5[this.id] == this.md5))
            {
                state = STATE.EXISTS;
            }
            else
            {
                state = STATE.OBSOLETE;
            }
        }
        else
        {
            state = STATE.NOT_EXISTS;
        }
    }
    #endregion
}
