#if ENABLE_UNILUA
using UniLua;

namespace UniLuaGlue.UnityClasses
{
    public class Quaternion : UniLuaBinder.BindInterface
    {
        private const string kLibName = "UnityClasses.Quaternion";

        /// <summary>
        /// Constructor.
        /// </summary>
        public Quaternion()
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
                new NameFuncPair("Angle", UniLuaHelper.UnityClasses.Quaternion.Angle), 
                new NameFuncPair("AngleAxis", UniLuaHelper.UnityClasses.Quaternion.AngleAxis), 
                new NameFuncPair("Dot", UniLuaHelper.UnityClasses.Quaternion.Dot), 
                new NameFuncPair("Euler", UniLuaHelper.UnityClasses.Quaternion.Euler), 
                new NameFuncPair("LookRotation", UniLuaHelper.UnityClasses.Quaternion.LookRotation), 
                new NameFuncPair("Slerp", UniLuaHelper.UnityClasses.Quaternion.Slerp), 
                new NameFuncPair("MultiQuaternion", UniLuaHelper.UnityClasses.Quaternion.MultiQuaternion), 
                new NameFuncPair("MultiVector3", UniLuaHelper.UnityClasses.Quaternion.MultiVector3), 
            };
            lua.L_NewLib(lib);

            lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
            lua.SetMetaTable(-2);
            
            lua.PushValue(-1);
            lua.SetField(-2, "__index");

            UniLuaHelper.Utility.SetBindTable(lua, "UniLuaHelper.UnityClasses.Quaternion");
            
            return 1;
        }
    }
}
#endif
