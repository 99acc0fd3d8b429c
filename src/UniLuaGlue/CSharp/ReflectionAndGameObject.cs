/*
 * Exposes two helper types to Lua. CSharp.Reflection mostly binds the helper's own stack-handling
 * functions directly. UnityClasses.GameObject wraps a helper GameObject type, covering activation,
 * destruction, hierarchy and transform properties. Both libraries are set up like the battle
 * bindings: LoadTo requires them through OpenLib, which makes the function table its own __index
 * under the shared default metatable. Method wrappers take the instance table first and find the
 * C# object in its _this field. They then read their arguments, clear the stack and call through.
 * Property functions read or write depending on the argument count.
 */
using System;
using UniLua;

namespace UniLuaGlue.CSharp
{
	public class Reflection : UniLuaBinder.BindInterface
	{
		private const string kLibName = "CSharp.Reflection";

		public Reflection()
		{
		}

		public void LoadTo(ILuaState lua)
		{
			// With false, the library is cached in package.loaded and no global of that name is
			// created.
			lua.L_RequireF(kLibName, OpenLib, false);
			UniLuaHelper.Utility.RegisterLib(lua, kLibName);
		}

		public static int OpenLib(ILuaState lua)
		{
			lua.SetTop(0);
			// Get, Set and Bind point straight at static functions of
			// UniLuaHelper.CSharp.Reflection, which work on the Lua stack themselves. Only
			// BindComponent needs an adapter in this class.
			NameFuncPair[] functions = new NameFuncPair[]
			{
				new NameFuncPair("Get", UniLuaHelper.CSharp.Reflection.Get),
				new NameFuncPair("Set", UniLuaHelper.CSharp.Reflection.Set),
				new NameFuncPair("Bind", UniLuaHelper.CSharp.Reflection.Bind),
				new NameFuncPair("BindComponent", BindComponent),
			};
			lua.L_NewLib(functions);
			// As in the other libraries, the table gets the registry's default metatable, becomes
			// its own __index and is returned as the module value.
			lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
			lua.SetMetaTable(-2);
			lua.PushValue(-1);
			lua.SetField(-2, "__index");
			UniLuaHelper.Utility.SetBindTable(lua, "UniLuaHelper.CSharp.Reflection");
			return 1;
		}

		/// <summary>
		/// Called like a static function, as in Reflection.BindComponent(go, "Name"), so no self
		/// table is checked. Argument 1 is the bound GameObject, and a value of any other type is
		/// passed on as null; argument 2 is the component name. The resulting helper object is
		/// pushed as an instance of the Reflection binding.
		/// </summary>
		private static int BindComponent(ILuaState lua)
		{
			UniLuaHelper.UnityClasses.GameObject gameObject = UniLuaHelper.Utility.GetInstance(lua, 1) as UniLuaHelper.UnityClasses.GameObject;
			string componentName = lua.ToString(2);
			lua.SetTop(0);
			UniLuaHelper.CSharp.Reflection reflection = UniLuaHelper.CSharp.Reflection.BindComponent(gameObject, componentName);
			UniLuaHelper.Utility.PushInstance(lua, "UniLuaHelper.CSharp.Reflection", reflection);
			return 1;
		}
	}
}

namespace UniLuaGlue.UnityClasses
{
	public class GameObject : UniLuaBinder.BindInterface
	{
		private const string kLibName = "UnityClasses.GameObject";

		public GameObject()
		{
		}

		public void LoadTo(ILuaState lua)
		{
			lua.L_RequireF(kLibName, OpenLib, false);
			UniLuaHelper.Utility.RegisterLib(lua, kLibName);
		}

