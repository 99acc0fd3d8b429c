/*
 * Wraps reading and writing one field or property in a get and set delegate pair, so menu items
 * can edit any member by name. Bind looks the member up by reflection on the type C: instance
 * members when an object is given, static ones when it is null. It tries a field first and then a
 * property, and returns null when neither is found.
 */
using System;
using System.Reflection;

namespace DebugMenu
{
    public class ValueAccessor<T>
    {
        private ValueAccessor(Func<T> get, Action<T> set)
        {
            get_ = get;
            set_ = set;
        }

        public T value
        {
            set { set_(value); }
            get { return get_(); }
        }

        public static ValueAccessor<T> Bind<C>(C obj, string field_name)
        {
            ValueAccessor<T> accessor = null;
            Func<T> get_func = null;
            Action<T> set_action = null;
            var type = typeof(C);
            var flags = BindingFlags.Public | BindingFlags.NonPublic;

            // A null obj selects static members, since the reflection calls then have no target
            // instance.
            if (obj != null) { flags |= BindingFlags.Instance; }
            else { flags |= BindingFlags.Static; }

            var field = type.GetField(field_name, flags);
            if (field != null)
            {
                get_func = GenerateFieldGet(obj, field);
                set_action = GenerateFieldSet(obj, field);
            }
            else
            {
                var property = type.GetProperty(field_name, flags);
                if (property != null)
                {
                    get_func = GeneratePropertyGet(obj, property);
                    set_action = GeneratePropertySet(obj, property);
                }
            }

            if (get_func != null && set_action != null)
            {
                accessor = new ValueAccessor<T>(get_func, set_action);
            }

            return accessor;
        }

        static Func<T> GenerateFieldGet(object obj, FieldInfo field)
        {
            // The (T) cast unboxes value types, so the member's type must be T itself; reading an
            // int field through a ValueAccessor<float> throws.
            return () => { return (T)field.GetValue(obj); };
        }

        static Action<T> GenerateFieldSet(object obj, FieldInfo field)
        {
            return (T value) =>
            {
                field.SetValue(obj, value);
            };
        }

        static Func<T> GeneratePropertyGet(object obj, PropertyInfo property)
        {
            return () => { return (T)property.GetValue(obj, null); };
        }

        static Action<T> GeneratePropertySet(object obj, PropertyInfo property)
        {
            return (T value) =>
            {
                property.SetValue(obj, value, null);
            };
        }

        private Func<T> get_;
        private Action<T> set_;
    }
}
