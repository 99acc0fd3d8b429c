using System;
using UnityEngine;
using UniLua;

namespace UniLuaHelper
{
    /// <summary>
    /// Lua function.
    /// </summary>
    public class LuaFunction : LuaReference
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public LuaFunction()
        {
        }

        /// <summary>
        /// Returns null on success, or the error message. returns holds return_count values, or all
        /// of them when it is negative. PushReference leaves the LuaTableRef table below the
        /// function, so the saved top is restored here to remove it too.
        /// </summary>
        public string Call(out object[] returns, int return_count, params object[] arguments)
        {
            int restore_top = lua.GetTop();
            PushReference();
            PushArguments(lua, arguments);
            string error = CallFromStack(lua, out returns, return_count, arguments.Length);
            lua.SetTop(restore_top);
            return error;
        }

        /// <summary>
        /// Get function from global.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        /// <param name="path">Path of function.</param>
        public static LuaFunction GetFunctionFromGlobal(ILuaState lua, string path)
        {
            LuaFunction ret = null;
            int restore_top = lua.GetTop();

            lua.GetField(LuaDef.LUA_REGISTRYINDEX, "LuaTableRef");
            LuaTable.GetValueFromGlobal(lua, path);
            // Only a function is kept as a reference. Any other value, including nil for a missing
            // path, returns null.
            if (lua.IsFunction(-1))
            {
                // pull function
                ret = new LuaFunction();
                ret.PullReference(lua);
            }

            // Restoring the saved top discards whatever the lookup left on the stack.
            lua.SetTop(restore_top);
            return ret;
        }

        /// <summary>
        /// Pull the function from the top of the stack.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        /// <returns>Lua function. If could not get, return null.</returns>
        public static LuaFunction Pull(ILuaState lua)
        {
            LuaFunction ret = null;
            // Either way the top value is consumed: a function is moved into the reference table,
            // anything else is popped.
            if (lua.IsFunction(-1))
            {
                ret = new LuaFunction();
                ret.PullReference(lua);
            }
            else
            {
                Debug.LogError("UniLuaHelper.LuaFunction.Pull() error: Lua stack top is not function.");
                lua.Pop(1);
            }
            return ret;
        }
        
        /// <summary>
        /// Call the function of the global variable.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        /// <param name="path">Path of function.</param>
        /// <param name="returns">Return value of the function.</param>
        /// <param name="return_count">Number of returned.</param>
        /// <param name="arguments">Arguments of the function.</param>
        /// <returns>Nill (if succeeded), error message (if failed).</returns>
        public static string CallFromGlobal(ILuaState lua, string path, out object[] returns, int return_count, params object[] arguments)
        {
            int restore_top = lua.GetTop();
            LuaTable.GetValueFromGlobal(lua, path);
            if (lua.IsFunction(-1))
            {
                PushArguments(lua, arguments);
                string error = CallFromStack(lua, out returns, return_count, arguments.Length);
                lua.SetTop(restore_top);
                return error;
            }
            else
            {
                // error
                lua.SetTop(restore_top);
                // Callers get a null array on every failure path, including a failed call.
                returns = null;
                return "UniLuaHelper.LuaFunction.CallFromGlobal() error: " + path + " is not function.";
            }
        }

        /// <summary>
        /// Push arguments on to the stack.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        /// <param name="arguments">Arguments of the function.</param>
        public static void PushArguments(ILuaState lua, object[] arguments)
        {
            int arg_count = arguments.Length;
            for (int i = 0; i < arg_count; i++)
            {
                // Each argument is converted by its runtime type. A null arguments array throws.
                Utility.PushObject(lua, arguments[i]);
            }
        }
        
        /// <summary>
        /// Call the Lua function on the stack.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        /// <param name="returns">Return value of the function.</param>
        /// <param name="return_count">Number of returned.</param>
        /// <param name="argument_count">Number of arguments of the function.</param>
        /// <returns>Nill (if succeeded), error message (if failed).</returns>
        public static string CallFromStack(ILuaState lua, out object[] returns, int return_count, int argument_count)
        {
            // This is the slot just below the function. Example: top 5 with 2 arguments puts the
            // function at 3, so function_index is 2 and results start at 3.
            int function_index = lua.GetTop() - (1 + argument_count);
            if (return_count < 0)
            {
                return_count = LuaDef.LUA_MULTRET;
            }

            string error = CallFromStack(lua, return_count, argument_count);
            if (error != null)
            {
                // error
                returns = null;
                return error;
            }

            if (return_count == LuaDef.LUA_MULTRET)
            {
                // Counts every result from function_index + 1 up to the new top.
                return_count = lua.GetTop() - function_index;
            }

            returns = new object[return_count];
            for (int i = 0; i < return_count; i++)
            {
                // Values are converted before the stack is cut, while they are still reachable.
                returns[i] = Utility.ToObject(lua, function_index + 1 + i);
            }
            
            // Drops the results. Slots from function_index down are left to the caller.
            lua.SetTop(function_index);
            return null;
        }

        /// <summary>
        /// Call the Lua function on the stack.
        /// </summary>
        /// <return>Nill (if succeeded), error message (if failed).</return>
        public static string CallFromStack(ILuaState lua, int return_count, int argument_count)
        {
            try
            {
                // Error handler index 0 means no message handler, so the error string carries no
                // traceback. On failure the error object is left on top of the stack.
                ThreadStatus status = lua.PCall(argument_count, return_count, 0);
                if (status != ThreadStatus.LUA_OK)
                {
                    return lua.ToString(-1);
                }
            }
            catch (Exception ex)
            {
                // C# exceptions raised during the call are reported the same way as Lua errors, as
                // a message.
                return ex.Message;
            }

            return null;
        }
    }
}
