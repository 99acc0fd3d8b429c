/*
 * Lets Lua scripts drive a battle fade object under the library name "Battle.FadeObject". LoadTo
 * requires the library through OpenLib, which builds a table of C# wrappers. Create is the only
 * wrapper that needs no instance. Every other wrapper takes the ellania.Battle.Lua.FadeObject from
 * the "_this" field of its first argument, forwards the remaining Lua arguments to it and pushes
 * any result. Scripts therefore call Create first and then use colon syntax on the returned
 * wrapper, e.g. obj:AlphaTo(0, 1).
 */
using System;
using UniLua;
using UniLuaHelper;
using UniLuaHelper.UnityClasses;
using ellania.Battle.Lua;

namespace UniLuaGlue.Battle
{
    using Utility = UniLuaHelper.Utility;
    /// <summary>
    /// Exposes ellania.Battle.Lua.FadeObject to Lua as the library "Battle.FadeObject"; instance
    /// methods expect the wrapper table, holding the object under "_this", as their first argument.
    /// </summary>
    public class FadeObject : UniLuaBinder.BindInterface
    {
        private const string kLibName = "Battle.FadeObject";

        public FadeObject() {
        }

        public void LoadTo(ILuaState lua) {
            // Because the last argument is false, L_RequireF sets no global of this name; it only
            // stores the table that OpenLib returns as the loaded module.
            lua.L_RequireF(kLibName, OpenLib, false);
            Utility.RegisterLib(lua, kLibName);
        }

        public static int OpenLib(ILuaState lua) {
            // Empties the stack so the library table lands at -1 after L_NewLib and at -2 once the
            // metatable is pushed.
            lua.SetTop(0);
            NameFuncPair[] funcs = {
                new NameFuncPair("ColorTo", ColorTo),
                new NameFuncPair("AlphaTo", AlphaTo),
                new NameFuncPair("Destroy", Destroy),
                new NameFuncPair("Create", Create),
                new NameFuncPair("color", color),
                new NameFuncPair("alpha", alpha),
                new NameFuncPair("is_fading", is_fading)

            };

            lua.L_NewLib(funcs);

            // This reads the shared default metatable stored in the Lua registry.
            lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
            lua.SetMetaTable(-2);
            // SetField pops this copy, so the original library table stays on top for the return.
            lua.PushValue(-1);
            lua.SetField(-2, "__index");


            Utility.SetBindTable(lua, "ellania.Battle.Lua.FadeObject");

            return 1;
        }

        private static int ColorTo(ILuaState lua) {
            // A call made with a dot instead of a colon, e.g. FadeObject.ColorTo(c, 1), puts a
            // non-table at index 1 and raises a Lua error here.
            if(!lua.IsTable(1)) {
                return lua.L_Error("ColorTo() is not static.");
            }

            lua.GetField(1, "_this");
            // The as cast gives null if "_this" is missing or holds another type, so the call
            // below needs a wrapper made by this binding.
            ellania.Battle.Lua.FadeObject _this = lua.ToObject(-1) as ellania.Battle.Lua.FadeObject;
            // Popping "_this" keeps the Lua arguments at their original indices, 2 and 3.
            lua.Pop(1);

            UnityEngine.Color arg1 = UniLuaHelper.UnityClasses.Convert.Color.Get(lua, 2);
            // Arguments must be read before SetTop(0) discards them. ToNumber turns a missing
            // duration into 0.
            float arg2 = (float)lua.ToNumber(3);

            lua.SetTop(0);
            _this.ColorTo(arg1, arg2);

            return 0;
        }

        private static int AlphaTo(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("AlphaTo() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.FadeObject _this = lua.ToObject(-1) as ellania.Battle.Lua.FadeObject;
            lua.Pop(1);

            float arg1 = (float)lua.ToNumber(2);
            float arg2 = (float)lua.ToNumber(3);

            lua.SetTop(0);
            _this.AlphaTo(arg1, arg2);

            return 0;
        }

        private static int Destroy(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("Destroy() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.FadeObject _this = lua.ToObject(-1) as ellania.Battle.Lua.FadeObject;
            lua.Pop(1);


            lua.SetTop(0);
            _this.Destroy();

            return 0;
        }

        private static int Create(ILuaState lua) {

            lua.SetTop(0);

            ellania.Battle.Lua.FadeObject r = ellania.Battle.Lua.FadeObject.Create();

            // Uses the same class name that OpenLib passes to SetBindTable.
            Utility.PushInstance(lua, "ellania.Battle.Lua.FadeObject", r);

            return 1;
        }

        private static int color(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("color() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.FadeObject _this = lua.ToObject(-1) as ellania.Battle.Lua.FadeObject;
            lua.Pop(1);

            // Called with only the wrapper, as in obj:color(), this reads the color. Any second
            // argument, even nil, takes the setter path.
            if(lua.GetTop() < 2) {
                UnityEngine.Color r = _this.color;
                lua.SetTop(0);
                UniLuaHelper.UnityClasses.Convert.Color.Push(lua, r);
                return 1;
            }

            UnityEngine.Color arg0 = UniLuaHelper.UnityClasses.Convert.Color.Get(lua, 2);
            _this.color = arg0;

            // Truncates the stack to the wrapper table and returns it, so setters chain, e.g.
            // obj:alpha(0.5):ColorTo(c, 1).
            lua.SetTop(1);
            return 1;
        }

        private static int alpha(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("alpha() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.FadeObject _this = lua.ToObject(-1) as ellania.Battle.Lua.FadeObject;
            lua.Pop(1);

            // Works like color: obj:alpha() returns the current value, while obj:alpha(nil) sets 0
            // because ToNumber reads nil as 0.
            if(lua.GetTop() < 2) {
                float r = _this.alpha;
                lua.SetTop(0);
                lua.PushNumber(r);
                return 1;
            }

            float arg0 = (float)lua.ToNumber(2);
            _this.alpha = arg0;

            lua.SetTop(1);
            return 1;
        }

        private static int is_fading(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("is_fading() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.FadeObject _this = lua.ToObject(-1) as ellania.Battle.Lua.FadeObject;
            lua.Pop(1);

            bool r = _this.is_fading;
            lua.SetTop(0);
            lua.PushBoolean(r);
            return 1;
        }


    }

}
