/*
 * Lets Lua scripts reach C# members by name through a wrapper that holds either an object instance
 * or only a Type. Bind builds the wrapper and pushes it to Lua. Get and Set are instance calls
 * that take the wrapper table at stack index 1 and read its C# object from the "_this" field. Get
 * returns field values directly, but for methods and properties it returns C# closures that carry
 * the member info and the target object as two upvalues. InvokeMethod and InvokePropertyMethod
 * read those upvalues when Lua later calls the closure.
 */
using System;
using System.Reflection;
using UniLua;

namespace UniLuaHelper.CSharp
{
    /// <summary>
    /// Helper class using Reflection.
    /// </summary>
    [UniLuaBinder.Class("CSharp.Reflection")]
    public class Reflection
    {
        /// <summary>
        /// Instance.
        /// </summary>
        private object object_;

        /// <summary>
        /// C# type.
        /// </summary>
        private Type type_;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="obj">Instance.</param>
        public Reflection(object obj)
        {
            // obj must be non-null here, since its runtime type is read on the next line; the
            // wrapped members are then those of the concrete type, not of a declared base type.
            object_ = obj;
            type_ = object_.GetType();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">C# type.</param>
        public Reflection(Type type)
        {
            // A null instance makes this wrapper usable only for static members; instance fields
            // or methods reached through it are invoked with a null target.
            object_ = null;
            type_ = type;
        }

        /// <summary>
        /// Realize Lua Interface 'Get'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        public static int Get(ILuaState lua)
        {
            if (!lua.IsTable(1))
            {
                return lua.L_Error("Get() is not static.");
            }

            lua.GetField(1, "_this");
            Reflection self = lua.ToObject(-1) as Reflection;
            lua.Pop(1);

            string arg_0 = lua.ToString(2);
            lua.SetTop(0);

            // GetMember matches only public members by exact name, and only the first match is
            // used. For an overloaded method name, the closure is bound to whichever overload
            // reflection lists first.
            MemberInfo[] Member_array = self.type_.GetMember(arg_0);
            if (Member_array.Length > 0)
            {
                MemberInfo member = Member_array[0];
                MemberTypes member_type = member.MemberType;
                if (member_type == MemberTypes.Field)
                {
                    // field
                    FieldInfo field = member as FieldInfo;

                    if (field != null)
                    {
                        // The field is read at Get time, so Lua receives a snapshot of its value,
                        // not a live link to the field.
                        Utility.PushObject(lua, field.GetValue(self.object_), field.FieldType);
                    }
                    else
                    {
                        lua.PushNil();
                    }
                }
                else if (member_type == MemberTypes.Method)
                {
                    // method
                    MethodInfo method = member as MethodInfo;
                    if (method != null)
                    {
                        // Upvalue 1 holds the MethodInfo and upvalue 2 holds the target object.
                        // InvokeMethod recovers both when the returned closure is called.
                        lua.PushLightUserData(method);
                        lua.PushLightUserData(self.object_);
                        lua.PushCSharpClosure(InvokeMethod, 2);
                    }
                    else
                    {
                        lua.PushNil();
                    }
                }
                else if (member_type == MemberTypes.Property)
                {
                    // property
                    PropertyInfo property = member as PropertyInfo;
                    if (property != null)
                    {
                        // Same two-upvalue layout as for methods, so InvokeGetMethod and
                        // InvokeSetMethod can read the target from UpvalueIndex(2).
                        lua.PushLightUserData(property);
                        lua.PushLightUserData(self.object_);
                        lua.PushCSharpClosure(InvokePropertyMethod, 2);
                    }
                    else
                    {
                        lua.PushNil();
                    }
                }
                else
                {
                    // error
                    lua.PushNil();
                }
            }
            else
            {
                lua.PushNil();
            }

            return 1;
        }
       
        /// <summary>
        /// Realize Lua Interface 'Set'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        public static int Set(ILuaState lua)
        {
            if (!lua.IsTable(1))
            {
                return lua.L_Error("Set() is not static.");
            }

            lua.GetField(1, "_this");
            Reflection self = lua.ToObject(-1) as Reflection;
            lua.Pop(1);

            string arg_0 = lua.ToString(2);

            // Only public fields can be written. A property name, or a name that matches nothing,
            // is silently ignored and nothing is written.
            FieldInfo field = self.type_.GetField(arg_0);
            if (field != null)
            {
                // The stack is not cleared until after this read, because the new value still sits
                // at index 3.
                field.SetValue(self.object_, Utility.ToParameter(lua, 3, field.FieldType));
            }

            lua.SetTop(0);
            return 0;
        }
        
        /// <summary>
        /// Is method call.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        private static int InvokeMethod(ILuaState lua)
        {
            MethodInfo method = lua.ToObject(lua.UpvalueIndex(1)) as MethodInfo;
            object obj = null;
            if (!method.IsStatic)
            {
                // For a static method the second upvalue is ignored, and Invoke receives a null
                // target.
                obj = lua.ToObject(lua.UpvalueIndex(2));
            }

            ParameterInfo[] parameters = method.GetParameters();
            object[] args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                // Lua arguments map to the parameters in order, starting at stack index 1. For
                // example, a method taking (int, string) converts stack slots 1 and 2.
                args[i] = Utility.ToParameter(lua, 1 + i, parameters[i].ParameterType);
            }
            lua.SetTop(0);

            object ret_value = method.Invoke(obj, args);
            Type return_type = method.ReturnType;
            if (return_type != typeof(void))
            {
                Utility.PushObject(lua, ret_value, return_type);
                return 1;
            }

            return 0;
        }
        
