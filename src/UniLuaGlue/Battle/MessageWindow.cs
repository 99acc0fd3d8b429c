/*
 * Binds the battle message window to Lua as "Battle.MessageWindow", using the same load path as
 * the other battle bindings. OpenLib registers three instance wrappers. Each takes the
 * ellania.Battle.Lua.MessageWindow from the first argument's "_this" field, then forwards the
 * rest. GetInstance is the only one that hands a different object back to Lua.
 */
using UniLua;
using UniLuaHelper;
using UniLuaHelper.UnityClasses;
using ellania.Battle.Lua;

namespace UniLuaGlue.Battle
{
    using Utility = UniLuaHelper.Utility;
    /// <summary>
    /// Exposes ellania.Battle.Lua.MessageWindow to Lua as "Battle.MessageWindow"; each method
    /// needs the wrapper table with "_this" as its first argument.
    /// </summary>
    public class MessageWindow : UniLuaBinder.BindInterface
    {
        private const string kLibName = "Battle.MessageWindow";

        public MessageWindow() {
        }

        public void LoadTo(ILuaState lua) {
            lua.L_RequireF(kLibName, OpenLib, false);
            Utility.RegisterLib(lua, kLibName);
        }

        public static int OpenLib(ILuaState lua) {
            lua.SetTop(0);
            NameFuncPair[] funcs = {
                new NameFuncPair("SetMessage", SetMessage),
                new NameFuncPair("SetActive", SetActive),
                new NameFuncPair("GetInstance", GetInstance)

            };

            lua.L_NewLib(funcs);

            // The library gets the default bound-class metatable from the Lua registry and
            // serves as its own __index.
            lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
            lua.SetMetaTable(-2);
            lua.PushValue(-1);
            lua.SetField(-2, "__index");


            Utility.SetBindTable(lua, "ellania.Battle.Lua.MessageWindow");

            return 1;
        }

        private static int SetMessage(ILuaState lua) {
            // Rejects dot calls such as MessageWindow.SetMessage("hi", 1), where index 1 is not
            // the wrapper table.
            if(!lua.IsTable(1)) {
                return lua.L_Error("SetMessage() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.MessageWindow _this = lua.ToObject(-1) as ellania.Battle.Lua.MessageWindow;
            lua.Pop(1);

            // Text comes from index 2 and the integer from index 3. A nil text arrives as null and
            // a missing integer as 0.
            string arg1 = lua.ToString(2);
            int arg2 = lua.ToInteger(3);

            lua.SetTop(0);
            _this.SetMessage(arg1, arg2);

            return 0;
        }

        private static int SetActive(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("SetActive() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.MessageWindow _this = lua.ToObject(-1) as ellania.Battle.Lua.MessageWindow;
            lua.Pop(1);

            // Only nil and false read as false, so window:SetActive() with no argument passes
            // false.
            bool arg1 = lua.ToBoolean(2);

            lua.SetTop(0);
            _this.SetActive(arg1);

            return 0;
        }

        /// <summary>
        /// Returns the wrapped ellania.Battle.MessageWindow behind this Lua-side object, not the
        /// Lua wrapper itself.
        /// </summary>
        private static int GetInstance(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("GetInstance() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.MessageWindow _this = lua.ToObject(-1) as ellania.Battle.Lua.MessageWindow;
            lua.Pop(1);


            lua.SetTop(0);
            ellania.Battle.MessageWindow r = _this.GetInstance();

            // This type name differs from the one OpenLib binds, ellania.Battle.Lua.MessageWindow.
            Utility.PushInstance(lua, "ellania.Battle.MessageWindow", r);

            return 1;
        }


    }

}
