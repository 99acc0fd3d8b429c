/*
 * Downloads a listing from the patch server, parses it into the shared ABD tables, and then serves
 * and releases the asset bundles that the listing describes. StartSequence puts Init into m_Proc,
 * and Update runs m_Proc.Execute each frame. Each state hands over through CheckNextSequece, which
 * instead reports the first stored exception and stops. The states run Init, DownloadInit,
 * DownloadWait, WriteFile, ReadText, CheckDataVersion and Complete, and ReadText can loop back
 * through RetryDownload to Init. The static members find entries by their path+file+ext key and
 * count references, so bundles can be freed one at a time or in batches through m_List.
 */
using UnityEngine;
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;

public class AssetBundleData : MonoBehaviour
{
    #region class
    /// <summary>
    /// Thrown by ReadText when the major or minor part of the listing's version line differs from
    /// the client data version.
    /// </summary>
    public class VersionMismatchException : Exception
    {
        public VersionMismatchException(string msg) :
            base(msg)
        {
        }
    }

    /// <summary>
    /// Carries the listing version and the field count of a line that GetDownloadData could not
    /// split into eight fields, so handlers can report them without parsing the message.
    /// </summary>
    public class ParseDownloadDataException : Exception
    {
        public int dlMajorVer;
        public int dlMinorVer;
        public int splitCount;

        public ParseDownloadDataException(string msg, Exception cause) :
            base(msg, cause)
        {
        }
    }

    /// <summary>
    /// Pairs a revision with a file name; filename gets ".txt" appended while org_filename keeps
    /// the name as passed.
    /// </summary>
    public class PackText
    {
        public string revision;
        public string filename;
        public string org_filename;

        public PackText(string revision, string filename)
        {
            this.revision = revision;
            this.org_filename = filename;
            this.filename = filename + ".txt";
        }
    }
    #endregion

    #region const_variables
    /// <summary>
    /// Seconds DownloadWait allows for the listing response before failing with a TimeoutException;
    /// it advances with Time.deltaTime, so it counts frame time rather than wall-clock time.
    /// </summary>
    const float CONNECT_TIME_OUT_TIME = 15.0f;
    /// <summary>
    /// Seconds RetryDownload waits before restarting from Init after a listing without the end
    /// marker.
    /// </summary>
    const float RETRY_WAIT_TIME = 3.0f;
    /// <summary>
    /// Limit on listings without the end marker; nothing shown resets m_TextErrorCount, so the
    /// count totals across restarts and the tenth such listing ends the sequence with a FILEEOF
    /// error instead of another retry.
    /// </summary>
    const int RETRY_ERROR_COUNT = 10;
    #endregion

    #region private_member_variables
    /// <summary>
    /// Set by StartSequence; each is nulled after its one call, so a sequence reports completion or
    /// failure at most once.
    /// </summary>
    private Action m_CompleteDelegate;
    private Action<Exception> m_ErrorDelegate;

    /// <summary>
    /// Shared by DownloadWait as the connection timeout and by RetryDownload as the retry delay;
    /// Init and the retry path in ReadText reset it to zero.
    /// </summary>
    private float m_Timer;
    /// <summary>
    /// States store failures here instead of throwing; CheckNextSequece turns a non-null value into
    /// the error callback and stops the sequence.
    /// </summary>
    private Exception m_Exception;

    private int m_TextErrorCount;
    private HTTP.Request m_Request;
    /// <summary>
    /// Client data version taken from NetworkContext.clDataVer and compared with the listing's
    /// first line in ReadText.
    /// </summary>
    private string m_Version;

    /// <summary>
    /// Holds the current state method in Func, which Update drives every frame.
    /// </summary>
    private Procedure m_Proc = new Procedure();
    #endregion

    #region variables
    /// <summary>
    /// Set by the first instance to wake; later instances leave it alone.
    /// </summary>
    static AssetBundleData m_Instance = null;

    static public AssetBundleData Instance { get { return m_Instance; } }

    public bool IsComplete { get; set; }    // 完了状態.
    #endregion

    #region functions
    /// <summary>
    /// Only stores the callbacks and selects Init; the work begins on a later Update. Calling it
    /// again during a sequence replaces the callbacks and starts over from Init, which aborts any
    /// open request.
    /// </summary>
    public void StartSequence(Action complete_dlgt, Action<Exception> error_dlgt)
    {
        m_CompleteDelegate = complete_dlgt;
        m_ErrorDelegate = error_dlgt;
        m_Proc.Func = Init;
    }


    void Awake()
    {
        // A second instance returns here without registering, so Instance keeps pointing at the
        // first one.
        if (m_Instance != null)
        {
            return;
        }

        m_Instance = this;
    }

    void Start()
    {
    }

    void Update()
    {
        m_Proc.Execute();
    }

    void OnDestroy()
    {
        // Only the registered instance releases every loaded bundle when destroyed.
        if (m_Instance == this)
        {
            UnloadAll();
        }
    }

