/*
 * Converts objects to and from JSON text through MiniJSON's Dictionary<string, object> and
 * List<object> trees. Encode and Decode walk an existing object with Serializer.Serialize, with a
 * stack of open JSON containers. Encoder adds each primitive, string or null under its name, links
 * each new container into its parent, and serializes the first container opened. Decoder parses
 * the text first and takes each value from the current container by key or, in arrays, by
 * position. DecodeFromJson uses Reader instead, which builds a new instance from a Type by
 * reflection.
 */
using System.Collections.Generic;
using MiniJSON;

namespace ObjectConvert
{
	/// <summary>
	/// <para>JSONConverter

	/// オブジェクトを利用したコンバーター

	/// </para>
	/// </summary>
	public static class JSONConverter
	{
		/// <summary>
		/// JSON string
		/// </summary>
		/// <returns>JSON文字列</returns>
		/// <param name="obj">オブジェクト</param>
		public static string Encode( object obj )
		{
			if( obj != null )
			{
				Encoder encoder = new Encoder();
				Serializer.Serialize( encoder, obj );
				return encoder.GetJsonString();
			}
			// A null object gives a null reference, not the text "null".
			return null;
		}

		public static void Decode( System.Object obj, string str )
		{
			if( obj != null )
			{
				Decoder json_decoder = new Decoder( str );
				Serializer.Serialize( json_decoder, obj );
			}
		}

		/// <summary>
		/// Jsonから直接変換
		/// </summary>
		/// <returns>The object from json.</returns>
		/// <param name="type">Type.</param>
		/// <param name="str">String.</param>
		public static object DecodeFromJson( System.Type type, string str )
		{
			// Unlike Decode this creates the object itself, so the type needs a
			// ConstructorAttribute factory or a public parameterless constructor.
			return Reader.Read( type, str );
		}

		/// <summary>
		/// Encoder
		/// </summary>
		private class Encoder : Serializer.SerializeInterface
		{
			/// <summary>
			/// First container opened; it stays the output root after every container is closed.
			/// </summary>
			object root_;
			/// <summary>
			/// Name of the last non-primitive value seen; the next OnEnter uses it as the key of
			/// the container it opens.
			/// </summary>
			private string value_name_ = string.Empty;
			JsonInterface json_interface_;

			public Encoder()
			{
			}

			public string GetJsonString()
			{
				return MiniJSON.Json.Serialize( root_ );
			}

			public override bool OnValue( Serializer.Accessor accessor, object[] attributes )
			{
				System.Object obj = accessor.obj;
				
				System.Type type = accessor.type;
				// A value declared as object is judged by its runtime type, so a boxed int is
				// written as a number.
				if( type == typeof( object ) && obj != null )
				{
					type = obj.GetType();
				}

				if( type.IsEnum )
				{
					System.Type enum_type = System.Enum.GetUnderlyingType( type );
					// Enums are written as their underlying number, so an enum value 2 appears as
					// 2 in the JSON.
					object	underlying_obj = System.Convert.ChangeType( obj, enum_type );
					if( underlying_obj != null )
					{
						obj		= underlying_obj;
						type	= enum_type;
					}
				}

				if( type.IsPrimitive || type == typeof( string ) || obj == null )
				{
					// Null of any type is written as a JSON null here instead of opening a
					// container.
					json_interface_.AppendData( accessor.name, obj );
				}
				else
				{
					value_name_ = accessor.name;
					// Other values are not written here; their name is kept for the container that
					// the next OnEnterObject or OnEnterArray opens.
					return false;
				}
				return true;
			}
			
			public override void OnEnterObject()
			{
				OnEnter( new JsonObjectInterface() );
			}
			
			public override void OnLeaveObject()
			{
				OnLeave();
			}
			
			public override void OnEnterArray()
			{
				OnEnter( new JsonArrayInterface() );
			}
			
			public override void OnLeaveArray()
			{
				OnLeave();
			}

			private void OnEnter( JsonInterface json_interface )
			{
				if( root_ == null )
				{
					root_ = json_interface.data;
				}

				// The new container is linked to the current one so OnLeave can return to it, and
				// is added to it under value_name_, which arrays ignore.
				json_interface.parent = json_interface_;
				if( json_interface_ != null )
				{
					json_interface_.AppendData( value_name_, json_interface.data );
				}
				json_interface_ = json_interface;
			}
			
