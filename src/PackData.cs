/*
 * Holds the entries of one pack section of the listing: a list in file order plus lookups by
 * path+file+ext key, directory, category and tag, all filled by AssetBundleData.ResistText.
 */
using UnityEngine;
using System.Collections.Generic;

public class PackData
{
    #region member_variables
    public List<DownloadData> data_list = new List<DownloadData>();
    public Dictionary<string, DownloadData> data_dic = new Dictionary<string, DownloadData>();
    public Dictionary<string, List<DownloadData>> directory_dic = new Dictionary<string, List<DownloadData>>();
    public Dictionary<string, List<DownloadData>> category_dic = new Dictionary<string, List<DownloadData>>();
    public Dictionary<string, List<DownloadData>> tag_dic = new Dictionary<string, List<DownloadData>>();
    #endregion

    #region functions
    /// <summary>
    /// Empties all five collections together so the indexes stay in step with data_list.
    /// </summary>
    public void Clear()
    {
        this.data_list.Clear();
        this.data_dic.Clear();

        this.directory_dic.Clear();
        this.category_dic.Clear();
        this.tag_dic.Clear();
    }
    #endregion
}
