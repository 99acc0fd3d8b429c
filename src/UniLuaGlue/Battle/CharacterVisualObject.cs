/*
 * Exposes a wrapped battle character visual object to Lua scripts as a library table of C#
 * functions. LoadTo registers the library through L_RequireF, which runs OpenLib to build the
 * function table, give it the shared default metatable and make it its own __index. Instance
 * functions expect the Lua object table as the first argument, the one passed by colon syntax, and
 * read the wrapped C# object from its _this field before calling through. Property functions act
 * as getters when only that table is passed and as setters when a second argument is present;
 * setters return the table so calls can chain.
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
    /// <summary>
    /// Holds no instance state; all Lua-facing functions are static and reach their target through
    /// the _this field of the table passed from Lua.
    /// </summary>
    public class CharacterVisualObject : BindInterface
    {
        /// <summary>
        /// Module name passed to both L_RequireF and Utility.RegisterLib, so both registrations use
        /// the same key.
        /// </summary>
        private const string kLibName = "Battle.CharacterVisualObject";
        public CharacterVisualObject()
        {
        }

        /// <summary>
        /// Passing false to L_RequireF keeps the library from being set as a global; the table is
        /// kept under kLibName among the loaded modules, and Utility.RegisterLib is then given the
        /// same name.
        /// </summary>
        public void LoadTo(ILuaState lua)
        {
            lua.L_RequireF(kLibName, OpenLib, false);
            Utility.RegisterLib(lua, kLibName);
        }

        
		public static int OpenLib(ILuaState lua)
        {
            // L_RequireF calls this with the module name on the stack; clearing it first leaves
            // the new library table as the only value when OpenLib returns.
            lua.SetTop(0);

            // Each Lua-visible name maps to the static wrapper of the same name below; the
            // lower-case entries are property accessors, the others method calls, and
            // CalculatePositionZByY is the one entry that does not check for an object table.
            NameFuncPair[] reg = new NameFuncPair[]{
                new NameFuncPair("FlipDirection", FlipDirection),
                new NameFuncPair("PlaySpriteAnimation", PlaySpriteAnimation),
                new NameFuncPair("IsPlayingSpriteAnimation", IsPlayingSpriteAnimation),
                new NameFuncPair("IsPlayingNotLoopSpriteAnimation", IsPlayingNotLoopSpriteAnimation),
                new NameFuncPair("PlayAnimation", PlayAnimation),
                new NameFuncPair("IsPlayingAnimation", IsPlayingAnimation),
                new NameFuncPair("SetShadowActive", SetShadowActive),
                new NameFuncPair("SetAfterimage", SetAfterimage),
                new NameFuncPair("ResetAfterimage", ResetAfterimage),
                new NameFuncPair("Destroy", Destroy),
                new NameFuncPair("CalculatePositionZByY", CalculatePositionZByY),
                new NameFuncPair("GetInstance", GetInstance),
                new NameFuncPair("local_position", local_position),
                new NameFuncPair("position", position),
                new NameFuncPair("position_2d", position_2d),
                new NameFuncPair("position_2d_z_offset", position_2d_z_offset),
                new NameFuncPair("local_rotation", local_rotation),
                new NameFuncPair("rotation", rotation),
                new NameFuncPair("local_scale", local_scale),
                new NameFuncPair("is_direction_right", is_direction_right),
                new NameFuncPair("is_direction_left", is_direction_left),
                new NameFuncPair("direction", direction),
                new NameFuncPair("height_from_ground", height_from_ground),
                new NameFuncPair("visual_position", visual_position),
                new NameFuncPair("color", color),
            };

            lua.L_NewLib(reg);

            //create methods table,
            lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
            // SetMetaTable pops the default metatable read from the registry and attaches it to
            // the library table, now at -2.
            lua.SetMetaTable(-2);
            // Duplicate the library table and store the copy as its own __index, so any object
            // table that uses this table as its metatable finds these functions by name.
            lua.PushValue(-1);
            lua.SetField(-2, "__index");

            // Called while the library table is still on top of the stack, with the full name of
            // the wrapped C# type.
            Utility.SetBindTable(lua, "ellania.Battle.Lua.CharacterVisualObject");
            
			// Returns the library table, which L_RequireF records under kLibName.
			return 1;
        }


        /// <summary>
        /// Wrapper pattern shared by every instance function below: check that argument 1 is a
        /// table, push its _this field, cast it to the wrapped type and pop it, then clear the
        /// stack before calling into C#.
        /// </summary>
        static int FlipDirection(ILuaState lua)
        {
            // A call with dot syntax and no table as the first argument reaches this branch and
            // raises a Lua error through L_Error.
            if (!lua.IsTable(1))
                return lua.L_Error("FlipDirection() is not static.");

            lua.GetField(1, "_this");
            // The as cast yields null rather than throwing when _this holds an object of another
            // type or is absent.
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
            // Clearing the stack before the call means nothing is left behind; FlipDirection
            // pushes no value and returns 0 results.
            lua.SetTop(0);
            _this.FlipDirection(); 

			return 0;
        }

        static int PlaySpriteAnimation(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("PlaySpriteAnimation() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
        
            // The animation name is argument 2, the first after the object table; any further
            // arguments are discarded by the SetTop(0) that follows.
            string arg0 = lua.ToString(2);
            lua.SetTop(0);
            _this.PlaySpriteAnimation(arg0); 

			return 0;
        }

        static int IsPlayingSpriteAnimation(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("IsPlayingSpriteAnimation() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
            lua.SetTop(0);
            bool result = _this.IsPlayingSpriteAnimation(); 

			// The boolean is pushed onto the emptied stack and returned as the single Lua result.
			lua.PushBoolean(result);
			return 1;
        }

        /// <summary>
        /// Same shape as IsPlayingSpriteAnimation: no arguments after the object table and one
        /// boolean result.
        /// </summary>
        static int IsPlayingNotLoopSpriteAnimation(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("IsPlayingNotLoopSpriteAnimation() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
            lua.SetTop(0);
            bool result = _this.IsPlayingNotLoopSpriteAnimation(); 

			lua.PushBoolean(result);
			return 1;
        }

        /// <summary>
        /// Takes the animation name from argument 2 like PlaySpriteAnimation, but forwards it to
        /// PlayAnimation on the wrapped object.
        /// </summary>
        static int PlayAnimation(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("PlayAnimation() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
        
            string arg0 = lua.ToString(2);
            lua.SetTop(0);
            _this.PlayAnimation(arg0); 

			return 0;
        }

        static int IsPlayingAnimation(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("IsPlayingAnimation() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
            lua.SetTop(0);
            bool result = _this.IsPlayingAnimation(); 

			lua.PushBoolean(result);
			return 1;
        }

        static int SetShadowActive(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("SetShadowActive() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
        
            // ToBoolean follows Lua truth rules: only nil and false give false, so
            // obj:SetShadowActive(0) passes true and obj:SetShadowActive() with no argument passes
            // false.
            bool arg0 = lua.ToBoolean(2);
            lua.SetTop(0);
            _this.SetShadowActive(arg0); 

			return 0;
        }

        static int SetAfterimage(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("SetAfterimage() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
        
            // Five arguments after the object table, read by position: 2 as an integer, 3 as a
            // number, 4 and 5 as colors through Convert.Color.Get, 6 as a number;
            // obj:SetAfterimage(3, 0.1, c1, c2, 0.5) passes 3, 0.1f, c1, c2 and 0.5f.
            int arg0 = lua.ToInteger(2);
            // Lua numbers are doubles, so the cast to float can lose precision.
            float arg1 = (float)lua.ToNumber(3);
            UnityEngine.Color arg2 = Convert.Color.Get(lua, 4);
            UnityEngine.Color arg3 = Convert.Color.Get(lua, 5);
            float arg4 = (float)lua.ToNumber(6);
            lua.SetTop(0);
            _this.SetAfterimage(arg0, arg1, arg2, arg3, arg4); 

			return 0;
        }

        static int ResetAfterimage(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("ResetAfterimage() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
            lua.SetTop(0);
            _this.ResetAfterimage(); 

			return 0;
        }

        /// <summary>
        /// Forwards to Destroy on the wrapped object; the Lua table and its _this field are not
        /// changed here.
        /// </summary>
        static int Destroy(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("Destroy() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
            lua.SetTop(0);
            _this.Destroy(); 

			return 0;
        }

        /// <summary>
        /// Static: no object table is checked, so call it with dot syntax on the library table;
        /// with colon syntax argument 1 would be the table instead of the number.
        /// </summary>
        static int CalculatePositionZByY(ILuaState lua)
        {
        
            float arg0 = (float)lua.ToNumber(1);
            lua.SetTop(0);
            float result = ellania.Battle.Lua.CharacterVisualObject.CalculatePositionZByY(arg0); 

			// The float result is widened back to a Lua number as the single result.
			lua.PushNumber(result);
			return 1;
        }

        /// <summary>
        /// Returns the underlying ellania.Battle.CharacterVisualObject, pushed by
        /// Utility.PushInstance together with its full type name.
        /// </summary>
        static int GetInstance(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("GetInstance() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
            lua.SetTop(0);
            ellania.Battle.CharacterVisualObject result = _this.GetInstance(); 

			Utility.PushInstance(lua, "ellania.Battle.CharacterVisualObject", result);
			return 1;
        }
    
        /// <summary>
        /// Accessor pattern shared by the properties below: with only the object table it returns
        /// the current value; with a second argument it converts and assigns it, then returns the
        /// object table, so obj:local_position(v):local_scale(s) chains.
        /// </summary>
        static int local_position(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("local_position() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
            
            // GetTop counts an explicit nil, so obj:local_position(nil) takes the setter path and
            // hands nil to Convert.Vector3.Get.
            if (lua.GetTop() < 2)
            {
                UnityEngine.Vector3 result = _this.local_position;
                lua.SetTop(0);
                Convert.Vector3.Push(lua, result);
                return 1;
            }
            
            UnityEngine.Vector3 newValue = Convert.Vector3.Get(lua, 2);
            _this.local_position = newValue;
            // SetTop(1) drops the new value and any extra arguments, leaving the object table as
            // the single return value.
            lua.SetTop(1);

            return 1;
        }
    
        /// <summary>
        /// Same getter and setter shape as local_position, reading and writing position on the
        /// wrapped object.
        /// </summary>
        static int position(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("position() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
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
        /// Uses Convert.Vector2 in both directions, so this accessor pushes and reads a Vector2
        /// rather than the Vector3 used by position.
        /// </summary>
        static int position_2d(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("position_2d() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
            
            if (lua.GetTop() < 2)
            {
                UnityEngine.Vector2 result = _this.position_2d;
                lua.SetTop(0);
                Convert.Vector2.Push(lua, result);
                return 1;
            }
            
            UnityEngine.Vector2 newValue = Convert.Vector2.Get(lua, 2);
            _this.position_2d = newValue;
            lua.SetTop(1);

            return 1;
        }
    
        /// <summary>
        /// Plain number in both directions; the setter narrows the Lua double to float.
        /// </summary>
        static int position_2d_z_offset(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("position_2d_z_offset() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
            
            if (lua.GetTop() < 2)
            {
                float result = _this.position_2d_z_offset;
                lua.SetTop(0);
                lua.PushNumber(result);
                return 1;
            }
            
            float newValue = (float)lua.ToNumber(2);
            _this.position_2d_z_offset = newValue;
            lua.SetTop(1);

            return 1;
        }
    
        /// <summary>
        /// Rotation values cross the boundary through Convert.Quaternion in both the getter and the
        /// setter.
        /// </summary>
        static int local_rotation(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("local_rotation() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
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
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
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
        /// Same shape as local_position, with the scale converted by Convert.Vector3.
        /// </summary>
        static int local_scale(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("local_scale() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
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
        /// Read-only: there is no setter branch, so extra arguments are ignored and the current
        /// value is returned on every call.
        /// </summary>
        static int is_direction_right(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("is_direction_right() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);

            {
                bool result = _this.is_direction_right;
                lua.SetTop(0);
                lua.PushBoolean(result);
                return 1;
            }
        }
    
        /// <summary>
        /// Read-only like is_direction_right.
        /// </summary>
        static int is_direction_left(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("is_direction_left() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);

            {
                bool result = _this.is_direction_left;
                lua.SetTop(0);
                lua.PushBoolean(result);
                return 1;
            }
        }
    
        /// <summary>
        /// Integer property: the getter pushes it with PushInteger and the setter reads argument 2
        /// through ToInteger.
        /// </summary>
        static int direction(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("direction() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
            
            if (lua.GetTop() < 2)
            {
                int result = _this.direction;
                lua.SetTop(0);
                lua.PushInteger(result);
                return 1;
            }
            
            int newValue = lua.ToInteger(2);
            _this.direction = newValue;
            lua.SetTop(1);

            return 1;
        }
    
        /// <summary>
        /// Float property with the same getter and setter shape as position_2d_z_offset.
        /// </summary>
        static int height_from_ground(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("height_from_ground() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
            
            if (lua.GetTop() < 2)
            {
                float result = _this.height_from_ground;
                lua.SetTop(0);
                lua.PushNumber(result);
                return 1;
            }
            
            float newValue = (float)lua.ToNumber(2);
            _this.height_from_ground = newValue;
            lua.SetTop(1);

            return 1;
        }
    
        /// <summary>
        /// Read-only Vector3 with no setter branch, so obj:visual_position(v) still returns the
        /// current value instead of the object table.
        /// </summary>
        static int visual_position(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("visual_position() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);

            {
                UnityEngine.Vector3 result = _this.visual_position;
                lua.SetTop(0);
                Convert.Vector3.Push(lua, result);
                return 1;
            }
        }
    
        /// <summary>
        /// Color property converted by Convert.Color, the same conversion SetAfterimage uses for
        /// its two color arguments.
        /// </summary>
        static int color(ILuaState lua)
        {
            if (!lua.IsTable(1))
                return lua.L_Error("color() is not static.");

            lua.GetField(1, "_this");
            ellania.Battle.Lua.CharacterVisualObject _this = lua.ToObject(-1) as ellania.Battle.Lua.CharacterVisualObject;
            lua.Pop(1);
            
            if (lua.GetTop() < 2)
            {
                UnityEngine.Color result = _this.color;
                lua.SetTop(0);
                Convert.Color.Push(lua, result);
                return 1;
            }
            
            UnityEngine.Color newValue = Convert.Color.Get(lua, 2);
            _this.color = newValue;
            lua.SetTop(1);

            return 1;
        }
    
    }
}
