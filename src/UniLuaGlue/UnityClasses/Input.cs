#if ENABLE_UNILUA
using UniLua;

namespace UniLuaGlue.UnityClasses
{
    /// <summary>
    /// Legacy input helper class.
    /// </summary>
    public class Input : UniLuaBinder.BindInterface
    {
        private const string kLibName = "UnityClasses.Input";

        /// <summary>
        /// Constructor.
        /// </summary>
        public Input()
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
                new NameFuncPair("GetAxis", GetAxis), 
                new NameFuncPair("GetAxisRaw", GetAxisRaw), 
                new NameFuncPair("GetButton", GetButton), 
                new NameFuncPair("GetButtonDown", GetButtonDown), 
                new NameFuncPair("GetButtonUp", GetButtonUp), 
                new NameFuncPair("GetKey", UniLuaHelper.UnityClasses.Input.GetKey), 
                new NameFuncPair("GetKeyDown", UniLuaHelper.UnityClasses.Input.GetKeyDown), 
                new NameFuncPair("GetKeyUp", UniLuaHelper.UnityClasses.Input.GetKeyUp), 
                new NameFuncPair("GetMouseButton", GetMouseButton), 
                new NameFuncPair("GetMouseButtonDown", GetMouseButtonDown), 
                new NameFuncPair("GetMouseButtonUp", GetMouseButtonUp), 
            };
            lua.L_NewLib(lib);

            lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
            lua.SetMetaTable(-2);
            
            lua.PushValue(-1);
            lua.SetField(-2, "__index");

            UniLuaHelper.Utility.SetBindTable(lua, "UniLuaHelper.UnityClasses.Input");
            
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'GetAxis'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int GetAxis(ILuaState lua)
        {
            string arg_0 = lua.ToString(1);
            lua.SetTop(0);

            float ret = UniLuaHelper.UnityClasses.Input.GetAxis(arg_0);

            lua.PushNumber(ret);
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'GetAxisRaw'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int GetAxisRaw(ILuaState lua)
        {
            string arg_0 = lua.ToString(1);
            lua.SetTop(0);

            float ret = UniLuaHelper.UnityClasses.Input.GetAxisRaw(arg_0);

            lua.PushNumber(ret);
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'GetButton'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int GetButton(ILuaState lua)
        {
            string arg_0 = lua.ToString(1);
            lua.SetTop(0);

            bool ret = UniLuaHelper.UnityClasses.Input.GetButton(arg_0);

            lua.PushBoolean(ret);
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'GetButtonDown'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int GetButtonDown(ILuaState lua)
        {
            string arg_0 = lua.ToString(1);
            lua.SetTop(0);

            bool ret = UniLuaHelper.UnityClasses.Input.GetButtonDown(arg_0);

            lua.PushBoolean(ret);
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'GetButtonUp'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int GetButtonUp(ILuaState lua)
        {
            string arg_0 = lua.ToString(1);
            lua.SetTop(0);

            bool ret = UniLuaHelper.UnityClasses.Input.GetButtonUp(arg_0);

            lua.PushBoolean(ret);
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'GetMouseButton'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int GetMouseButton(ILuaState lua)
        {
            int arg_0 = lua.ToInteger(1);
            lua.SetTop(0);

            bool ret = UniLuaHelper.UnityClasses.Input.GetMouseButton(arg_0);

            lua.PushBoolean(ret);
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'GetMouseButtonDown'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int GetMouseButtonDown(ILuaState lua)
        {
            int arg_0 = lua.ToInteger(1);
            lua.SetTop(0);

            bool ret = UniLuaHelper.UnityClasses.Input.GetMouseButtonDown(arg_0);

            lua.PushBoolean(ret);
            return 1;
        }

        /// <summary>
        /// Realize Lua Interface 'GetMouseButtonUp'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int GetMouseButtonUp(ILuaState lua)
        {
            int arg_0 = lua.ToInteger(1);
            lua.SetTop(0);

            bool ret = UniLuaHelper.UnityClasses.Input.GetMouseButtonUp(arg_0);

            lua.PushBoolean(ret);
            return 1;
        }
    }
}
#endif