        /// <summary>
        /// Is a call to the property method.
        /// </summary>
        /// <param name="lua">Lua status.</param>
        private static int InvokePropertyMethod(ILuaState lua)
        {
            PropertyInfo property = lua.ToObject(lua.UpvalueIndex(1)) as PropertyInfo;

            bool is_static = false;
            if (property.CanRead)
            {
                // Static-ness is taken from the getter when one exists, otherwise from the setter,
                // so a property with both accessors is judged by its getter.
                is_static = property.GetGetMethod().IsStatic;
            }
            else
            {
                is_static = property.GetSetMethod().IsStatic;
            }

            int ret = 0;
            if (property.CanRead && property.CanWrite)
            {
                // The argument count picks the direction. For an instance property, 0 or 1
                // arguments means get and 2 or more means set. For a static property, 0 means get
                // and 1 or more means set.
                if (lua.GetTop() < (is_static ? 1 : 2))
                {
                    ret = InvokeGetMethod(lua, property);
                }
                else
                {
                    ret = InvokeSetMethod(lua, property);
                }
            }
            else if (property.CanRead)
            {
                ret = InvokeGetMethod(lua, property);
            }
            else
            {
                ret = InvokeSetMethod(lua, property);
            }

            return ret;
        }
        
        /// <summary>
        /// Called method for reading a property.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        /// <param name="property">Property object.</param>
        private static int InvokeGetMethod(ILuaState lua, PropertyInfo property)
        {
            MethodInfo method = property.GetGetMethod();

            object obj = null;
            if (!method.IsStatic)
            {
                obj = lua.ToObject(lua.UpvalueIndex(2));
            }
            lua.SetTop(0);

            object value = method.Invoke(obj, new object[] { });

            Utility.PushObject(lua, value, method.ReturnType);
            return 1;
        }

        /// <summary>
        /// Is writing property call.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        /// <param name="property">Property object.</param>
        private static int InvokeSetMethod(ILuaState lua, PropertyInfo property)
        {
            MethodInfo method = property.GetSetMethod();

            object obj = null;
            if (!method.IsStatic)
            {
                obj = lua.ToObject(lua.UpvalueIndex(2));
            }

            // For an instance property the value is taken from slot 2, so slot 1 is taken to be
            // the first argument of the call. For a static property the value is at slot 1.
            object value = Utility.ToParameter(lua, method.IsStatic ? 1 : 2, method.GetParameters()[0].ParameterType);

            method.Invoke(obj, new object[] { value });

            // An instance setter trims the stack to one slot and returns whatever was passed
            // first, which lets calls be chained. A static setter returns nothing.
            int ret = method.IsStatic ? 0 : 1;
            lua.SetTop(ret);
            return ret;
        }

        /// <summary>
        /// Realize Lua Interface 'Bind'.
        /// </summary>
        /// <param name="lua">Lua state.</param>
        public static int Bind(ILuaState lua)
        {
            Reflection self = null;
            // Three cases. No argument or nil pushes a null wrapper. A string is resolved as a
            // type name, giving static access, or null if the name does not resolve. Any other
            // value is wrapped as an instance.
            if (!lua.IsNoneOrNil(1))
            {
                if (lua.IsString(1))
                {
                    // Type.GetType with a bare name only finds types in the calling assembly or
                    // mscorlib unless the name is assembly-qualified. The same applies in
                    // BindComponent.
                    Type type = Type.GetType(lua.ToString(1));
                    if (type != null)
                    {
                        self = new Reflection(type);
                    }
                }
                else
                {
                    self = new Reflection(lua.ToObject(1));
                }
            }
            lua.SetTop(0);

            Utility.PushInstance(lua, typeof(Reflection), self);
            return 1;
        }

        /// <summary>
        /// Bind to the component of the GameObject.
        /// </summary>
        /// <param name="obj">GameObject.</param>
        /// <param name="name">Name of the component.</param>
        /// <return>Bind the object. If it does not exist it returns null.</return>
        public static Reflection BindComponent(UniLuaHelper.UnityClasses.GameObject obj, string name)
        {
            Type type = Type.GetType(name);
            if (type == null)
            {
                return null;
            }
            // GetComponent returns the first component of that type on the GameObject. When it
            // finds none, the method returns null instead of an empty wrapper.
            UnityEngine.Component component = obj.GetInstance().GetComponent(type);
            if (component != null)
            {
                return new Reflection(component);
            }
            return null;
        }
    }
}
