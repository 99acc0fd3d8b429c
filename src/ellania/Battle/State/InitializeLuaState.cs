/*
 * Loads two Lua files from StreamingAssets into a Lua state created by the scene, one file at a
 * time. When no load thread exists and the WWW manager is idle, OnUpdate requests the next file;
 * the download callback creates a LuaThread on that state and loads the bytes into it. Later
 * updates resume that thread once per frame until it stops yielding, and only then is the next
 * file requested. The state finishes after the last file has run.
 */
using UnityEngine;
using UniLua;
using UniLuaHelper;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// [PlayMaker] Lua 初期化状態
    /// </summary>
    [ActionCategory( "BattleMain" )]
    public class InitializeLuaState : FsmStateAction
    {
        /// <summary>
        /// [PlayMaker] ステート開始時に実行
        /// </summary>
        public override void OnEnter()
        {
            // Files load in this order, Root.lua before Battle/Root.lua.
            lua_files_ = new string[]
            {
                "LuaRoot/Root.lua",
                "LuaRoot/Battle/Root.lua",
            };
            file_index_ = 0;

            BattleScene scene = BattleScene.instance;
            // The state comes from the scene; this class keeps its reference only until OnExit.
            lua_ = scene.InitializeLua();
        }

        /// <summary>
        /// [PlayMaker] ステート実行中に実行
        /// </summary>
        public override void OnUpdate()
        {
            // Nothing new is fetched while a thread runs, so each file finishes executing before
            // the next download starts.
            if ( thread_ == null )
            {
                WWWManager www_manager = GameSystem.instance.www_manager;

                if ( !www_manager.is_busy )
                {
                    if ( file_index_ < lua_files_.Length )
                    {
                        www_manager.Request( WWWManager.GetStreamingAssetsPath( lua_files_[file_index_] ), LoadLuaFile );
                        // The index moves on when the request is made, not when it completes.
                        ++file_index_;
                    }
                    else
                    {
                        Finish();
                    }
                }
            }
            else
            {
                // Resumes once per frame; any status other than LUA_YIELD, whether finished or
                // failed, drops the thread and lets the next file load.
                UniLua.ThreadStatus status = thread_.Resume( new object[0] );

                if ( status != UniLua.ThreadStatus.LUA_YIELD )
                {
                    // スレッドが終了した
    	            thread_ = null;
                }
            }
        }

        /// <summary>
        /// [PlayMaker] ステート終了時に実行
        /// </summary>
        public override void OnExit()
        {
            lua_ = null;
        }

        /// <summary>
        /// Lua ファイルの読込み完了時に実行
        /// </summary>
        /// <param name="www">Lua ファイルの取得結果</param>
        private void LoadLuaFile( WWW www )
        {
            thread_ = new UniLuaHelper.LuaThread( lua_.lua_state );

            string path = www.url;
            // The chunk name is cut to start at "StreamingAssets", so
            // ".../Data/StreamingAssets/LuaRoot/Root.lua" becomes
            // "StreamingAssets/LuaRoot/Root.lua"; without that marker the full URL is kept.
            int index = path.IndexOf( "StreamingAssets" );
            if ( index >= 0 )
            {
                path = path.Substring( index );
            }

            thread_.lua_state.L_LoadBytes( www.bytes, path );
        }

        /// <summary>
        /// Lua ファイルのパスリスト
        /// </summary>
        string[] lua_files_;

        /// <summary>
        /// 現在取得中の Lua ファイルのインデックス
        /// </summary>
        int file_index_;

        /// <summary>
        /// Lua ファイルのロード用スレッド
        /// </summary>
        UniLuaHelper.LuaThread thread_;

        /// <summary>
        /// Lua ステート
        /// </summary>
        UniLuaHelper.LuaState lua_;
    }
}
