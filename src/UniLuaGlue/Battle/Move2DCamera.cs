/*
 * Gives Lua scripts control of the battle camera as "Battle.Move2DCamera". OpenLib registers
 * wrappers that each need the wrapper table as self; they take the ellania.Battle.Lua.Move2DCamera
 * from its "_this" field and forward to it. PositionTo, ZoomTo, To and ToDefault start motions and
 * return nothing, the two Calculate functions convert between zoom and view size, and the rest
 * report state. Of the state functions, only position_limit can also be written.
 * GameSystem.GetCamera pushes an instance under the class name bound here.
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
    /// Exposes ellania.Battle.Lua.Move2DCamera to Lua as "Battle.Move2DCamera"; every function is
    /// an instance method needing the wrapper table with "_this" first.
    /// </summary>
    public class Move2DCamera : UniLuaBinder.BindInterface
    {
        private const string kLibName = "Battle.Move2DCamera";

        public Move2DCamera() {
        }

        public void LoadTo(ILuaState lua) {
            // The false argument keeps L_RequireF from setting a global of this name.
            lua.L_RequireF(kLibName, OpenLib, false);
            Utility.RegisterLib(lua, kLibName);
        }

        public static int OpenLib(ILuaState lua) {
            // Empties the stack so the new library table and the registry metatable sit at -2 and
            // -1 for the calls below.
            lua.SetTop(0);
            NameFuncPair[] funcs = {
                new NameFuncPair("PositionTo", PositionTo),
                new NameFuncPair("ZoomTo", ZoomTo),
                new NameFuncPair("To", To),
                new NameFuncPair("ToDefault", ToDefault),
                new NameFuncPair("CalculateZoomByViewSize", CalculateZoomByViewSize),
                new NameFuncPair("CalculateViewSizeByZoom", CalculateViewSizeByZoom),
                new NameFuncPair("position", position),
                new NameFuncPair("zoom", zoom),
                new NameFuncPair("is_moving", is_moving),
                new NameFuncPair("elapsed_time", elapsed_time),
                new NameFuncPair("move_time", move_time),
                new NameFuncPair("position_limit", position_limit)

            };

            lua.L_NewLib(funcs);

            // The shared default metatable is read from the Lua registry and attached, and the
            // library made its own __index so instances resolve these functions.
            lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
            lua.SetMetaTable(-2);
            lua.PushValue(-1);
            lua.SetField(-2, "__index");


            Utility.SetBindTable(lua, "ellania.Battle.Lua.Move2DCamera");

            return 1;
        }

        private static int PositionTo(ILuaState lua) {
            // Every wrapper starts with this self check. A dot call such as Move2DCamera.ZoomTo(1,
            // 0.5) puts a number at index 1 and raises a Lua error.
            if(!lua.IsTable(1)) {
                return lua.L_Error("PositionTo() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.Move2DCamera _this = lua.ToObject(-1) as ellania.Battle.Lua.Move2DCamera;
            // Popping "_this" keeps the caller's arguments at their original indices: the target
            // at 2 and the duration at 3.
            lua.Pop(1);

            // The target is read as a Vector2, unlike To, which reads a Vector3 at the same index.
            UnityEngine.Vector2 arg1 = UniLuaHelper.UnityClasses.Convert.Vector2.Get(lua, 2);
            float arg2 = (float)lua.ToNumber(3);

            lua.SetTop(0);
            _this.PositionTo(arg1, arg2);

            return 0;
        }

        private static int ZoomTo(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("ZoomTo() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.Move2DCamera _this = lua.ToObject(-1) as ellania.Battle.Lua.Move2DCamera;
            lua.Pop(1);

            float arg1 = (float)lua.ToNumber(2);
            // A missing zoom target or duration reads as 0, because ToNumber turns nil into 0.
            float arg2 = (float)lua.ToNumber(3);

            lua.SetTop(0);
            _this.ZoomTo(arg1, arg2);

            return 0;
        }

        private static int To(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("To() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.Move2DCamera _this = lua.ToObject(-1) as ellania.Battle.Lua.Move2DCamera;
            lua.Pop(1);

            // To takes a Vector3 at index 2, followed by numbers at 3 and 4; either number is 0
            // when omitted.
            UnityEngine.Vector3 arg1 = UniLuaHelper.UnityClasses.Convert.Vector3.Get(lua, 2);
            float arg2 = (float)lua.ToNumber(3);
            float arg3 = (float)lua.ToNumber(4);

            lua.SetTop(0);
            _this.To(arg1, arg2, arg3);

            return 0;
        }

        private static int ToDefault(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("ToDefault() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.Move2DCamera _this = lua.ToObject(-1) as ellania.Battle.Lua.Move2DCamera;
            lua.Pop(1);

            // ToDefault reads only one number after self.
            float arg1 = (float)lua.ToNumber(2);

            lua.SetTop(0);
            _this.ToDefault(arg1);

            return 0;
        }

        private static int CalculateZoomByViewSize(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("CalculateZoomByViewSize() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.Move2DCamera _this = lua.ToObject(-1) as ellania.Battle.Lua.Move2DCamera;
            lua.Pop(1);

            UnityEngine.Vector2 arg1 = UniLuaHelper.UnityClasses.Convert.Vector2.Get(lua, 2);

            lua.SetTop(0);
            // The argument was read before SetTop(0) cleared the stack, so the pushed float is the
            // sole value on the stack and the single return value.
            float r = _this.CalculateZoomByViewSize(arg1);

            lua.PushNumber(r);
            return 1;
        }

        private static int CalculateViewSizeByZoom(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("CalculateViewSizeByZoom() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.Move2DCamera _this = lua.ToObject(-1) as ellania.Battle.Lua.Move2DCamera;
            lua.Pop(1);

            float arg1 = (float)lua.ToNumber(2);

            lua.SetTop(0);
            UnityEngine.Vector2 r = _this.CalculateViewSizeByZoom(arg1);

            // Pushed with the Vector2 converter whose Get reads the Vector2 arguments in
            // PositionTo and CalculateZoomByViewSize.
            UniLuaHelper.UnityClasses.Convert.Vector2.Push(lua, r);
            return 1;
        }

        private static int position(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("position() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.Move2DCamera _this = lua.ToObject(-1) as ellania.Battle.Lua.Move2DCamera;
            lua.Pop(1);

            // position, zoom, is_moving, elapsed_time and move_time are read-only: they have no
            // setter branch and ignore extra arguments.
            UnityEngine.Vector2 r = _this.position;
            lua.SetTop(0);
            UniLuaHelper.UnityClasses.Convert.Vector2.Push(lua, r);
            return 1;
        }

        private static int zoom(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("zoom() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.Move2DCamera _this = lua.ToObject(-1) as ellania.Battle.Lua.Move2DCamera;
            lua.Pop(1);

            float r = _this.zoom;
            lua.SetTop(0);
            lua.PushNumber(r);
            return 1;
        }

        private static int is_moving(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("is_moving() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.Move2DCamera _this = lua.ToObject(-1) as ellania.Battle.Lua.Move2DCamera;
            lua.Pop(1);

            bool r = _this.is_moving;
            lua.SetTop(0);
            lua.PushBoolean(r);
            return 1;
        }

        private static int elapsed_time(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("elapsed_time() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.Move2DCamera _this = lua.ToObject(-1) as ellania.Battle.Lua.Move2DCamera;
            lua.Pop(1);

            float r = _this.elapsed_time;
            lua.SetTop(0);
            lua.PushNumber(r);
            return 1;
        }

        private static int move_time(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("move_time() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.Move2DCamera _this = lua.ToObject(-1) as ellania.Battle.Lua.Move2DCamera;
            lua.Pop(1);

            float r = _this.move_time;
            lua.SetTop(0);
            lua.PushNumber(r);
            return 1;
        }

        private static int position_limit(ILuaState lua) {
            if(!lua.IsTable(1)) {
                return lua.L_Error("position_limit() is not static.");
            }

            lua.GetField(1, "_this");
            ellania.Battle.Lua.Move2DCamera _this = lua.ToObject(-1) as ellania.Battle.Lua.Move2DCamera;
            lua.Pop(1);

            // Acts as a getter for cam:position_limit() and as a setter when any second argument
            // is present. So cam:position_limit(nil) sets false.
            if(lua.GetTop() < 2) {
                bool r = _this.position_limit;
                lua.SetTop(0);
                lua.PushBoolean(r);
                return 1;
            }

            bool arg0 = lua.ToBoolean(2);
            _this.position_limit = arg0;

            // Keeps only the self table, so the setter returns the camera wrapper and allows
            // chaining, e.g. cam:position_limit(true):ZoomTo(2, 1).
            lua.SetTop(1);
            return 1;
        }


    }

}
