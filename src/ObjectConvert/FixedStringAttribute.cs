/*
 * Marks a string field for BinaryConverter to store as exactly length chars, two bytes each, cut
 * or zero-padded, with no length prefix.
 */
namespace ObjectConvert
{
	/// <summary>
	/// <para>FixedStringAttribute

	/// BinaryConvので文字列をコンバートする際のサイズ指定

	/// なし→可変長

	/// あり→lengthで設定した文字列数分
	/// 
	/// </para>
	/// </summary>
	[System.AttributeUsage( System.AttributeTargets.Field )]
	public class FixedStringAttribute : System.Attribute
	{
		private int length_;

		public FixedStringAttribute( int length )
		{
			length_ = length;
		}

		public int length
		{
			get{ return length_; }
		}
	}
}
