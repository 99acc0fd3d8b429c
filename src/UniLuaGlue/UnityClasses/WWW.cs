#if ENABLE_UNILUA
using UniLua;

namespace UniLuaGlue.UnityClasses
{
    /// <summary>
    /// WWW implements a class to get resources over the network.
    /// </summary>
    public class WWW : UniLuaBinder.BindInterface
    {
        private const string kLibName = "UnityClasses.WWW";

        /// <summary>
        /// Constructor.
        /// </summary>
        public WWW()
        {
        }

        /// <summary>
        /// Open class library to Lua.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        public void LoadTo(ILuaState lua)
        {
            lua.L_RequireF(kLibName, OpenLib, false);
            UniLuaHelper.Utility.RegisterLib(lua, kLibName);
        }

        /// <summary>
        /// Bind library functions.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        public static int OpenLib(ILuaState lua)
        {
            lua.SetTop(0);

            NameFuncPair[] lib = new NameFuncPair[] {
                new NameFuncPair("ToLuaFunction", UniLuaHelper.UnityClasses.WWW.ToLuaFunction), 
                new NameFuncPair("Dispose", Dispose), 
                new NameFuncPair("GetStreamingAssetsPath", GetStreamingAssetsPath), 
                new NameFuncPair("New", New), 
                new NameFuncPair("isDone", isDone), 
                new NameFuncPair("url", url), 
                new NameFuncPair("error", error), 
                new NameFuncPair("isError", isError), 
                new NameFuncPair("streamingAssetsPath", streamingAssetsPath), 
            };
            lua.L_NewLib(lib);

            lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
            lua.SetMetaTable(-2);
            
            lua.PushValue(-1);
            lua.SetField(-2, "__index");

            UniLuaHelper.Utility.SetBindTable(lua, "UniLuaHelper.UnityClasses.WWW");
            
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'Dispose'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int Dispose(ILuaState lua)
        {
            if (!lua.IsTable(1))
            {
                return lua.L_Error("Dispose() is not static.");
            }

            lua.GetField(1, "_this");
            UniLuaHelper.UnityClasses.WWW self = lua.ToObject(-1) as UniLuaHelper.UnityClasses.WWW;
            lua.Pop(1);
            
            lua.SetTop(0);

            self.Dispose();

            return 0;
        }

        /// <summary>
        /// Realize Lua Interface 'GetStreamingAssetsPath'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int GetStreamingAssetsPath(ILuaState lua)
        {
            string arg_0 = lua.ToString(1);
            lua.SetTop(0);

            string ret = UniLuaHelper.UnityClasses.WWW.GetStreamingAssetsPath(arg_0);

            lua.PushString(ret);
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'New'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int New(ILuaState lua)
        {
            string arg_0 = lua.ToString(1);
            lua.SetTop(0);

            UniLuaHelper.UnityClasses.WWW ret = UniLuaHelper.UnityClasses.WWW.New(arg_0);

            UniLuaHelper.Utility.PushInstance(lua, "UniLuaHelper.UnityClasses.WWW", ret);
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'isDone'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int isDone(ILuaState lua)
        {
            if (!lua.IsTable(1))
            {
                return lua.L_Error("isDone() is not static.");
            }
            
            lua.GetField(1, "_this");
            UniLuaHelper.UnityClasses.WWW self = lua.ToObject(-1) as UniLuaHelper.UnityClasses.WWW;
            lua.Pop(1);
            
            bool ret = self.isDone;
            lua.SetTop(0);

            lua.PushBoolean(ret);
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'url'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int url(ILuaState lua)
        {
            if (!lua.IsTable(1))
            {
                return lua.L_Error("url() is not static.");
            }
            
            lua.GetField(1, "_this");
            UniLuaHelper.UnityClasses.WWW self = lua.ToObject(-1) as UniLuaHelper.UnityClasses.WWW;
            lua.Pop(1);
            
            string ret = self.url;
            lua.SetTop(0);

            lua.PushString(ret);
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'error'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int error(ILuaState lua)
        {
            if (!lua.IsTable(1))
            {
                return lua.L_Error("error() is not static.");
            }
            
            lua.GetField(1, "_this");
            UniLuaHelper.UnityClasses.WWW self = lua.ToObject(-1) as UniLuaHelper.UnityClasses.WWW;
            lua.Pop(1);
            
            string ret = self.error;
            lua.SetTop(0);

            lua.PushString(ret);
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'isError'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int isError(ILuaState lua)
        {
            if (!lua.IsTable(1))
            {
                return lua.L_Error("isError() is not static.");
            }
            
            lua.GetField(1, "_this");
            UniLuaHelper.UnityClasses.WWW self = lua.ToObject(-1) as UniLuaHelper.UnityClasses.WWW;
            lua.Pop(1);
            
            bool ret = self.isError;
            lua.SetTop(0);

            lua.PushBoolean(ret);
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'streamingAssetsPath'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int streamingAssetsPath(ILuaState lua)
        {
            string ret = UniLuaHelper.UnityClasses.WWW.streamingAssetsPath;
            lua.SetTop(0);

            lua.PushString(ret);
            return 1;
        }
    }
}
#endif