			private void OnLeave()
			{
				json_interface_ = json_interface_.parent;
			}

			private abstract class JsonInterface
			{
				private JsonInterface parent_;

				protected JsonInterface()
				{
				}

				public JsonInterface parent
				{
					get{ return parent_; }
					set{ parent_ = value; }
				}

				public abstract object data { get; }
				public abstract void AppendData( string name, object data );
			}

			private class JsonObjectInterface : JsonInterface
			{
				Dictionary<string, object> json_object_ = new Dictionary<string, object>();

				public JsonObjectInterface()
				{
				}

				public override object data { get{ return json_object_; } }

				public override void AppendData( string name, object data )
				{
					// Dictionary.Add throws if the same name is added twice to one object.
					json_object_.Add( name, data );
				}
			}
			
			private class JsonArrayInterface : JsonInterface
			{
				List<object> json_array_ = new List<object>();
				
				public JsonArrayInterface()
				{
				}
				
				public override object data { get{ return json_array_; } }

				public override void AppendData( string name, object data )
				{
					json_array_.Add( data );
				}
			}
		}

		/// <summary>
		/// Decoder
		/// </summary>
		private class Decoder : Serializer.SerializeInterface
		{
			object root_;
			JsonInterface json_interface_;
			private string value_name_ = string.Empty;
			private object child_data_;
			
			public Decoder( string json_string )
			{
				// The whole text is parsed once here; later calls only look values up in this
				// tree.
				root_ = Json.Deserialize( json_string );
			}

			public override bool OnValue( Serializer.Accessor accessor, object[] attributes )
			{
				System.Type type = accessor.type;
				// Before OnEnterObject or OnEnterArray has set json_interface_, the value read is
				// the root.
				System.Object obj = json_interface_ != null ? json_interface_.GetData( accessor.name ) : root_;

				if( type == typeof( object ) && obj != null )
				{
					type = obj.GetType();
				}

				System.Type enum_type = null;
				if( type.IsEnum )
				{
					System.Type underlyingType = System.Enum.GetUnderlyingType( type );
					enum_type = type;
					type = underlyingType;
				}
				
				if( type.IsPrimitive || type == typeof( string ) )
				{
					if( obj != null )
					{
						// JSON values are converted to the declared type, so a JSON 5 read into a
						// float field becomes 5f; a JSON null leaves the field unchanged.
						object value = System.Convert.ChangeType( obj, type );
						if( value != null )
						{
							if( enum_type != null )
							{
								value = System.Enum.ToObject( enum_type, value );
							}
							accessor.obj = value;
						}
					}
				}
				else
				{
					// The raw JSON for this value is kept in child_data_ so the container opened
					// by the next OnEnter reads from it.
					value_name_ = accessor.name;
					child_data_ = obj;
					return false;
				}
				return true;
			}
			
			public override void OnEnterObject()
			{
				OnEnter( new JsonObjectInterface( GetChildInterface() ) );
			}
			
			public override void OnLeaveObject()
			{
				OnLeave();
			}
			
			public override void OnEnterArray()
			{
				OnEnter( new JsonArrayInterface( GetChildInterface() ) );
			}
			
			public override void OnLeaveArray()
			{
				OnLeave();
			}

			private object GetChildInterface()
			{
				// The first container opened reads from the parsed root; later ones read from the
				// value the last non-primitive OnValue saved.
				if( json_interface_ != null )
				{
					return child_data_;
				}
				return root_;
			}

			private void OnEnter( JsonInterface json_interface )
			{
				json_interface.parent = json_interface_;
				json_interface_ = json_interface;
			}
			
			private void OnLeave()
			{
				json_interface_ = json_interface_.parent;
			}

			private abstract class JsonInterface
			{
				private JsonInterface parent_;
			
				protected JsonInterface()
				{
				}
			
				public JsonInterface parent
				{
					get{ return parent_; }
					set{ parent_ = value; }
				}
			
				public abstract object GetData( string name );
			}
			
			private class JsonObjectInterface : JsonInterface
			{
				private Dictionary<string, object> json_object_;
			
				public JsonObjectInterface( object obj )
				{
					json_object_ = obj as Dictionary<string, object>;
				}
			
				public override object GetData( string name )
				{
					if( json_object_ == null )
					{
						return null;
					}
					// A key missing from the JSON makes the dictionary indexer throw
					// KeyNotFoundException; data that was not a JSON object gives null for every
					// name.
					return json_object_[name];
				}
			}
			
