/*
 * Exposes a wrapped battle effect object to Lua as a library table, built and registered like the
 * character visual object glue: OpenLib fills the table, attaches the default bind metatable,
 * makes the table its own __index and binds it to the wrapped type name. Instance functions read
 * the wrapped object from the _this field of the table passed as argument 1. Accessors return the
 * value when called with only that table and assign when given a second argument; parent only
 * assigns, and is_playing only reads.
 */
using System;
using UnityEngine;
using UniLua;
using UniLuaBinder;
using UniLuaHelper;
using Convert = UniLuaHelper.UnityClasses.Convert;

namespace UniLuaGlue.Battle
{
    using Utility = UniLuaHelper.Utility;
    public class EffectObject : BindInterface
    {
        /// <summary>
        /// Module name used for both L_RequireF and Utility.RegisterLib.
        /// </summary>
        private const string kLibName = "Battle.EffectObject";
        public EffectObject()
        {
        }

        public void LoadTo(ILuaState lua)
        {
            lua.L_RequireF(kLibName, OpenLib, false);
            Utility.RegisterLib(lua, kLibName);
        }

        
		public static int OpenLib(ILuaState lua)
        {
            lua.SetTop(0);

            // particle_scale is the one entry taken straight from the wrapped class
            // ellania.Battle.Lua.EffectObject rather than from a wrapper here, so it receives the
            // raw Lua state and handles its own arguments.
            NameFuncPair[] reg = new NameFuncPair[]{
                new NameFuncPair("particle_scale", ellania.Battle.Lua.EffectObject.particle_scale),
                new NameFuncPair("Stop", Stop),
                new NameFuncPair("GetInstance", GetInstance),
                new NameFuncPair("local_position", local_position),
                new NameFuncPair("position", position),
                new NameFuncPair("local_rotation", local_rotation),
                new NameFuncPair("rotation", rotation),
                new NameFuncPair("local_scale", local_scale),
                new NameFuncPair("parent", parent),
                new NameFuncPair("is_playing", is_playing),
            };

            lua.L_NewLib(reg);

            //create methods table,
            lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
            // Attaches the shared default metatable read from the registry to the new library
            // table; the next two lines then make the table its own __index.
            lua.SetMetaTable(-2);
            lua.PushValue(-1);
            lua.SetField(-2, "__index");

            Utility.SetBindTable(lua, "ellania.Battle.Lua.EffectObject");
            
			// Returns the library table for L_RequireF to record under kLibName.
			return 1;
        }


        /// <summary>
        /// Instance call with no arguments after the object table and no return values.
        /// </summary>
        static int Stop(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("Stop() is not static.");

            lua.GetField(1, "_this");
            // The cast yields null if _this holds an object of some other type.
            ellania.Battle.Lua.EffectObject _this = lua.ToObject(-1) as ellania.Battle.Lua.EffectObject;
            lua.Pop(1);
            lua.SetTop(0);
            _this.Stop(); 

			return 0;
        }

