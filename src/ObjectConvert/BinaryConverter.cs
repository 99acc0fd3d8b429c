/*
 * Turns an object into a flat byte array and fills an object back from one. Encode and Decode each
 * hand a visitor to Serializer.Serialize, which calls OnValue per value with its accessor and
 * attributes. Encoder appends each value's bytes to a memory stream, and Decoder reads the same
 * number of bytes from a running offset. No names or type tags are written, so bytes read back
 * correctly only into an object whose values are visited in the same order, with the same types,
 * as when they were written.
 */
using System;
using System.Text;
using System.IO;

namespace ObjectConvert
{
	/// <summary>
	/// <para>BinaryConverter

	/// オブジェクトを利用したコンバーター

	/// </para>
	/// </summary>
	public static class BinaryConverter
	{

		/// <summary>
		/// binary data
		/// </summary>
		/// <returns>コード化されたバイナリデータ</returns>
		/// <param name="obj">オブジェクト</param>
		public static byte[] Encode( System.Object obj )
		{
			if( obj != null )
			{
				Encoder encoder = new Encoder();
				Serializer.Serialize( encoder, obj );
				return encoder.bytes;
			}
			// A null object gives null rather than an empty array.
			return null;
		}

		public static void Decode( System.Object obj, byte[] bytes )
		{
			// Nothing happens for a null target; values are stored through the accessors for the
			// object passed in, and no new object is made here.
			if( obj != null )
			{
				Decoder decoder = new Decoder( bytes );
				Serializer.Serialize( decoder, obj );
			}
		}

		/// <summary>
		/// Encoder
		/// </summary>
		private class Encoder : Serializer.SerializeInterface
		{
			private MemoryStream stream_ = new MemoryStream();

			public Encoder()
			{
			}

			public byte[] bytes
			{
				// ToArray returns a copy of everything written so far.
				get{ return stream_.ToArray(); }
			}

