/*
 * Wraps a UnityEngine.GameObject and its Transform so Lua scripts can read and change name, active
 * state, hierarchy and transform values, and look up or add components. Plain properties and
 * methods take and return C# values directly, while the static methods taking an ILuaState read
 * their own arguments from the stack and push their own results. For these, slot 1 holds the
 * wrapper instance, so "self" is recovered with Utility.GetInstance. Each one clears or trims the
 * stack before pushing, so only its declared results remain. Component lookups turn a Lua class
 * table back into a C# type through the registry's BindTable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLua;
using Convert = UniLuaHelper.UnityClasses.Convert;

namespace UniLuaHelper.UnityClasses
{
	[UniLuaBinder.Class("UnityClasses.GameObject")]
	public class GameObject
	{
		/// <summary>
		/// Set once in the constructor. Every transform-based member goes through transform_, which
		/// is cached from this object.
		/// </summary>
		private UnityEngine.GameObject instance_;
		private UnityEngine.Transform transform_;

		public GameObject(UnityEngine.GameObject instance)
		{
			instance_ = instance;
			transform_ = instance_.transform;
		}

		public string name
		{
			get
			{
				return instance_.name;
			}

			set
			{
				instance_.name = value;
			}
		}

		public void SetActive(bool active)
		{
			instance_.SetActive(active);
		}

		public void Destroy()
		{
			UnityEngine.Object.Destroy(instance_);
		}

		/// <summary>
		/// Expects (self, classTable). The stack is cut to those two and self is dropped, so the
		/// class table sits alone at slot 1 while the type name is resolved. Returns the component
		/// as a bound instance, or nil when the table is not bound, the name does not resolve to a
		/// Type, or the object has no such component.
		/// </summary>
		public static int GetComponent(ILuaState lua)
		{
			var self = Utility.GetInstance(lua, 1) as GameObject;
			if (self == null) {
				return lua.L_Error("GetComponent() is not static.");
			}
			var table = lua.ToObject(2) as LuaTable;
			lua.SetTop(2);
			lua.Remove(1);
			Component ret = null;
			string typeName = GetTypeNameFromBindTable(lua, table);
			if (typeName != null) {
				Type type = Type.GetType(typeName);
				if (type != null) {
					ret = self.instance_.GetComponent(type);
				}
			}
			if (ret != null) {
				// Builds the result from the class table still at slot 1, then removes that table
				// so only the pushed component is left as the single result.
				Utility.PushInstanceMetaTableFromStack(lua, 1, ret);
				lua.Remove(1);
			} else {
				lua.SetTop(0);
				lua.PushNil();
			}

			return 1;
		}

		/// <summary>
		/// Same stack handling as GetComponent. Unity's AddComponent creates and attaches a new
		/// component of the resolved type.
		/// </summary>
		public static int AddComponent(ILuaState lua)
		{
			var self = Utility.GetInstance(lua, 1) as GameObject;
			if (self == null) {
				return lua.L_Error("AddComponent() is not static.");
			}
			var table = lua.ToObject(2) as LuaTable;
			lua.SetTop(2);
			lua.Remove(1);
			Component ret = null;
			string typeName = GetTypeNameFromBindTable(lua, table);
			if (typeName != null) {
				Type type = Type.GetType(typeName);
				if (type != null) {
					ret = self.instance_.AddComponent(type);
				}
			}
			if (ret != null) {
				Utility.PushInstanceMetaTableFromStack(lua, 1, ret);
				lua.Remove(1);
			} else {
				lua.SetTop(0);
				lua.PushNil();
			}
			
			return 1;
		}

		// get type name from bind table at registry
		private static string GetTypeNameFromBindTable(ILuaState lua, LuaTable table)
		{
			string typeName = null;
			if (table != null) {
				lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindTable");
				lua.PushNil();
				// lua.Next pops the current key and pushes the next key and its value, so
				// [BindTable, key, value] is on top while the loop body runs.
				while (lua.Next(-2)) {
					if (lua.ToObject(-1) == table) {
						// Dropping the value leaves the key on top so it can be read as the type
						// name.
						lua.Pop(1);
						if (lua.IsString(-1)) {
							typeName = lua.ToString(-1);
						}
						break;
					}
					lua.Pop(1);
				}
				// After a match this pops the key and BindTable. When no entry matches, Next has
				// already popped the last key, so this also removes the item below BindTable. The
				// callers then take their nil path and clear the stack themselves.
				lua.Pop(2);
			}
			return typeName;
		}

		/// <summary>
		/// Takes an optional name from slot 1. When it is missing, nil or "", the object is created
		/// with Unity's default name. The stack is then cleared and the wrapper for the new scene
		/// object is pushed.
		/// </summary>
		public static int New(ILuaState lua)
		{
			string name = null;
			if (lua.GetTop() > 0) {
				name = lua.ToString(1);
			}
			lua.SetTop(0);
			UnityEngine.GameObject gameObject = null;
			if (string.IsNullOrEmpty(name)) {
				gameObject = new UnityEngine.GameObject();
			} else {
				gameObject = new UnityEngine.GameObject(name);
			}

			Utility.PushInstance(lua, typeof(GameObject), new GameObject(gameObject));

			return 1;
		}

		/// <summary>
		/// Two call forms share this entry point. On an instance, obj:Find(path) searches below
		/// this object's transform by path. Called statically, Find(name) does a scene-wide search.
		/// When nothing is found, or the arguments match neither form, it returns nil.
		/// </summary>
		public static int Find(ILuaState lua)
		{
			UnityEngine.GameObject gameObject = null;
			if (lua.IsTable(1)) {
				GameObject self = Utility.GetInstance(lua, 1) as GameObject;
				if (self != null && lua.IsString(2)) {
					string path = lua.ToString(2);
					var transform = self.transform_.Find(path);
					if (transform != null) {
						gameObject = transform.gameObject;
					}
				}
			} else if (lua.IsString(1)) {
				string name = lua.ToString(1);
				gameObject = UnityEngine.GameObject.Find(name);
			}
			lua.SetTop(0);
			if (gameObject != null) {
				Utility.PushInstance(lua, typeof(GameObject), new GameObject(gameObject));
			} else {
				lua.PushNil();
			}
			
			return 1;
		}

		public int childCount
		{
			get
			{
				return transform_.childCount;
			}
		}

		public UnityEngine.Vector3 eulerAngles
		{
			get
			{
				return transform_.eulerAngles;
			}

			set
			{
				transform_.eulerAngles = value;
			}
		}

		public UnityEngine.Vector3 localEulerAngles
		{
			get
			{
				return transform_.localEulerAngles;
			}

			set
			{
				transform_.localEulerAngles = value;
			}
		}

		public UnityEngine.Vector3 localPosition
		{
			get
			{
				return transform_.localPosition;
			}

			set
			{
				transform_.localPosition = value;
			}
		}

		public UnityEngine.Quaternion localRotation
		{
			get
			{
				return transform_.localRotation;
			}

			set
			{
				transform_.localRotation = value;
			}
		}

		public UnityEngine.Vector3 localScale
		{
			get
			{
				return transform_.localScale;
			}

			set
			{
				transform_.localScale = value;
			}
		}

		public UnityEngine.Vector3 lossyScale
		{
			get
			{
				return transform_.lossyScale;
			}
		}

		public GameObject parent
		{
			get
			{
				// Each read builds a new wrapper around the parent. A root object, with no parent,
				// yields null.
				return transform_.parent != null ? new GameObject(transform_.parent.gameObject) : null;
			}

			set
			{
				// Assigning null detaches the object to the scene root.
				transform_.parent = value != null ? value.transform_ : null;
			}
		}

		public UnityEngine.Vector3 position
		{
			get
			{
				return transform_.position;
			}

			set
			{
				transform_.position = value;
			}
		}

		public UnityEngine.Quaternion rotation
		{
			get
			{
				return transform_.rotation;
			}

			set
			{
				transform_.rotation = value;
			}
		}

		/// <summary>
		/// Enumerating a Transform yields its direct children only, in sibling order. Grandchildren
		/// are not included, and a leaf object gives an empty array.
		/// </summary>
		public GameObject[] GetChildren()
		{
			List<GameObject> childrenList = new List<GameObject>();
			foreach (Transform child in transform_) {
				childrenList.Add(new GameObject(child.gameObject));
			}
			return  childrenList.ToArray();
		}

		/// <summary>
		/// Call forms are (self, target) or (self, target, up). Here target is either a GameObject
		/// wrapper or a Vector3 world position, and up defaults to Vector3.up when slot 3 is absent
		/// or nil.
		/// </summary>
		public static int LookAt(ILuaState lua)
		{
			var self = Utility.GetInstance(lua, 1) as GameObject;
			if (self == null) {
				return lua.L_Error("LookAt() is not static.");
			}
			Vector3 upVector = Vector3.up;
			if (!lua.IsNoneOrNil(3)) {
				upVector = Convert.Vector3.Get(lua, 3);
			}
			// A wrapper is tried first. Anything that is not one is converted as a Vector3
			// position.
			var gameObject = Utility.GetInstance(lua, 2) as GameObject;
			if (gameObject != null) {
				self.transform_.LookAt(gameObject.transform_, upVector);
			} else {
				Vector3 worldPosition = Convert.Vector3.Get(lua, 2);
				self.transform_.LookAt(worldPosition, upVector);
			}

			lua.SetTop(0);
			
			return 0;
		}

        /// <summary>
        /// Parses the overloads listed in TranslateArgumentError. index tracks the next unread slot
        /// after the translation, which is either one Vector3 table or three numbers. For example,
        /// Translate(1, 2, 3, true) reads slots 2-4, leaves index at 5, and the true there selects
        /// world space.
        /// </summary>
        public static int Translate(ILuaState lua)
        {
            var self = Utility.GetInstance(lua, 1) as GameObject;
            if (self == null)
            {
                return lua.L_Error("Rotate() is not static.");
            }
            int index = 2;
            Vector3 translation;
            if (lua.IsTable (index)) {
                translation = Convert.Vector3.Get (lua, 2);
                index++;
            } else if (lua.Type (index) == LuaType.LUA_TNUMBER && lua.Type (index + 1) == LuaType.LUA_TNUMBER && lua.Type (index + 2) == LuaType.LUA_TNUMBER) {
                translation = new Vector3 ((float)lua.ToNumber (index), (float)lua.ToNumber (index + 1), (float)lua.ToNumber (index + 2));
                index += 3;
            } else {
                return TranslateArgumentError (lua);
            }
            Space relativeTo = Space.Self;
            GameObject relativeGameObject = null;
            // A boolean chooses World or Self. A table must be a GameObject wrapper, and the move
            // then happens in that object's local space. Any other value is ignored and Self space
            // is used.
            if (lua.Type (index) == LuaType.LUA_TBOOLEAN) {
                relativeTo = lua.ToBoolean (index) ? Space.World : Space.Self;
            } else if (lua.Type (index) == LuaType.LUA_TTABLE) {
                relativeGameObject = Utility.GetInstance (lua, index) as GameObject;
                if (relativeGameObject == null) {
                    return TranslateArgumentError (lua);
                }
            }
            lua.SetTop(0);
            if (relativeGameObject == null)
            {
                self.transform_.Translate(translation, relativeTo);
            }
            else
            {
                self.transform_.Translate(translation, relativeGameObject.transform_);
            }

            return 0;
        }

        private static int TranslateArgumentError(ILuaState lua)
        {
            return lua.L_Error(
                "Rotate() argument error.\n" +
                "Overloaded definitions\n" +
                "Translate(Vector3 translation)\n" +
                "Translate(number x, number y, number z)\n" +
                "Translate(Vector3 translation, boolean is_world)\n" +
                "Translate(number x, number y, number z, boolean is_world)\n" +
                "Translate(Vector3 translation, GameObject relative_to)\n" +
                "Translate(number x, number y, number z, GameObject relative_to)"
            );
        }

		/// <summary>
		/// Like Translate, but the slot after the vector may hold a number. In that case the vector
		/// is used as an axis and the number as an angle. For example, with (axis, 90, true), index
		/// reaches 3 for the angle and 4 for the boolean. Three numbers followed by a number are
		/// also read as axis plus angle.
		/// </summary>
		public static int Rotate(ILuaState lua) {
			var self = Utility.GetInstance(lua, 1) as GameObject;
			if (self == null) {
				return lua.L_Error("Rotate() is not static.");
			}
			int index = 2;
			Vector3 eulerAngles;
			if (lua.IsTable(index)) {
				eulerAngles = Convert.Vector3.Get(lua, 2);
				index++;
			} else if (lua.Type(index) == LuaType.LUA_TNUMBER
				&& lua.Type(index + 1) == LuaType.LUA_TNUMBER
				&& lua.Type(index + 2) == LuaType.LUA_TNUMBER) {
				eulerAngles = new Vector3(
					(float)lua.ToNumber(index),
					(float)lua.ToNumber(index + 1),
					(float)lua.ToNumber(index + 2)
				);
				index += 3;
			} else {
				return RotateArgumentError(lua);
			}
			float angle = 0f;
			bool angleVersion = lua.Type(index) == LuaType.LUA_TNUMBER;
			if (angleVersion) {
				angle = (float)lua.ToNumber(index);
				++index;
			}
			Space relativeTo = Space.Self;
			if (lua.Type(index) == LuaType.LUA_TBOOLEAN) {
				relativeTo = lua.ToBoolean(index) ? Space.World : Space.Self;
			}
			lua.SetTop(0);
			if (!angleVersion) {
				self.transform_.Rotate(eulerAngles, relativeTo);
			} else {
				self.transform_.Rotate(eulerAngles, angle, relativeTo);
			}
			return 0;
		}

		private static int RotateArgumentError(ILuaState lua)
		{
			return lua.L_Error(
				"Rotate() argument error.\n" +
				"Overloaded definitions\n" +
				"Rotate(Vector3 euler_angles)\n" +
				"Rotate(number x, number y, number z)\n" +
				"Rotate(Vector3 euler_angles, boolean is_world)\n" +
				"Rotate(number x, number y, number z, boolean is_world)\n" +
				"Rotate(Vector3 axis, number angle)\n" +
				"Rotate(Vector3 axis, number angle, boolean is_world)"
			);
		}

		/// <summary>
		/// Takes (self, point, axis, angle) with no type checks. The object turns about the
		/// world-space point and axis by angle degrees.
		/// </summary>
		public static int RotateAround(ILuaState lua)
		{
			var self = Utility.GetInstance(lua, 1) as GameObject;
			if (self == null) {
				return lua.L_Error("RotateAround() is not static.");
			}
			var point = Convert.Vector3.Get(lua, 2);
			var axis = Convert.Vector3.Get(lua, 3);
			float angle = (float)lua.ToNumber(4);
			lua.SetTop(0);
			self.transform_.RotateAround(point, axis, angle);

			return 0;
		}

		/// <summary>
		/// Maps a direction from local to world space. Only rotation applies here, with no position
		/// or scale, and the result is pushed as a single Vector3.
		/// </summary>
		public static int TransformDirection(ILuaState lua)
		{
			var self = Utility.GetInstance(lua, 1) as GameObject;
			if (self == null) {
				return lua.L_Error("TransformDirection() is not static.");
			}
			
			// argument is vector or x,y,z
			// x,y,z arg must be a number, but LuaState.ToNumber return 0.0
			// if the arg is not convertible.
			Vector3 direction;
			if (lua.IsTable(2)) {
				direction = Convert.Vector3.Get(lua, 2);
			} else {
				direction = new Vector3((float)lua.ToNumber(2), (float)lua.ToNumber(3), (float)lua.ToNumber(4));
			}

			lua.SetTop(0);
			Convert.Vector3.Push(lua, self.transform_.TransformDirection(direction));

			return 1;
		}

		public static int InverseTransformDirection(ILuaState lua)
		{
			var self = Utility.GetInstance(lua, 1) as GameObject;
			if (self == null) {
				return lua.L_Error("InverseTransformDirection() is not static.");
			}
			
			// argument is vector or x,y,z
			// x,y,z arg must be a number, but LuaState.ToNumber return 0.0
			// if the arg is not convertible.
			Vector3 direction;
			if (lua.IsTable(2)) {
				direction = Convert.Vector3.Get(lua, 2);
			} else {
				direction = new Vector3((float)lua.ToNumber(2), (float)lua.ToNumber(3), (float)lua.ToNumber(4));
			}

			lua.SetTop(0);
			Convert.Vector3.Push(lua, self.transform_.InverseTransformDirection(direction));

			return 1;
		}

		/// <summary>
		/// Maps a point from local to world space, applying position, rotation and scale.
		/// </summary>
		public static int TransformPoint(ILuaState lua)
		{
			var self = Utility.GetInstance(lua, 1) as GameObject;
			if (self == null) {
				return lua.L_Error("TransformPoint() is not static.");
			}
			
			// argument is vector or x,y,z
			// x,y,z arg must be a number, but LuaState.ToNumber return 0.0
			// if the arg is not convertible.
			Vector3 position;
			if (lua.IsTable(2)) {
				position = Convert.Vector3.Get(lua, 2);
			} else {
				position = new Vector3((float)lua.ToNumber(2), (float)lua.ToNumber(3), (float)lua.ToNumber(4));
			}

			lua.SetTop(0);
			Convert.Vector3.Push(lua, self.transform_.TransformPoint(position));

			return 1;
		}

		public static int InverseTransformPoint(ILuaState lua)
		{
			var self = Utility.GetInstance(lua, 1) as GameObject;
			if (self == null) {
				return lua.L_Error("InverseTransformPoint() is not static.");
			}
			
			// argument is vector or x,y,z
			// x,y,z arg must be a number, but LuaState.ToNumber return 0.0
			// if the arg is not convertible.
			Vector3 position;
			if (lua.IsTable(2)) {
				position = Convert.Vector3.Get(lua, 2);
			} else {
				position = new Vector3((float)lua.ToNumber(2), (float)lua.ToNumber(3), (float)lua.ToNumber(4));
			}

			lua.SetTop(0);
			Convert.Vector3.Push(lua, self.transform_.InverseTransformPoint(position));

			return 1;
		}
		
		/// <summary>
		/// Gives C# callers the underlying Unity object wrapped by this instance.
		/// </summary>
		public UnityEngine.GameObject GetInstance()
		{
			return instance_;
		}
	}
}