        /// <summary>
        /// Pushes the underlying ellania.Battle.EffectObject through Utility.PushInstance with its
        /// full type name, as one result.
        /// </summary>
        static int GetInstance(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("GetInstance() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.EffectObject _this = lua.ToObject(-1) as ellania.Battle.Lua.EffectObject;
            lua.Pop(1);
            lua.SetTop(0);
            ellania.Battle.EffectObject result = _this.GetInstance(); 

			Utility.PushInstance(lua, "ellania.Battle.EffectObject", result);
			return 1;
        }
    
        /// <summary>
        /// Getter when only the object table is passed, setter otherwise; the setter returns the
        /// object table so calls can chain, and an explicit nil still counts as a second argument.
        /// </summary>
        static int local_position(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("local_position() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.EffectObject _this = lua.ToObject(-1) as ellania.Battle.Lua.EffectObject;
            lua.Pop(1);
            
            if (lua.GetTop() < 2)
            {
                UnityEngine.Vector3 result = _this.local_position;
                lua.SetTop(0);
                Convert.Vector3.Push(lua, result);
                return 1;
            }
            
            UnityEngine.Vector3 newValue = Convert.Vector3.Get(lua, 2);
            _this.local_position = newValue;
            lua.SetTop(1);

            return 1;
        }
    
        static int position(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("position() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.EffectObject _this = lua.ToObject(-1) as ellania.Battle.Lua.EffectObject;
            lua.Pop(1);
            
            if (lua.GetTop() < 2)
            {
                UnityEngine.Vector3 result = _this.position;
                lua.SetTop(0);
                Convert.Vector3.Push(lua, result);
                return 1;
            }
            
            UnityEngine.Vector3 newValue = Convert.Vector3.Get(lua, 2);
            _this.position = newValue;
            lua.SetTop(1);

            return 1;
        }
    
        /// <summary>
        /// Quaternion property converted with Convert.Quaternion in both directions.
        /// </summary>
        static int local_rotation(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("local_rotation() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.EffectObject _this = lua.ToObject(-1) as ellania.Battle.Lua.EffectObject;
            lua.Pop(1);
            
            if (lua.GetTop() < 2)
            {
                UnityEngine.Quaternion result = _this.local_rotation;
                lua.SetTop(0);
                Convert.Quaternion.Push(lua, result);
                return 1;
            }
            
            UnityEngine.Quaternion newValue = Convert.Quaternion.Get(lua, 2);
            _this.local_rotation = newValue;
            lua.SetTop(1);

            return 1;
        }
    
        static int rotation(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("rotation() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.EffectObject _this = lua.ToObject(-1) as ellania.Battle.Lua.EffectObject;
            lua.Pop(1);
            
            if (lua.GetTop() < 2)
            {
                UnityEngine.Quaternion result = _this.rotation;
                lua.SetTop(0);
                Convert.Quaternion.Push(lua, result);
                return 1;
            }
            
            UnityEngine.Quaternion newValue = Convert.Quaternion.Get(lua, 2);
            _this.rotation = newValue;
            lua.SetTop(1);

            return 1;
        }
    
        /// <summary>
        /// Same getter and setter shape as local_position, with the scale converted by
        /// Convert.Vector3.
        /// </summary>
        static int local_scale(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("local_scale() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.EffectObject _this = lua.ToObject(-1) as ellania.Battle.Lua.EffectObject;
            lua.Pop(1);
            
            if (lua.GetTop() < 2)
            {
                UnityEngine.Vector3 result = _this.local_scale;
                lua.SetTop(0);
                Convert.Vector3.Push(lua, result);
                return 1;
            }
            
            UnityEngine.Vector3 newValue = Convert.Vector3.Get(lua, 2);
            _this.local_scale = newValue;
            lua.SetTop(1);

            return 1;
        }
    
        /// <summary>
        /// Setter only: there is no GetTop check, so every call converts argument 2 through
        /// Utility.ToObject, assigns it to parent and returns the object table; it cannot read the
        /// current parent.
        /// </summary>
        static int parent(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("parent() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.EffectObject _this = lua.ToObject(-1) as ellania.Battle.Lua.EffectObject;
            lua.Pop(1);
            
            {
                // Typed as object, so whatever Utility.ToObject produces is passed on without a
                // cast to a specific type.
                object newValue = Utility.ToObject(lua, 2);
                _this.parent = newValue;
                lua.SetTop(1);
                return 1;
            }
        }
    
        /// <summary>
        /// Read-only: pushes the current boolean on every call, ignoring any extra arguments.
        /// </summary>
        static int is_playing(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("is_playing() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.EffectObject _this = lua.ToObject(-1) as ellania.Battle.Lua.EffectObject;
            lua.Pop(1);

            {
                bool result = _this.is_playing;
                lua.SetTop(0);
                lua.PushBoolean(result);
                return 1;
            }
        }
    
    }
}