			private class JsonArrayInterface : JsonInterface
			{
				private List<object> json_array_;
				private int index_;
				
				public JsonArrayInterface( object obj )
				{
					json_array_	= obj as List<object>;
					index_		= 0;
				}
				
				/// <summary>
				/// Names are ignored: each call returns the next element in order, then null once
				/// the list runs out.
				/// </summary>
				public override object GetData( string name )
				{
					if( json_array_ == null )
					{
						return null;
					}
					
					if( index_ >= json_array_.Count )
					{
						return null;
					}
					
					object data	= json_array_[index_];
					index_++;
					
					return data;
				}
			}
		}

		private class Reader
		{
		
			private static System.Reflection.BindingFlags kBindFlags =
				System.Reflection.BindingFlags.Public |
				System.Reflection.BindingFlags.NonPublic |
				System.Reflection.BindingFlags.Instance;
			
		
			public static object Read( System.Type type, string str )
			{
				object json = Json.Deserialize( str );
				return ReadJson( type, json );
			}
			
			private static object ReadJson( System.Type type, object json )
			{
				// Dispatch on the parsed shape: a JSON object builds an instance of type, a JSON
				// array builds an array, and anything else is converted as a single value.
				Dictionary< string, object > json_object = json as Dictionary< string, object >;
				if( json_object != null )
				{
					return ReadJsonObject( type, json_object );
				}
				else
				{
					List< object > json_array = json as List< object >;
					if( json_array != null )
					{
						return ReadJsonArray( type, json_array );
					}
				}
				
				System.Type	enum_type	= null;
				System.Type	check_type	= type;
				
				if( check_type == typeof( object ) && json != null )
				{
					check_type = json.GetType();
				}
				
				if( check_type.IsEnum )
				{
					System.Type enum_underlying_type = System.Enum.GetUnderlyingType( check_type );
					enum_type	= check_type;
					check_type	= enum_underlying_type;
				}
				
				// If the conversion yields null, the raw JSON value is returned as it is.
				object value = System.Convert.ChangeType( json, check_type );
				if( value != null )
				{
					if( enum_type != null )
					{
						value	= System.Enum.ToObject( enum_type, value );
					}
					json	= value;
				}
				
				return json;
			}
			
			private static object ReadJsonObject( System.Type type, Dictionary< string, object > json_object )
			{
				object instance			= null;
				object[] attributeersion	= type.GetCustomAttributes( typeof( ConstructorAttribute ), false );

				// A ConstructorAttribute names a public static method whose result is used instead
				// of a new instance; if the method is not found or returns null, the public
				// parameterless constructor is used.
				if( attributeersion.Length > 0 )
				{
					ConstructorAttribute constructor_attribute = attributeersion[0] as ConstructorAttribute;
					System.Reflection.MethodInfo method_info = type.GetMethod( constructor_attribute.name );
					if( method_info != null ) {
						instance = method_info.Invoke( null, new object[]{} );
					}
				}
				
				if( instance == null )
				{
					System.Reflection.ConstructorInfo constructor_info = type.GetConstructor( System.Type.EmptyTypes );
					instance = constructor_info.Invoke( new object[]{} );
				}
				
				if( instance != null )
				{
					// Each JSON key is matched to an instance field of the same name, public or
					// not; keys without such a field are skipped, and fields without a key keep
					// the values the instance was built with.
					foreach( KeyValuePair< string, object > pair in json_object )
					{
						System.Reflection.FieldInfo field_info = type.GetField( pair.Key, kBindFlags );
						if( field_info != null )
						{
							field_info.SetValue( instance , ReadJson( field_info.FieldType, pair.Value ) );
						}
					}
				}
				
				return instance;
			}
			
			private static object ReadJsonArray( System.Type type, List< object > json_array )
			{
				// Only array types have an element type; for other types, such as a List<T> field,
				// this is null and so is the result.
				System.Type element_type = type.GetElementType();
				System.Array array		 = null;
				
				if( element_type != null )
				{
					array = System.Array.CreateInstance( element_type, json_array.Count );
					for( int i = 0; i < array.Length; ++i )
					{
						array.SetValue( ReadJson( element_type, json_array[i] ), i );
					}
				}
				
				return array;
			}
		}
	}
}
