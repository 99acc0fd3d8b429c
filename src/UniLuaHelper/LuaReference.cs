using System;
using UnityEngine;
using UniLua;

namespace UniLuaHelper
{
    /// <summary>
    /// Lua reference to object.
    /// </summary>
    public abstract class LuaReference : IDisposable
    {
        private ILuaState lua_;
        /// <summary>
        /// LUA_NOREF together with a null lua_ means no reference is held.
        /// </summary>
        private int reference_ = LuaDef.LUA_NOREF;

        /// <summary>
        /// Constructor.
        /// </summary>
        protected LuaReference()
        {
        }

        /// <summary>
        /// Get object of Lua state.
        /// </summary>
        public ILuaState lua
        {
            get { return lua_; }
        }

        /// <summary>
        /// Delete reference.
        /// </summary>
        public void Dispose()
        {
            if (lua_ != null)
            {
                // delete reference
                lua_.GetField(LuaDef.LUA_REGISTRYINDEX, "LuaTableRef");
                // References live in the "LuaTableRef" table in the registry, not in the registry
                // itself.
                lua_.L_Unref(-1, reference_);
                lua_.Pop(1);

                // Clearing lua_ makes repeated Dispose calls do nothing.
                lua_ = null;
                reference_ = LuaDef.LUA_NOREF;
            }
        }
        
        /// <summary>
        /// Push the referent on the stack.
        /// </summary>
        public void Push()
        {
            Push(lua_);
        }

        /// <summary>
        /// Push the referent on the stack.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        public void Push(ILuaState lua)
        {
            lua.GetField(LuaDef.LUA_REGISTRYINDEX, "LuaTableRef");
            lua.RawGetI(-1, reference_);
            // The net effect is one value pushed.
            lua.Remove(-2);
        }
        
        /// <summary>
        /// Push the referent on the stack.
        /// </summary>
        protected void PushReference()
        {
            lua_.GetField(LuaDef.LUA_REGISTRYINDEX, "LuaTableRef");
            // Leaves the LuaTableRef table below the value, so two values are pushed and the
            // caller must restore the top. Needs a prior PullReference, since lua_ is null
            // otherwise.
            lua_.RawGetI(-1, reference_);
        }

        /// <summary>
        /// Pull the object at the top of the stack and set it to a reference.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        protected void PullReference(ILuaState lua)
        {
            // Releases any earlier reference first, so pulling again never keeps a stale slot.
            Dispose();
            
            lua.GetField(LuaDef.LUA_REGISTRYINDEX, "LuaTableRef");
            lua.PushValue(-2);
            lua_ = lua;
            // L_Ref pops the copied value, and Pop(2) removes the table and the original,
            // consuming one value overall.
            reference_ = lua.L_Ref(-2);
            lua.Pop(2);
        }
    }
}
