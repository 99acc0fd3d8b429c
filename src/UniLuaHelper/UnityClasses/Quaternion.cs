/*
 * Gives Lua the static quaternion math of Unity. Each function converts its stack arguments with
 * Convert.Quaternion or Convert.Vector3, clears the stack, then pushes exactly one result, either
 * a number, a quaternion or a vector. The two multiply functions are the operator forms, one for
 * quaternion times quaternion and one for quaternion times vector.
 */
using System;
using UnityEngine;
using UniLua;
using Convert = UniLuaHelper.UnityClasses.Convert;

namespace UniLuaHelper.UnityClasses
{
	[UniLuaBinder.Class("UnityClasses.Quaternion")]
	public class Quaternion
	{
		public static int Angle(ILuaState lua)
		{
			var a = Convert.Quaternion.Get(lua, 1);
			var b = Convert.Quaternion.Get(lua, 2);
			lua.SetTop(0);
			lua.PushNumber(UnityEngine.Quaternion.Angle(a, b));
			return 1;
		}

		public static int AngleAxis(ILuaState lua)
		{
			var angle = (float)lua.ToNumber(1);
			var axis = Convert.Vector3.Get(lua, 2);
			lua.SetTop(0);
			Convert.Quaternion.Push(lua, UnityEngine.Quaternion.AngleAxis(angle, axis));
			return 1;
		}

		public static int Dot(ILuaState lua)
		{
			var a = Convert.Quaternion.Get(lua, 1);
			var b = Convert.Quaternion.Get(lua, 2);
			lua.SetTop(0);
			lua.PushNumber(UnityEngine.Quaternion.Dot(a, b));
			return 1;
		}

		/// <summary>
		/// With a table in slot 1 it is read as a Vector3. Otherwise up to three numbers are read,
		/// counting by stack size, so missing trailing angles are zero. For example, Euler(30)
		/// gives the rotation for (30, 0, 0).
		/// </summary>
		public static int Euler(ILuaState lua)
		{
			UnityEngine.Quaternion ret;
			
			if (lua.IsTable(1)) { // euler(Vector3.)
				ret = UnityEngine.Quaternion.Euler(Convert.Vector3.Get(lua, 1));
			} else {
				// must be called Quaternion.Euler(x, y, z) style.
				// lua can push number arguments but value is nil.
				// So LuaState.ToNumber(x) return 0.0 if the number value is nil.
				// There is no other choice.
				float x = 0f, y = 0f, z = 0f;
				if (lua.GetTop() >= 1) {
					x = (float)lua.ToNumber(1);
					if (lua.GetTop() >= 2) {
						y = (float)lua.ToNumber(2);
						if (lua.GetTop() >= 3) {
							z = (float)lua.ToNumber(3);
						}
					}
				}
				ret = UnityEngine.Quaternion.Euler(x, y, z);
			}
			
			lua.SetTop(0);
			Convert.Quaternion.Push(lua, ret);
			return 1;
		}

		public static int LookRotation(ILuaState lua)
		{
			UnityEngine.Quaternion ret;
			var forward = Convert.Vector3.Get(lua, 1);
			// One argument uses Unity's default up direction. A second argument is read as the
			// upwards vector.
			if (lua.GetTop() <= 1) { // lookRotation(Vector3.)
				ret = UnityEngine.Quaternion.LookRotation(forward);
			} else { // lookRotation(forward, upwards)
				var upwards = Convert.Vector3.Get(lua, 2);
				ret = UnityEngine.Quaternion.LookRotation(forward, upwards);
			}
			
			lua.SetTop(0);
			Convert.Quaternion.Push(lua, ret);
			return 1;

		}

		public static int Slerp(ILuaState lua)
		{
			var a = Convert.Quaternion.Get(lua, 1);
			var b = Convert.Quaternion.Get(lua, 2);
			var t = (float)lua.ToNumber(3);
			lua.SetTop(0);
			Convert.Quaternion.Push(lua, UnityEngine.Quaternion.Slerp(a, b, t));
			return 1;
		}
			
		/// <summary>
		/// Quaternion products are not commutative, so a * b generally differs from b * a. Argument
		/// order matters.
		/// </summary>
		public static int MultiQuaternion(ILuaState lua)
		{
			var a = Convert.Quaternion.Get(lua, 1);
			var b = Convert.Quaternion.Get(lua, 2);
			lua.SetTop(0);
			Convert.Quaternion.Push(lua, a * b);
			return 1;
		}

		/// <summary>
		/// Returns the vector in slot 2 rotated by the quaternion in slot 1.
		/// </summary>
		public static int MultiVector3(ILuaState lua)
		{
			var a = Convert.Quaternion.Get(lua, 1);
			var b = Convert.Vector3.Get(lua, 2);
			lua.SetTop(0);
			Convert.Vector3.Push(lua, a * b);
			return 1;
		}
	}
}
