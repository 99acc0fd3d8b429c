/*
 * A field marker that carries no data; its summary says marked fields are not written out.
 */
using System;

namespace ObjectConvert
{
	/// <summary>
	/// <para>NotSerializableAttribute

	/// データ出力しないためのAttribute
	/// 
	/// </para>
	/// </summary>
	[AttributeUsage( AttributeTargets.Field )]
	public class NotSerializableAttribute : Attribute
	{
		public NotSerializableAttribute()
		{
		}
	}
}
