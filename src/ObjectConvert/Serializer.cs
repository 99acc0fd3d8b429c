/*
 * Walks an object graph by reflection and reports each value to a SerializeInterface visitor.
 * Serialize wraps the root in an accessor for ValueAction, which asks OnValue first and descends
 * only when it returns false: into fields for classes, into elements for arrays. Each descent is
 * bracketed by the matching enter and leave callbacks. Each object level makes one field accessor
 * and each array one array accessor, and that accessor is reused and re-pointed for every member,
 * so it describes the current value only during that OnValue call.
 */
using UnityEngine;
using System;
using System.Reflection;

namespace ObjectConvert
{
	public class Serializer
	{
		public class SerializeInterface
		{
			/// <summary>
			/// Returning true marks the value as handled and stops descent into it; with the
			/// default of true, a plain SerializeInterface sees only the root.
			/// </summary>
			public virtual bool OnValue(Accessor accessor, object[] attributes) { return true; }
			public virtual void OnEnterObject() {}
			public virtual void OnLeaveObject() {}
			public virtual void OnEnterArray() {}
			public virtual void OnLeaveArray() {}
		}

		public abstract class Accessor
		{
			private string name_;
			public abstract object obj { get; set; }
			public abstract Type type { get; }
			public string name { get { return name_; } set { name_ = value; } }
		}

		/// <summary>
		/// Wraps the root object; its name is the runtime type name, and assigning obj has no
		/// effect.
		/// </summary>
		private class ObjectAccessor : Accessor
		{		
			private object obj_;
			public ObjectAccessor(object obj)
			{
				obj_ = obj;
				name = obj.GetType ().Name;
			}

			public override object obj	{
				get { return obj_; }
				set { }
			}

			public override Type type {
				get { return obj.GetType (); }
			}
		}
		
		/// <summary>
		/// Reads and writes one field of the owner object given at construction; SetFieldInfo must
		/// be called before obj or type are used, and calling it again moves the same accessor to
		/// the next field.
		/// </summary>
		private class FieldAccessor : Accessor
		{		
			private object obj_;
			private FieldInfo field_info_;
			public FieldAccessor(object obj)
			{
				obj_ = obj;
			}

			public override object obj	{
				get { return field_info_.GetValue (obj_); }
				set { field_info_.SetValue (obj_, value); }
			}
			
			public override Type type {
				get { return field_info_.FieldType; }
			}

			public void SetFieldInfo (FieldInfo field_info) { field_info_ = field_info; }
		}

		/// <summary>
		/// index_ holds one position per rank, filled in by ArrayEnumeration; type reports the
		/// declared element type, so elements are classified by that type rather than by their
		/// runtime type.
		/// </summary>
		private class ArrayAccessor : Accessor
		{		
			private Array array_;
			private int[] index_;
			private Type type_;
			public ArrayAccessor(Array array)
			{
				array_ = array;
				var type = array_.GetType ();
				index_ = new int[type.GetArrayRank ()];
				type_ = type.GetElementType ();
			}

			public override object obj	{
				get { return array_.GetValue (index_); }
				set { array_.SetValue (value, index_); }
			}
			
			public override Type type {
				get { return type_; }
			}

			public Array array { get { return array_; } }
			public int[] index { get { return index_; } }
		}

		public static void Serialize(SerializeInterface serialize_interface, object obj)
		{
			ValueAction(serialize_interface, new ObjectAccessor (obj), null);
		}

		private static void ValueAction(SerializeInterface serialize_interface, Accessor accessor, object[] attributes)
		{
			if(!serialize_interface.OnValue (accessor, attributes)){
				var type = accessor.type;
				if(type.IsArray){
					ArrayEnumeration (serialize_interface, accessor, attributes);
				}else if(type.IsClass){
					FieldEnumeration (serialize_interface, accessor);
				}else if(type.IsValueType && ! type.IsPrimitive && ! type.IsEnum){
					Debug.LogWarning ("Can't serialize struct.(" + accessor.name + ")");
				}else if(type.IsEnum){
					Debug.LogWarning ("Can't serialize enum.(" + accessor.name + ")");
				}else{
					Debug.LogWarning ("Can't serialize.not supported type.(" + accessor.name + ")");
				}
			}
		}

		private static void FieldEnumeration(SerializeInterface serialize_interface, Accessor accessor)
		{
			serialize_interface.OnEnterObject ();

			var type = accessor.type;
			var f_accessor = new FieldAccessor (accessor.obj);
			// Private fields declared in base classes are not returned by GetFields here, so they
			// are not visited.
			foreach(FieldInfo fi in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)){
				var not_serialize = Attribute.GetCustomAttribute (fi, typeof(NotSerializableAttribute)) as NotSerializableAttribute;
				if(null == not_serialize){
					f_accessor.SetFieldInfo (fi);
					f_accessor.name = fi.Name;
					
					// For an array field, these same attributes are later passed again for every
					// element.
					ValueAction (serialize_interface, f_accessor, fi.GetCustomAttributes (false));
				}
			}

			serialize_interface.OnLeaveObject ();
		}

		private static void ArrayEnumeration(SerializeInterface serialize_interface, Accessor accessor, object[] attributes)
		{
			var array_accessor = new ArrayAccessor (accessor.obj as Array);
			ArrayEnumeration (serialize_interface, array_accessor, 0, attributes);
		}
		private static void ArrayEnumeration(SerializeInterface serialize_interface, ArrayAccessor accessor, int rank, object[] attributes)
		{
			serialize_interface.OnEnterArray ();

			var array = accessor.array;
			int lower_bound = array.GetLowerBound (rank), upper_bound = array.GetUpperBound (rank);

			// Outer ranks only fix their index and recurse; a 2×3 array gives one outer
			// OnEnterArray, then two inner ones, each holding three values named "0", "1" and "2".
			if (rank + 1 < array.Rank) {
				// Bounds are inclusive and read from the array, so non-zero lower bounds are
				// walked correctly.
				for (int k=lower_bound; k<=upper_bound; k++) {
					accessor.index [rank] = k;
					ArrayEnumeration (serialize_interface, accessor, rank + 1, attributes);
				}
			} else {
				for (int k=lower_bound; k<=upper_bound; k++) {
					accessor.index [rank] = k;
					accessor.name = k.ToString ();
					ValueAction (serialize_interface, accessor, attributes);
				}
			}

			serialize_interface.OnLeaveArray ();
		}
	}
}
