/*
 * Shows one regulation icon, picking its sprite from an inspector table keyed by regulation type
 * and sub id. Numeric types also show the value as a label.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// 詳細ウィンドウの規定アイコン.
	/// </summary>
	public class RegulationIcon : BaseIcon
	{
		[SerializeField] SpriteNameInfo[] sprite_name_info_;
		[SerializeField] TextMesh		 number_;

		// SpriteName情報.
		[System.Serializable]
		private struct SpriteNameInfo
		{
			public RegulationDef.RegulationType type_;
			public int		sub_id_;
			public string	name_;
		}

		public void setInformation( RegulationDef.RegulationType in_type,
		                            int                          in_sub_id )
		{
			int id = in_sub_id;
			// For numeric types the value goes in the label and the sprite is looked up with sub
			// id 0. Example: a number type with value 30 shows "30" and uses the (type, 0) entry.
			if( RegulationUtility.isNumberType( in_type ) ){
				id = 0;
				number_.text = in_sub_id.ToString();
				number_.gameObject.SetActive( true );
			}else{
				number_.gameObject.SetActive( false );
			}

			string sprite_name = getSpriteName( in_type, id );
			// With no matching table entry the sprite stays unchanged.
			if( sprite_name != null ){
				main_.SetSprite( sprite_name );
			}
		}

		void Awake()
		{
			// Caches the tk2dSprite from main_object_, which setInformation needs before it can
			// change the sprite.
			main_ = main_object_.GetComponent<tk2dSprite>();
		}

		
		// スプライト名取得.
		private string getSpriteName( RegulationDef.RegulationType in_type,
		                              int                          in_sub_id )
		{
			// A linear scan that returns the first match, so duplicate keys resolve to the earlier
			// entry.
			foreach( var item in sprite_name_info_ )
			{
				if( ( item.type_ == in_type ) && ( item.sub_id_ == in_sub_id ) )
				{
					return item.name_;
				}
			}
			
			return null;
			
		}			                              
	}
}