		public static int OpenLib(ILuaState lua)
		{
			lua.SetTop(0);
			// Most entries, including New and Find, go directly to static functions on the helper
			// GameObject type that read the stack themselves. The local wrappers listed here are
			// the ones that need ToSelf.
			NameFuncPair[] functions = new NameFuncPair[]
			{
				new NameFuncPair("SetActive", SetActive),
				new NameFuncPair("Destroy", Destroy),
				new NameFuncPair("GetComponent", UniLuaHelper.UnityClasses.GameObject.GetComponent),
				new NameFuncPair("AddComponent", UniLuaHelper.UnityClasses.GameObject.AddComponent),
				new NameFuncPair("New", UniLuaHelper.UnityClasses.GameObject.New),
				new NameFuncPair("Find", UniLuaHelper.UnityClasses.GameObject.Find),
				new NameFuncPair("GetChildren", GetChildren),
				new NameFuncPair("LookAt", UniLuaHelper.UnityClasses.GameObject.LookAt),
				new NameFuncPair("Translate", UniLuaHelper.UnityClasses.GameObject.Translate),
				new NameFuncPair("Rotate", UniLuaHelper.UnityClasses.GameObject.Rotate),
				new NameFuncPair("RotateAround", UniLuaHelper.UnityClasses.GameObject.RotateAround),
				new NameFuncPair("TransformDirection", UniLuaHelper.UnityClasses.GameObject.TransformDirection),
				new NameFuncPair("InverseTransformDirection", UniLuaHelper.UnityClasses.GameObject.InverseTransformDirection),
				new NameFuncPair("TransformPoint", UniLuaHelper.UnityClasses.GameObject.TransformPoint),
				new NameFuncPair("InverseTransformPoint", UniLuaHelper.UnityClasses.GameObject.InverseTransformPoint),
				new NameFuncPair("GetInstance", GetInstance),
				new NameFuncPair("name", name),
				new NameFuncPair("childCount", childCount),
				new NameFuncPair("eulerAngles", eulerAngles),
				new NameFuncPair("localEulerAngles", localEulerAngles),
				new NameFuncPair("localPosition", localPosition),
				new NameFuncPair("localRotation", localRotation),
				new NameFuncPair("localScale", localScale),
				new NameFuncPair("lossyScale", lossyScale),
				new NameFuncPair("parent", parent),
				new NameFuncPair("position", position),
				new NameFuncPair("rotation", rotation),
			};
			lua.L_NewLib(functions);
			lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
			lua.SetMetaTable(-2);
			lua.PushValue(-1);
			lua.SetField(-2, "__index");
			// This bind name matches the type name that parent() passes to PushInstance.
			UniLuaHelper.Utility.SetBindTable(lua, "UniLuaHelper.UnityClasses.GameObject");
			return 1;
		}

		/// <summary>
		/// Uses the same lookup as the other bindings: _this of argument 1 is popped afterwards,
		/// and a type mismatch yields null.
		/// </summary>
		private static UniLuaHelper.UnityClasses.GameObject ToSelf(ILuaState lua)
		{
			lua.GetField(1, "_this");
			UniLuaHelper.UnityClasses.GameObject self = lua.ToObject(-1) as UniLuaHelper.UnityClasses.GameObject;
			lua.Pop(1);
			return self;
		}

