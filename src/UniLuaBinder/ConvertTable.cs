using System;
using System.Reflection;
#if ENABLE_UNILUA
using UniLua;

namespace UniLuaBinder
{
    /// <summary>
    /// Convert data table.
    /// </summary>
    public static class ConvertTable
    {
        public class Data
        {
            private Type type_;

            /// <summary>
            /// Function of converting from Lua to C#.
            /// </summary>
            private MethodInfo get_;

            /// <summary>
            /// Function of converting from C# to Lua.
            /// </summary>
            private MethodInfo push_;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="type">C# type.</param>
            /// <param name="get">Function of converting from Lua to C#.</param>
            /// <param name="push">Function of converting from C# to Lua.</param>
            private Data(Type type, MethodInfo get, MethodInfo push)
            {
                type_ = type;
                get_ = get;
                push_ = push;
            }

            /// <summary>
            /// Get C# type.
            /// </summary>
            public Type type
            {
                get { return type_; }
            }

            /// <summary>
            /// Get function of converting from Lua to C#.
            /// </summary>
            public MethodInfo get
            {
                get { return get_; }
            }

            /// <summary>
            /// Get function of converting from C# to Lua.
            /// </summary>
            public MethodInfo push
            {
                get { return push_; }
            }

            /// <summary>
            /// Set.
            /// </summary>
            /// <typeparam name="T">C# type.</typeparam>
            /// <param name="get">Function of converting from Lua to C#.</param>
            /// <param name="push">Function of converting from C# to Lua.</param>
            public static Data Set<T>(Func<ILuaState, int, T> get, Action<ILuaState, T> push)
            {
                return new Data(typeof(T), get.Method, push.Method);
            }
        }

        /// <summary>
        /// Data for library.
        /// </summary>
        private static Data[] data_;

        /// <summary>
        /// Constructor.
        /// </summary>
        static ConvertTable()
        {
            data_ = new Data[] {
                Data.Set(UniLuaHelper.UnityClasses.Convert.Vector2.Get, UniLuaHelper.UnityClasses.Convert.Vector2.Push), 
                Data.Set(UniLuaHelper.UnityClasses.Convert.Vector3.Get, UniLuaHelper.UnityClasses.Convert.Vector3.Push), 
                Data.Set(UniLuaHelper.UnityClasses.Convert.Vector4.Get, UniLuaHelper.UnityClasses.Convert.Vector4.Push), 
                Data.Set(UniLuaHelper.UnityClasses.Convert.Quaternion.Get, UniLuaHelper.UnityClasses.Convert.Quaternion.Push), 
                Data.Set(UniLuaHelper.UnityClasses.Convert.Color.Get, UniLuaHelper.UnityClasses.Convert.Color.Push), 
            };
        }

        /// <summary>
        /// Find conversion function from Lua to C# by C# type.
        /// </summary>
        /// <param name="type">C# type.</param>
        /// <returns>Data. If not exists return null.</returns>
        public static Data Find(Type type)
        {
            int find_count = data_.Length;
            for (int i = 0; i < find_count; i++)
            {
                if (data_[i].type == type)
                {
                    return data_[i];
                }
            }

            return null;
        }
    }
}
#endif