    #region STATE_INIT
    /// <summary>
    /// Resets per-attempt state and makes sure the download directory exists; failing to create it
    /// becomes a FILEIO AssetBundleDownloadException, which CheckNextSequece reports instead of
    /// moving on to DownloadInit.
    /// </summary>
    void Init()
    {
        // Aborts a request left from an earlier attempt, such as when RetryDownload loops back
        // here.
        ClearRequest();

        IsComplete = false;
        m_Timer = 0.0f;
        m_Exception = null;
        m_Version = NetworkContext.clDataVer;
        Debug.Log("ABD.GetAssetDownloadPath:" + ABD.GetAssetDownloadPath());
        if (!Directory.Exists(ABD.GetAssetDownloadPath()))
        {
            try
            {
                Directory.CreateDirectory(ABD.GetAssetDownloadPath());
            }
            catch (IOException e)
            {
                m_Exception = new AssetBundleDownloadException(e.Message, AssetBundleDownloadException.ERRORCODE.FILEIO);
            }
        }

        CheckNextSequece(DownloadInit);
    }
    #endregion

    #region STATE_DOWNLOAD_INIT
    void DownloadInit()
    {
        try
        {
            // The listing is fetched under the same name it is later stored under in the download
            // directory.
            string url = ABD.PATCH_SERVER_URL + ABD.DOWNLOAD_TEXT_FILE;

            m_Request = new HTTP.Request("GET", url);
            m_Request.Send();
        }
        catch (Exception e)
        {
            m_Exception = e;
        }

        CheckNextSequece(DownloadWait);
    }
    #endregion

    #region STATE_DOWNLOAD_WAIT
    /// <summary>
    /// Polls once per frame until the request finishes or CONNECT_TIME_OUT_TIME seconds of frame
    /// time pass. A finished request carrying an exception, or a timeout, sets m_Exception so the
    /// sequence ends in the error callback; otherwise WriteFile runs next.
    /// </summary>
    void DownloadWait()
    {
        if (m_Request == null)
        {
            return;
        }

        // Example: at 60 frames per second the timer passes 15 after about 900 frames, and that
        // call fails with a timeout even if the response is about to arrive.
        if (m_Timer < CONNECT_TIME_OUT_TIME)
        {
            m_Timer += Time.deltaTime;
            if (!m_Request.isDone)
            {
                return;
            }

            // エラーハンドリング.
            if (m_Request.exception != null)
            {
                m_Exception = m_Request.exception;
            }
        }
        else
        {
            m_Exception = new TimeoutException("Connection time out");
        }

        CheckNextSequece(WriteFile);
    }
    #endregion

    #region STATE_WRITE_FILE
    /// <summary>
    /// Saves the listing body only for HTTP 200; any other status becomes a StatusCodeException
    /// carrying the response message and code.
    /// </summary>
    void WriteFile()
    {
        try
        {
            HTTP.Response response = m_Request.response;
            HttpStatusCode code = (HttpStatusCode)response.status;

            if (code == HttpStatusCode.OK)
            {
                string file_name = ABD.GetAssetDownloadPath() + ABD.DOWNLOAD_TEXT_FILE;

                // FileMode.Create truncates an existing listing, so a shorter response leaves no
                // bytes from the previous download.
                using (FileStream fs = new FileStream(file_name, FileMode.Create, FileAccess.ReadWrite))
                {
                    int length = response.Bytes.Length;
                    fs.Write(response.Bytes, 0, length);
                }
            }
            else
            {
                throw new StatusCodeException(response.message, code);
            }
        }
        catch (IOException e)
        {
            m_Exception = new AssetBundleDownloadException(e.Message, AssetBundleDownloadException.ERRORCODE.FILEIO);
        }
        catch (Exception e)
        {
            m_Exception = e;
        }

        CheckNextSequece(ReadText);
    }
    #endregion