		private static int SetActive(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("SetActive() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			// ToBoolean follows Lua truthiness, so only nil and false deactivate. A missing
			// argument counts as nil, while the number 0 activates.
			bool active = lua.ToBoolean(2);
			lua.SetTop(0);
			self.SetActive(active);
			return 0;
		}

		private static int Destroy(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("Destroy() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			lua.SetTop(0);
			self.Destroy();
			return 0;
		}

		private static int GetChildren(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("GetChildren() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			lua.SetTop(0);
			UniLuaHelper.UnityClasses.GameObject[] children = self.GetChildren();
			// All children come back at once as one Lua value built by PushArray, with the array
			// type given explicitly.
			UniLuaHelper.Utility.PushArray(lua, children, typeof(UniLuaHelper.UnityClasses.GameObject[]));
			return 1;
		}

		private static int GetInstance(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("GetInstance() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			lua.SetTop(0);
			UnityEngine.GameObject instance = self.GetInstance();
			// Pushes the raw UnityEngine.GameObject under its own binding name rather than the
			// helper wrapper that self is.
			UniLuaHelper.Utility.PushInstance(lua, "UnityEngine.GameObject", instance);
			return 1;
		}

		private static int name(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("name() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			// With only self on the stack this reads the name. With a second argument it assigns
			// that argument converted by ToString, so go:name("Root") renames the object and
			// returns go.
			if (lua.GetTop() < 2)
			{
				string value = self.name;
				lua.SetTop(0);
				lua.PushString(value);
				return 1;
			}
			string newValue = lua.ToString(2);
			self.name = newValue;
			lua.SetTop(1);
			return 1;
		}

		private static int childCount(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("childCount() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			// This property is read-only, so any extra arguments are ignored.
			int value = self.childCount;
			lua.SetTop(0);
			lua.PushInteger(value);
			return 1;
		}

		private static int eulerAngles(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("eulerAngles() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			if (lua.GetTop() < 2)
			{
				UnityEngine.Vector3 value = self.eulerAngles;
				lua.SetTop(0);
				UniLuaHelper.UnityClasses.Convert.Vector3.Push(lua, value);
				return 1;
			}
			// The value at slot 2 is decoded by Convert.Vector3.Get, the counterpart of the Push
			// used in the getter branch.
			UnityEngine.Vector3 newValue = UniLuaHelper.UnityClasses.Convert.Vector3.Get(lua, 2);
			self.eulerAngles = newValue;
			lua.SetTop(1);
			return 1;
		}

		private static int localEulerAngles(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("localEulerAngles() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			if (lua.GetTop() < 2)
			{
				UnityEngine.Vector3 value = self.localEulerAngles;
				lua.SetTop(0);
				UniLuaHelper.UnityClasses.Convert.Vector3.Push(lua, value);
				return 1;
			}
			UnityEngine.Vector3 newValue = UniLuaHelper.UnityClasses.Convert.Vector3.Get(lua, 2);
			self.localEulerAngles = newValue;
			lua.SetTop(1);
			return 1;
		}

		private static int localPosition(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("localPosition() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			if (lua.GetTop() < 2)
			{
				UnityEngine.Vector3 value = self.localPosition;
				lua.SetTop(0);
				UniLuaHelper.UnityClasses.Convert.Vector3.Push(lua, value);
				return 1;
			}
			UnityEngine.Vector3 newValue = UniLuaHelper.UnityClasses.Convert.Vector3.Get(lua, 2);
			self.localPosition = newValue;
			lua.SetTop(1);
			return 1;
		}

		private static int localRotation(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("localRotation() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			if (lua.GetTop() < 2)
			{
				// Rotations cross to and from Lua as quaternions through the Quaternion converter;
				// eulerAngles and localEulerAngles offer the same rotation as angles.
				UnityEngine.Quaternion value = self.localRotation;
				lua.SetTop(0);
				UniLuaHelper.UnityClasses.Convert.Quaternion.Push(lua, value);
				return 1;
			}
			UnityEngine.Quaternion newValue = UniLuaHelper.UnityClasses.Convert.Quaternion.Get(lua, 2);
			self.localRotation = newValue;
			lua.SetTop(1);
			return 1;
		}

		private static int localScale(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("localScale() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			if (lua.GetTop() < 2)
			{
				UnityEngine.Vector3 value = self.localScale;
				lua.SetTop(0);
				UniLuaHelper.UnityClasses.Convert.Vector3.Push(lua, value);
				return 1;
			}
			UnityEngine.Vector3 newValue = UniLuaHelper.UnityClasses.Convert.Vector3.Get(lua, 2);
			self.localScale = newValue;
			lua.SetTop(1);
			return 1;
		}

		private static int lossyScale(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("lossyScale() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			// There is no setter branch, so a second argument is ignored and the value is still
			// returned.
			UnityEngine.Vector3 value = self.lossyScale;
			lua.SetTop(0);
			UniLuaHelper.UnityClasses.Convert.Vector3.Push(lua, value);
			return 1;
		}

		private static int parent(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("parent() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			// The getter pushes the parent as a helper GameObject instance. The setter takes a
			// bound helper GameObject at slot 2, and any other value arrives as null.
			if (lua.GetTop() < 2)
			{
				UniLuaHelper.UnityClasses.GameObject value = self.parent;
				lua.SetTop(0);
				UniLuaHelper.Utility.PushInstance(lua, "UniLuaHelper.UnityClasses.GameObject", value);
				return 1;
			}
			UniLuaHelper.UnityClasses.GameObject newValue = UniLuaHelper.Utility.GetInstance(lua, 2) as UniLuaHelper.UnityClasses.GameObject;
			self.parent = newValue;
			lua.SetTop(1);
			return 1;
		}

		private static int position(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("position() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			if (lua.GetTop() < 2)
			{
				UnityEngine.Vector3 value = self.position;
				lua.SetTop(0);
				UniLuaHelper.UnityClasses.Convert.Vector3.Push(lua, value);
				return 1;
			}
			UnityEngine.Vector3 newValue = UniLuaHelper.UnityClasses.Convert.Vector3.Get(lua, 2);
			self.position = newValue;
			// Returning the self table lets setters chain, as in go:position(v):rotation(q).
			lua.SetTop(1);
			return 1;
		}

		private static int rotation(ILuaState lua)
		{
			if (!lua.IsTable(1))
			{
				return lua.L_Error("rotation() is not static.");
			}
			UniLuaHelper.UnityClasses.GameObject self = ToSelf(lua);
			if (lua.GetTop() < 2)
			{
				UnityEngine.Quaternion value = self.rotation;
				lua.SetTop(0);
				UniLuaHelper.UnityClasses.Convert.Quaternion.Push(lua, value);
				return 1;
			}
			UnityEngine.Quaternion newValue = UniLuaHelper.UnityClasses.Convert.Quaternion.Get(lua, 2);
			self.rotation = newValue;
			lua.SetTop(1);
			return 1;
		}
	}
}
