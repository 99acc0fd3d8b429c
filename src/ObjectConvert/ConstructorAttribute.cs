using System;

namespace ObjectConvert
{
	/// <summary>
	/// <para>ConstructorAttribute

	/// オブジェクトを作成する前にAttributeで指定した関数呼出す

	/// ConstructorAttribute( name ) を書けば
	/// static object name( void ) が Read時にオブジェクト作成の代わりに呼ばれる
	/// </para>
	/// </summary>
	[AttributeUsage( AttributeTargets.Class )]
	public class ConstructorAttribute : Attribute
	{
		private string name_;
		
		public ConstructorAttribute( string name )
		{
			name_ = name;
		}
		
		public string name
		{
			get{ return name_; }
		}
	}
}