    #region STATE_READ_TEXT
    /// <summary>
    /// Checks that the saved listing ends with the [EOF] marker, then parses it line by line. The
    /// first non-empty line is the version, lines containing '[' switch the target pack, and all
    /// other lines become DownloadData entries. An exception on any line stops parsing, and
    /// CheckNextSequece reports it after the loop.
    /// </summary>
    void ReadText()
    {
        int line_count = 0;
        string line = null;

        // Entries before any section header go into ABD.Pack with no pack_data, so they load from
        // their own bundle.
        PackData pack = ABD.Pack;
        DownloadData pack_data = null;

        using (FileStream fstream = new FileStream(ABD.GetAssetDownloadPath() + ABD.DOWNLOAD_TEXT_FILE, FileMode.Open, FileAccess.Read))
        {
            using (StreamReader sr = new StreamReader(fstream))
            {
                bool is_eof = false;

                string eof = "[EOF]";
                // Reads the last six bytes: the marker plus one trailing character. For example, a
                // file ending "[EOF]\n" yields "[EOF]\n" with the marker at index 0. A file ending
                // "[EOF]" yields a string starting one character earlier, so it counts as
                // unterminated, as does any file shorter than six bytes.
                if (fstream.Length >= eof.Length + 1)
                {
                    fstream.Seek(-(eof.Length + 1), SeekOrigin.End);
                    string text = sr.ReadToEnd();

                    if (text.IndexOf(eof) == 0)
                    {
                        is_eof = true;
                    }
                }

                if (!is_eof)
                {
                    // Below the limit the timer is reset so RetryDownload waits RETRY_WAIT_TIME;
                    // at the limit m_Exception makes CheckNextSequece report FILEEOF instead of
                    // entering RetryDownload.
                    if (++m_TextErrorCount >= RETRY_ERROR_COUNT)
                    {
                        m_Exception = new AssetBundleDownloadException(ABD.DOWNLOAD_TEXT_FILE + " file format error", AssetBundleDownloadException.ERRORCODE.FILEEOF);
                    }
                    else
                    {
                        m_Timer = 0.0f;
                    }

                    Debug.Log("retry.");
                    CheckNextSequece(RetryDownload);
                    return;
                }

                // Rewinds so that parsing starts from the top after the tail check.
                fstream.Seek(0, SeekOrigin.Begin);

                while ((line = sr.ReadLine()) != null)
                {
                    try
                    {
                        // Blank lines skip the line_count++ at the end of the loop, so the version
                        // is the first non-empty line.
                        if (String.IsNullOrEmpty(line))
                        {
                            continue;
                        }

                        if (line_count == 0)
                        {
                            // Example: client "1.2.5" against listing "1.2.9" passes, while
                            // against "1.3.0" it throws. The exception is when the client version
                            // is the literal "no info", which accepts any listing version.
                            string[] split_ver = m_Version.Split('.');
                            string[] split_text = line.Split('.');

                            if ((split_ver[0] != split_text[0]) || (split_ver[1] != split_text[1]))
                            {
                                if (string.Compare(m_Version, "no info") != 0)
                                {
                                    throw new VersionMismatchException("Version number mismatch");
                                }
                            }

                            // A non-numeric part leaves the earlier ABD version values in place. A
                            // version line with fewer than three dot-separated parts throws
                            // IndexOutOfRangeException, which is not caught here and ends parsing.
                            try
                            {
                                ABD.MajorVer = Int32.Parse(split_text[0]);
                                ABD.MinorVer = Int32.Parse(split_text[1]);
                                ABD.RevisionVer = Int32.Parse(split_text[2]);
                            }
                            catch (FormatException)
                            {
                            }
                        }
                        else
                        {
                            int index_start = line.IndexOf('[');
                            if (index_start >= 0)
                            {
                                // Drops the first and last character, so "[stage01]" gives
                                // "stage01".
                                string character = line.Substring(1, line.Length - 2);
                                if (string.Compare(character, "main") == 0)
                                {
                                    pack = ABD.Pack;
                                    pack_data = null;
                                }
                                else if (string.Compare(character, "EOF") != 0)
                                {
                                    // Entries after this header go into a fresh PackData stored
                                    // under this name, which replaces any earlier pack of that
                                    // name. They point at the pack archive's own DownloadData,
                                    // found with ABD.GetDataFullPath.
                                    string filename = character;
                                    pack_data = ABD.GetDataFullPath(filename);

                                    ABD.PackDictionary[filename] = new PackData();
                                    pack = ABD.PackDictionary[filename];
                                }
                            }
                            else
                            {
                                // Pack members record their archive's DownloadData in data.pack,
                                // which Load, Unload and CheckState then follow instead of the
                                // entry's own asset.
                                DownloadData data = ResistText(line, pack);
                                data.pack = pack_data;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        m_Exception = e;
                        break;
                    }

                    line_count++;
                }
            }
        }

        Debug.Log("CheckNextSequece:CheckDataVersion.");
        CheckNextSequece(CheckDataVersion);
    }
    #endregion

    #region STATE_CHECK_DATA_VERSION
    /// <summary>
    /// Merges the local version file into ABD.FileMD5 and ABD.FileRevision. DownloadData.CheckState
    /// compares these tables with each entry's md5 under its id. Lines read "id:md5:revision";
    /// without the file the tables stay as they are.
    /// </summary>
    void CheckDataVersion()
    {
        Debug.Log("CheckDataVersion().");
        if (File.Exists(ABD.GetAssetDownloadPath() + ABD.VERSION_TEXT_FILE))
        {
            using (StreamReader sr = new StreamReader(ABD.GetAssetDownloadPath() + ABD.VERSION_TEXT_FILE))
            {
                string line = null;

                while ((line = sr.ReadLine()) != null)
                {
                    try
                    {
                        string[] split_text = line.Split(':');

                        // Example: "k:h:3" stores md5 "h" and revision 3 only if "k" is not yet
                        // present, so the first line for a key wins, and a non-numeric revision
                        // stores 0. A line with one or two fields and a non-empty key, such as
                        // "k", removes that key from both tables, so a later full line for it is
                        // accepted again.
                        if (split_text.Length >= 3)
                        {
                            if (!ABD.FileMD5.ContainsKey(split_text[0]))
                            {
                                ABD.FileMD5[split_text[0]] = split_text[1];
                                int revision = 0;
                                Int32.TryParse(split_text[2], out revision);
                                ABD.FileRevision[split_text[0]] = revision;
                            }
                        }
                        else if (split_text[0].Length > 0)
                        {
                            ABD.FileMD5.Remove(split_text[0]);
                            ABD.FileRevision.Remove(split_text[0]);
                        }
                    }
                    catch (Exception e)
                    {
                        m_Exception = e;
                        break;
                    }
                }
            }
        }

        Debug.Log("CheckNextSequece:Complete.");
        CheckNextSequece(Complete);
    }
    #endregion

    #region STATE_COMPLETE
    /// <summary>
    /// Func still points here after the transition, so this runs every frame; nulling the delegate
    /// keeps the callback to a single call.
    /// </summary>
    void Complete()
    {
        if (m_CompleteDelegate != null)
        {
            m_CompleteDelegate();
            m_CompleteDelegate = null;
        }

        IsComplete = true;
    }
    #endregion

    /// <summary>
    /// Waits RETRY_WAIT_TIME seconds of frame time, counted from the reset in ReadText, then
    /// restarts the whole download from Init.
    /// </summary>
    void RetryDownload()
    {
        if (m_Timer < RETRY_WAIT_TIME)
        {
            m_Timer += Time.deltaTime;
            return;
        }

        CheckNextSequece(Init);
    }


    /// <summary>
    /// Every state passes through here. With a stored exception it aborts the request, calls the
    /// error callback once and sets Func to null so no further state runs until StartSequence is
    /// called again. Otherwise proc becomes the next state.
    /// </summary>
    void CheckNextSequece(Action proc)
    {
        if (m_Exception != null)
        {
            ClearRequest();

            if (m_ErrorDelegate != null)
            {
                m_ErrorDelegate(m_Exception);
                m_ErrorDelegate = null;
            }
            m_Proc.Func = null;
        }
        else
        {
            m_Proc.Func = proc;
        }
    }

    /// <summary>
    /// Aborts before dropping the reference, so an open request is cancelled rather than left
    /// running.
    /// </summary>
    void ClearRequest()
    {
        if (m_Request != null)
        {
            m_Request.Abort();
            m_Request = null;
        }
    }
    #endregion

    #region static_functions
    /// <summary>
    /// Releases every bundle, clears the ABD tables and resets this instance's fields, so a later
    /// StartSequence begins with empty tables.
    /// </summary>
    public void Clear()
    {
        UnloadAll();

        ABD.Clear();

        IsComplete = false;
        m_CompleteDelegate = null;
        m_ErrorDelegate = null;
        m_Timer = 0.0f;
        m_Exception = null;
        m_Request = null;
        m_Version = null;
    }

    /// <summary>
    /// Static queue of entries filled by AddUnload and released together by UnloadExec.
    /// </summary>
    static List<DownloadData> m_List = new List<DownloadData>();

    /// <summary>
    /// Parses one listing line of eight '|'-separated fields: type, file, ext, path, category, md5,
    /// loader and comma-separated tags. Example: "t|hero|png|chara/|ui|m|0|a,b" gives ext ".png",
    /// tags "a" and "b", and an id that is the MD5 string of "chara/hero.png". revision always
    /// starts at 0.
    /// </summary>
    static DownloadData GetDownloadData(string line)
    {
        string[] split_text = line.Split('|');
        DownloadData data = new DownloadData();

        try
        {
            data.type = split_text[0];
            data.file = split_text[1];
            data.ext = split_text[2];
            if (data.ext.Length > 0)
            {
                data.ext = "." + data.ext;
            }
            data.path = split_text[3];
            data.category = split_text[4];
            data.revision = 0;
            data.md5 = split_text[5];
            data.loader = Int32.Parse(split_text[6]);
            data.tags = split_text[7].Split(',');
        }
        catch (IndexOutOfRangeException e)
        {
            string msg = "Download Data Parse Error\n";
            msg += "DL Ver:\t" + ABD.MajorVer.ToString() + "." + ABD.MinorVer.ToString() + "\n";
            msg += "Parse Line:\t" + line + "\n";
            msg += "Split Count:\t" + ((split_text != null) ? split_text.Length : 0);

            throw new ParseDownloadDataException(msg, e){
                dlMajorVer = ABD.MajorVer, 
                dlMinorVer = ABD.MinorVer, 
                splitCount = ((split_text != null) ? split_text.Length : 0)
            };
        }
        // The id is the key that CheckState looks up in ABD.FileMD5.
        data.id = Utility.GetMD5String(data.path + data.file + data.ext);

        return (data);
    }

    /// <summary>
    /// Adds the entry to the pack's list and to four indexes. data_dic is keyed by path+file+ext,
    /// so a repeated key replaces the earlier entry there while data_list keeps both. Directory,
    /// category and tag lists are created on first use. An empty tag field splits into one "" tag,
    /// so the entry is indexed under the empty string.
    /// </summary>
    static DownloadData ResistText(string line, PackData pack)
    {
        DownloadData data = GetDownloadData(line);

        pack.data_list.Add(data);
        pack.data_dic[data.path + data.file + data.ext] = data;

        if (pack.directory_dic.ContainsKey(data.path))
        {
            pack.directory_dic[data.path].Add(data);
        }
        else
        {
            pack.directory_dic[data.path] = new List<DownloadData>();
            pack.directory_dic[data.path].Add(data);
        }

        if (pack.category_dic.ContainsKey(data.category))
        {
            pack.category_dic[data.category].Add(data);
        }
        else
        {
            pack.category_dic[data.category] = new List<DownloadData>();
            pack.category_dic[data.category].Add(data);
        }

        for (int i = 0; i < data.tags.Length; i++)
        {
            if (pack.tag_dic.ContainsKey(data.tags[i]))
            {
                pack.tag_dic[data.tags[i]].Add(data);
            }
            else
            {
                pack.tag_dic[data.tags[i]] = new List<DownloadData>();
                pack.tag_dic[data.tags[i]].Add(data);
            }
        }

        return (data);
    }

    /// <summary>
    /// Searches ABD.DataDictionary first, then each pack's data_dic in dictionary order; returns
    /// null for null, empty or unknown keys and when the needed bundle is not loaded.
    /// </summary>
    static public UnityEngine.Object Load(string file)
    {
        if (file == null)
        {
            return (null);
        }
        if (file == string.Empty)
        {
            return (null);
        }

        if (ABD.DataDictionary.ContainsKey(file))
        {
            return Load(ABD.DataDictionary[file]);
        }

        foreach (PackData pack in ABD.PackDictionary.Values)
        {
            if (pack.data_dic.ContainsKey(file))
            {
                return (Load(pack.data_dic[file]));
            }
        }

        return (null);
    }
    /// <summary>
    /// AssetBundleのインスタンスを取得する
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    static public AssetBundle LoadArchive(string file)
    {
        if (file == null)
        {
            return (null);
        }
        if (file == string.Empty)
        {
            return (null);
        }

        if (ABD.DataDictionary.ContainsKey(file))
        {
            return (LoadArchive(ABD.DataDictionary[file]));
        }

        foreach (PackData pack in ABD.PackDictionary.Values)
        {
            if (pack.data_dic.ContainsKey(file))
            {
                return (LoadArchive(pack.data_dic[file]));
            }
        }

        return (null);
    }

    /// <summary>
    /// Pack members are loaded by their path+file+ext name from the pack's bundle, and other
    /// entries return their own bundle's mainAsset; either way the result is null while that bundle
    /// is not loaded.
    /// </summary>
    static public UnityEngine.Object Load(DownloadData data)
    {
        if (data == null)
        {
            return (null);
        }

        if (data.pack != null)
        {
            if (data.pack.asset == null)
            {
                return (null);
            }
            else
            {
                return (data.pack.asset.Load(data.path + data.file + data.ext));
            }
        }

        if (data.asset == null)
        {
            return (null);
        }

        return (data.asset.mainAsset);
    }
    /// <summary>
    /// DownloadDataを使用してAssetBundleのインスタンスを取得する
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    static public AssetBundle LoadArchive(DownloadData data)
    {
        if (data == null)
        {
            return (null);
        }

        // Pack members share the pack's bundle rather than holding their own.
        if (data.pack != null)
        {
            return (data.pack.asset);
        }

        return (data.asset);
    }

    /// <summary>
    /// Only ABD.DataDictionary is searched, not the packs; the result is whatever data.bytes holds,
    /// which Unload and UnloadAll set to null.
    /// </summary>
    static public byte[] LoadBinary(string file)
    {
        if (!ABD.DataDictionary.ContainsKey(file))
        {
            return (null);
        }

        return (LoadBinary(ABD.DataDictionary[file]));
    }

    static public byte[] LoadBinary(DownloadData data)
    {
        if (data == null)
        {
            return (null);
        }

        return (data.bytes);
    }

    static public UnityEngine.Object Instantiate(string file)
    {
        if (file == null) return (null);
        if (file == string.Empty) return (null);

        if (ABD.DataDictionary.ContainsKey(file))
        {
            return (Instantiate(ABD.DataDictionary[file]));
        }

        foreach (PackData pack in ABD.PackDictionary.Values)
        {
            if (pack.data_dic.ContainsKey(file))
            {
                return (Instantiate(pack.data_dic[file]));
            }
        }

        return (null);
    }

    /// <summary>
    /// Clones the loaded object with Object.Instantiate, so callers get a new instance rather than
    /// the bundle's asset.
    /// </summary>
    static public UnityEngine.Object Instantiate(DownloadData data)
    {
        if (data == null)
        {
            return (null);
        }

        UnityEngine.Object o = Load(data);
        if (o == null)
        {
            return (null);
        }

        return (UnityEngine.Object.Instantiate(o));
    }

    static public void LoadLevel(string file)
    {
        if (!ABD.DataDictionary.ContainsKey(file))
        {
            return;
        }

        LoadLevel(ABD.DataDictionary[file]);
    }

    /// <summary>
    /// Starts a scene only when the entry's own bundle is loaded and its type equals
    /// ABD.FILE_TYPE_SCENE; the scene is then loaded by data.file alone, without path or extension.
    /// Any failed check returns silently.
    /// </summary>
    static public void LoadLevel(DownloadData data)
    {
        if (data == null)
        {
            return;
        }
        if (data.asset == null)
        {
            return;
        }
        if (string.Compare(data.type, ABD.FILE_TYPE_SCENE) != 0)
        {
            return;
        }

        UnityEngine.Application.LoadLevel(data.file);
    }

    static public AsyncOperation LoadLevelAsync(string file)
    {
        if (!ABD.DataDictionary.ContainsKey(file))
        {
            return (null);
        }

        return (LoadLevelAsync(ABD.DataDictionary[file]));
    }

    /// <summary>
    /// Same checks as LoadLevel, returning null instead of an AsyncOperation when any check fails.
    /// </summary>
    static public AsyncOperation LoadLevelAsync(DownloadData data)
    {
        if (data == null)
        {
            return (null);
        }

        if (data.asset == null)
        {
            return (null);
        }

        if (string.Compare(data.type, ABD.FILE_TYPE_SCENE) != 0)
        {
            return (null);
        }

        return (UnityEngine.Application.LoadLevelAsync(data.file));
    }

    static public void LoadLevelAdditive(string file)
    {
        if (!ABD.DataDictionary.ContainsKey(file))
        {
            return;
        }

        LoadLevelAdditive(ABD.DataDictionary[file]);
    }

    /// <summary>
    /// Same checks as LoadLevel, adding the scene to those already open.
    /// </summary>
    static public void LoadLevelAdditive(DownloadData data)
    {
        if (data == null)
        {
            return;
        }

        if (data.asset == null)
        {
            return;
        }

        if (string.Compare(data.type, ABD.FILE_TYPE_SCENE) != 0)
        {
            return;
        }

        UnityEngine.Application.LoadLevelAdditive(data.file);
    }

    /// <summary>
    /// Decrements each queued entry's refcount once and releases only those reaching zero or below.
    /// For example, an entry at refcount 2 drops to 1 and keeps its bundle, but the list is cleared
    /// anyway, so it must be queued again to be released later. With the default argument, objects
    /// loaded from each bundle are destroyed too.
    /// </summary>
    static public void UnloadExec(bool unloadAllLoadedObjects = true)
    {
        foreach (DownloadData data in m_List)
        {
            if (--data.refcount > 0)
            {
                continue;
            }

            if (data.asset != null)
            {
                data.asset.Unload(unloadAllLoadedObjects);
                data.asset = null;
            }
            if (data.bytes != null)
            {
                data.bytes = null;
            }
            // LOADED goes back to EXISTS because the file remains on disk; other states are kept.
            if (data.state == DownloadData.STATE.LOADED)
            {
                data.state = DownloadData.STATE.EXISTS;
            }
        }

        m_List.Clear();
    }

    /// <summary>
    /// 事前解放リストにファイルを追加
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    static public DownloadData AddUnload(DownloadData data)
    {
        if (data == null)
        {
            return (null);
        }

        // Pack members queue their pack's DownloadData instead, so all members share one refcount
        // and one release.
        if (data.pack != null)
        {
            return (AddUnload(data.pack));
        }

        // Entries without a loaded bundle are returned but not queued.
        if (data.asset == null)
        {
            return (data);
        }

        // A queued entry is not added twice, so one UnloadExec decrements it once however often it
        // was queued.
        if (m_List.Contains(data))
        {
            return (data);
        }
        m_List.Add(data);
        return (data);
    }
    /// <summary>
    /// 事前解放リストにファイルを追加
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    static public DownloadData AddUnload(string file)
    {
        // Returns null when ResourceLoader.NeedDownloadData is false; otherwise the name is
        // resolved with ABD.GetDataFullPath.
        if (!ResourceLoader.NeedDownloadData)
        {
            return (null);
        }

        return (AddUnload(ABD.GetDataFullPath(file)));
    }

    /// <summary>
    /// Null results are skipped, so the array can be shorter than files, and a pack entry appears
    /// once for each of its members named.
    /// </summary>
    static public DownloadData[] AddUnload(string[] files)
    {
        if (files == null)
        {
            return (null);
        }

        List<DownloadData> list = new List<DownloadData>();

        for (int i = 0; i < files.Length; i ++)
        {
            DownloadData data = AddUnload(files[i]);
            if (data == null)
            {
                continue;
            }
            list.Add(data);
        }

        return (list.ToArray());
    }

    /// <summary>
    /// path must be a key of ABD.DirectoryDictionary, because the indexer throws
    /// KeyNotFoundException otherwise; ContainsKeyDirectory tests this. The result may repeat a
    /// pack entry once per member.
    /// </summary>
    static public DownloadData[] AddUnloadDirectory(string path)
    {
        if (!ResourceLoader.NeedDownloadData)
        {
            return (null);
        }

        List<DownloadData> list = new List<DownloadData>();

        foreach (DownloadData dd in ABD.DirectoryDictionary[path])
        {
            DownloadData data = AddUnload(dd);
            if (data == null)
            {
                continue;
            }
            list.Add(data);
        }

        return (list.ToArray());
    }

    /// <summary>
    /// Concatenates the per-directory arrays; returns null only when paths is null.
    /// </summary>
    static public DownloadData[] AddUnloadDirectory(string[] paths)
    {
        if (paths == null)
        {
            return (null);
        }

        List<DownloadData> list = new List<DownloadData>();

        for (int i = 0; i < paths.Length; i ++)
        {
            DownloadData[] datas = AddUnloadDirectory(paths[i]);
            if (datas == null)
            {
                continue;
            }

            list.AddRange(datas);
        }

        return (list.ToArray());
    }

    /// <summary>
    /// category must be a key of ABD.CategoryDictionary, which ContainsKeyCategory tests.
    /// </summary>
    static public DownloadData[] AddUnloadCategory(string category)
    {
        if (!ResourceLoader.NeedDownloadData)
        {
            return (null);
        }

        List<DownloadData> list = new List<DownloadData>();

        foreach (DownloadData dd in ABD.CategoryDictionary[category])
        {
            DownloadData data = AddUnload(dd);
            if (data == null)
            {
                continue;
            }
            list.Add(data);
        }

        return (list.ToArray());
    }

    /// <summary>
    /// Concatenates the per-category arrays; returns null only when categories is null.
    /// </summary>
    static public DownloadData[] AddUnloadCategory(string[] categories)
    {
        if (categories == null)
        {
            return (null);
        }

        List<DownloadData> list = new List<DownloadData>();

        for (int i = 0; i < categories.Length; i ++)
        {
            DownloadData[] datas = AddUnloadCategory(categories[i]);
            if (datas == null)
            {
                continue;
            }

            list.AddRange(datas);
        }

        return (list.ToArray());
    }

    /// <summary>
    /// tag must be a key of ABD.TagDictionary, which ContainsKeyTag tests.
    /// </summary>
    static public DownloadData[] AddUnloadTag(string tag)
    {
        if (!ResourceLoader.NeedDownloadData)
        {
            return (null);
        }

        List<DownloadData> list = new List<DownloadData>();

        foreach (DownloadData dd in ABD.TagDictionary[tag])
        {
            DownloadData data = AddUnload(dd);
            if (data == null)
            {
                continue;
            }
            list.Add(data);
        }

        return (list.ToArray());
    }

    /// <summary>
    /// Walks the tag's list and keeps only entries whose category compares equal to the given one;
    /// the tag must exist in ABD.TagDictionary.
    /// </summary>
    static public DownloadData[] AddUnloadCategoryTag(string category, string tag)
    {
        if (!ResourceLoader.NeedDownloadData)
        {
            return (null);
        }

        List<DownloadData> list = new List<DownloadData>();

        foreach (DownloadData dd in ABD.TagDictionary[tag])
        {
            if (string.Compare(dd.category, category) != 0)
            {
                continue;
            }

            DownloadData data = AddUnload(dd);
            if (data == null)
            {
                continue;
            }
            list.Add(data);
        }

        return (list.ToArray());
    }

    /// <summary>
    /// Releases one entry at once, the same way UnloadExec does. Pack members decrement the pack's
    /// refcount once per call; unloading three members of one pack through UnloadDirectory
    /// decrements that pack three times.
    /// </summary>
    static public void Unload(DownloadData data, bool unloadAllLoadedObjects)
    {
        if (data == null)
        {
            return;
        }

        if (data.pack != null)
        {
            Unload(data.pack, unloadAllLoadedObjects);
            return;
        }

        if (--data.refcount > 0)
        {
            return;
        }

        if (data.asset != null)
        {
            data.asset.Unload(unloadAllLoadedObjects);
            data.asset = null;
        }
        if (data.bytes != null)
        {
            data.bytes = null;
        }
        if (data.state == DownloadData.STATE.LOADED)
        {
            data.state = DownloadData.STATE.EXISTS;
        }
    }

    /// <summary>
    /// Does nothing when ResourceLoader.NeedDownloadData is false; otherwise resolves the name with
    /// ABD.GetDataFullPath.
    /// </summary>
    static public void Unload(string file, bool unloadAllLoadedObjects)
    {
        if (!ResourceLoader.NeedDownloadData)
        {
            return;
        }

        Unload(ABD.GetDataFullPath(file), unloadAllLoadedObjects);
    }

    static public void Unload(string[] files, bool unloadAllLoadedObjects)
    {
        if (files == null)
        {
            return;
        }

        for (int i = 0; i < files.Length; i ++)
        {
            Unload(files[i], unloadAllLoadedObjects);
        }
    }

    /// <summary>
    /// path must be a key of ABD.DirectoryDictionary; each entry goes through Unload and its
    /// reference count.
    /// </summary>
    static public void UnloadDirectory(string path, bool unloadAllLoadedObjects)
    {
        if (!ResourceLoader.NeedDownloadData)
        {
            return;
        }

        foreach (DownloadData data in ABD.DirectoryDictionary[path])
        {
            Unload(data, unloadAllLoadedObjects);
        }
    }

    static public void UnloadDirectory(string[] paths, bool unloadAllLoadedObjects)
    {
        if (paths == null)
        {
            return;
        }

        for (int i = 0; i < paths.Length; i ++)
        {
            UnloadDirectory(paths[i], unloadAllLoadedObjects);
        }
    }

    /// <summary>
    /// category must be a key of ABD.CategoryDictionary.
    /// </summary>
    static public void UnloadCategory(string category, bool unloadAllLoadedObjects)
    {
        if (!ResourceLoader.NeedDownloadData)
        {
            return;
        }

        foreach (DownloadData data in ABD.CategoryDictionary[category])
        {
            Unload(data, unloadAllLoadedObjects);
        }
    }

    static public void UnloadCategory(string[] categories, bool unloadAllLoadedObjects)
    {
        if (categories == null)
        {
            return;
        }

        for (int i = 0; i < categories.Length; i ++)
        {
            UnloadCategory(categories[i], unloadAllLoadedObjects);
        }
    }

    /// <summary>
    /// tag must be a key of ABD.TagDictionary.
    /// </summary>
    static public void UnloadTag(string tag, bool unloadAllLoadedObjects)
    {
        if (!ResourceLoader.NeedDownloadData)
        {
            return;
        }

        foreach (DownloadData data in ABD.TagDictionary[tag])
        {
            Unload(data, unloadAllLoadedObjects);
        }
    }

    /// <summary>
    /// Only entries under the tag whose category compares equal are released.
    /// </summary>
    static public void UnloadCategoryTag(string category, string tag, bool unloadAllLoadedObjects)
    {
        if (!ResourceLoader.NeedDownloadData)
        {
            return;
        }

        foreach (DownloadData data in ABD.TagDictionary[tag])
        {
            if (string.Compare(data.category, category) != 0)
            {
                continue;
            }

            Unload(data, unloadAllLoadedObjects);
        }
    }

    /// <summary>
    /// Forced release of every entry in ABD.Data regardless of references. Each refcount is set to
    /// zero and each bundle is unloaded with true, which destroys objects loaded from it. Pack
    /// members release the pack's bundle, bytes and state instead of their own.
    /// </summary>
    static public void UnloadAll()
    {
        for (int i = 0; i < ABD.Data.Count; i++ )
        {
            DownloadData data = ABD.Data[i];
            if (data == null)
            {
                continue;
            }
            data.refcount = 0;

            if (data.pack != null)
            {
                if (data.pack.asset != null)
                {
                    data.pack.asset.Unload(true);
                    data.pack.asset = null;
                }
                if (data.pack.bytes != null)
                {
                    data.pack.bytes = null;
                }
                if (data.pack.state == DownloadData.STATE.LOADED)
                {
                    data.pack.state = DownloadData.STATE.EXISTS;
                }
            }
            else
            {
                if (data.asset != null)
                {
                    data.asset.Unload(true);
                    data.asset = null;
                }
                if (data.bytes != null)
                {
                    data.bytes = null;
                }
                if (data.state == DownloadData.STATE.LOADED)
                {
                    data.state = DownloadData.STATE.EXISTS;
                }
            }
        }
    }

    /// <summary>
    /// Callers use these checks to guard the lookups above, whose dictionary indexers throw on
    /// unknown keys.
    /// </summary>
    static public bool ContainsKeyData(string file)
    {
        return (ABD.DataDictionary.ContainsKey(file));
    }

    static public bool ContainsKeyDirectory(string file)
    {
        return (ABD.DirectoryDictionary.ContainsKey(file));
    }

    static public bool ContainsKeyCategory(string file)
    {
        return (ABD.CategoryDictionary.ContainsKey(file));
    }

    static public bool ContainsKeyTag(string file)
    {
        return (ABD.TagDictionary.ContainsKey(file));
    }
    #endregion
}