			public override bool OnValue( Serializer.Accessor accessor, object[] attributes )
			{
				System.Object obj = accessor.obj;
				byte[] bytes = null;
				
				System.Type type = accessor.type;
				
				if( type.IsEnum )
				{
					// An enum is written as its underlying integral type.
					type = System.Enum.GetUnderlyingType( type );
				}
				
				// Sizes: bool, byte and sbyte take 1 byte; char, short and ushort 2; int, uint and
				// float 4; long, ulong and double 8, all in BitConverter's platform byte order.
				if( type == typeof( bool ) )
				{
					bytes = System.BitConverter.GetBytes( (bool)obj );
				}
				else if( type == typeof( char ) )
				{
					bytes = System.BitConverter.GetBytes( (char)obj );
				}
				else if( type == typeof( byte ) || type == typeof( sbyte ) )
				{
					// sbyte keeps its bit pattern: -1 is written as 255 and the decoder casts it
					// back to -1.
					bytes = new byte[]{ type == typeof( sbyte ) ? (byte)(sbyte)obj : (byte)obj };
				}
				else if( type == typeof( short ) )
				{
					bytes = System.BitConverter.GetBytes( (short)obj );
				}
				else if( type == typeof( int ) )
				{
					bytes = System.BitConverter.GetBytes( (int)obj );
				}
				else if( type == typeof( long ) )
				{
					bytes = System.BitConverter.GetBytes( (long)obj );
				}
				else if( type == typeof( double ) )
				{
					bytes = System.BitConverter.GetBytes( (double)obj );
				}
				else if( type == typeof( float ) )
				{
					bytes = System.BitConverter.GetBytes( (float)obj );
				}
				else if( type == typeof( ushort ) )
				{
					bytes = System.BitConverter.GetBytes( (ushort)obj );
				}
				else if( type == typeof( uint ) )
				{
					bytes = System.BitConverter.GetBytes( (uint)obj );
				}
				else if( type == typeof( ulong ) )
				{
					bytes = System.BitConverter.GetBytes( (ulong)obj );
				}
				else if( type == typeof( string ) )
				{
					string str = obj as string;
					// A null string is written as empty, so it decodes as "" and not null.
					if( str == null )
					{
						str = string.Empty;
					}

					FixedStringAttribute fixed_string_attribute = null;
					foreach( System.Object attribute in attributes )
					{
						if( attribute is FixedStringAttribute )
						{
							fixed_string_attribute = attribute as FixedStringAttribute;
							break;
						}
					}

					char[] chars = str.ToCharArray();
					
					if( fixed_string_attribute != null )
					{
						// A fixed string always takes length * 2 bytes: longer text is cut to
						// length chars, and shorter text leaves the rest as zero bytes, so "ab"
						// with length 4 writes 'a', 'b' and four zero bytes.
						bytes = new byte[fixed_string_attribute.length * 2];
						
						int length = str.Length;
						if( length > fixed_string_attribute.length )
						{
							length = fixed_string_attribute.length;
						}
						
						int ci = 0;
						int size = 0;
						while( ci < length )
						{
							byte[] buffer = System.BitConverter.GetBytes( chars[ci] );
							System.Array.Copy( buffer, 0, bytes, size, 2 );
							ci += 1;
							size += 2;
						}
					}
					else
					{
						int length = str.Length;
						// Variable strings get a 4-byte char count, then 2 bytes per char: "ab"
						// takes 4 + 2 * 2 = 8 bytes.
						bytes = new byte[4 + length * 2];
						
						System.Array.Copy( System.BitConverter.GetBytes( length ), 0 , bytes, 0, 4 );
						
						int ci = 0;
						int size = 4;
						while( ci < length )
						{
							byte[] buffer = System.BitConverter.GetBytes( chars[ci] );
							System.Array.Copy( buffer, 0, bytes, size, 2 );
							ci += 1;
							size += 2;
						}
					}
				}
				
				// True means the type was handled even when no bytes were written, as for a fixed
				// length of 0; any other type returns false and writes nothing.
				if( bytes != null )
				{
					if( bytes.Length > 0 )
					{
						stream_.Write( bytes, 0, bytes.Length );
					}
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Decoder
		/// </summary>
		private class Decoder : Serializer.SerializeInterface
		{
			private byte[] bytes_;
			/// <summary>
			/// Read position in bytes_; each handled value moves it past that value's bytes, so
			/// values must be read in the order they were written.
			/// </summary>
			private int offset_;


			public Decoder( byte[] bytes )
			{
				bytes_ = bytes;
			}

			public override bool OnValue( Serializer.Accessor accessor, object[] attributes )
			{
				System.Type type = accessor.type;
				System.Object value = null;
				
				if( type.IsEnum )
				{
					type = System.Enum.GetUnderlyingType( type );
				}
				
				if( type == typeof( bool ) )
				{
					value = System.BitConverter.ToBoolean( bytes_, offset_ );
					offset_ += 1;
				}
				else if( type == typeof( char ) )
				{
					value = System.BitConverter.ToChar( bytes_, offset_ );
					offset_ += 2;
				}
				else if( type == typeof( byte ) || type == typeof( sbyte ) )
				{
					value = type == typeof( sbyte ) ? (object)(sbyte)bytes_[offset_] : bytes_[offset_];
					offset_ += 1;
				}
				else if( type == typeof( short ) )
				{
					value = System.BitConverter.ToInt16( bytes_, offset_ );
					offset_ += 2;
				}
				else if( type == typeof( int ) )
				{
					value = System.BitConverter.ToInt32( bytes_, offset_ );
					offset_ += 4;
				}
				else if( type == typeof( long ) )
				{
					value = System.BitConverter.ToInt64( bytes_, offset_ );
					offset_ += 8;
				}
				else if( type == typeof( double ) )
				{
					value = System.BitConverter.ToDouble( bytes_, offset_ );
					offset_ += 8;
				}
				else if( type == typeof( float ) )
				{
					value = System.BitConverter.ToSingle( bytes_, offset_ );
					offset_ += 4;
				}
				else if( type == typeof( ushort ) )
				{
					value = System.BitConverter.ToUInt16( bytes_, offset_ );
					offset_ += 2;
				}
				else if( type == typeof( uint ) )
				{
					value = System.BitConverter.ToUInt32( bytes_, offset_ );
					offset_ += 4;
				}
				else if( type == typeof( ulong ) )
				{
					value = System.BitConverter.ToUInt64( bytes_, offset_ );
					offset_ += 8;
				}
				else if( type == typeof( string ) )
				{
					FixedStringAttribute fixed_string_attribute = null;
					foreach( System.Object attribute in attributes )
					{
						if( attribute is FixedStringAttribute )
						{
							fixed_string_attribute = attribute as FixedStringAttribute;
							break;
						}
					}

					string str = null;
					
					if( fixed_string_attribute != null )
					{
						int max = fixed_string_attribute.length;
						char[] chars = new char[max];
						int ci = 0;
						while( ci < max )
						{
							chars[ci] = System.BitConverter.ToChar( bytes_, offset_ );
							ci += 1;
							offset_ += 2;
						}
						
						// Reading stops at the first '\0', which drops the encoder's zero padding
						// and also any text after a '\0' inside the string; the offset has already
						// moved past all length chars.
						for( int i = 0; i < max; ++i )
						{
							if( chars[i] == '\0' )
							{
								max = i;
								break;
							}
						}
						
						str = new string( chars, 0, max );
					}
					else
					{
						// The 4-byte count is a number of chars, not bytes.
						int length = System.BitConverter.ToInt32( bytes_, offset_ );
						offset_ += 4;
						
						char[] chars = new char[length];
						int ci = 0;
						while( ci < length )
						{
							chars[ci] = System.BitConverter.ToChar( bytes_, offset_ );
							ci += 1;
							offset_ += 2;
						}
						
						str = new string( chars );
					}
					
					value = str;
				}
				else
				{
					// Any other type reads nothing and leaves both the offset and the value
					// unchanged.
					return false;
				}
				// An enum gets its underlying number mapped back, as an array of enums takes no plain number.
				accessor.obj = accessor.type.IsEnum ? System.Enum.ToObject( accessor.type, value ) : value;
				return true;
			}
		}
	}
}
