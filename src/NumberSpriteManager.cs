/*
 * Draws a non-negative number with a row of tk2d digit sprites, where list index i holds the 10^i
 * place and index 0 is the ones digit. The SetNumberSprite overloads pick each digit's image from
 * the name of the highest shown sprite. They hide leading zeros unless zero padding is on, and
 * place the sprites along x by index times padding according to the alignment. The short overloads
 * use the serialized padding and zero-padding settings. SetPading, SetAlign and SetSpriteType
 * change what later calls draw.
 */
using System.Collections.Generic;
using UnityEngine;

public class NumberSpriteManager : MonoBehaviour
{
	[SerializeField]
	private List<tk2dSprite> _spriteItemList = new List<tk2dSprite>();

	[SerializeField]
	private int _LastNumberIndex = 0;

	[SerializeField]
	private bool _ZeroPading = false;

	[SerializeField]
	private int _FloorNum = 0;

	public enum ALIGN{
		LEFT = 0,
		RIGHT = 1,
		CENTER = 2,
	}

	[SerializeField]
	private ALIGN _ALIGN = ALIGN.LEFT;

	[SerializeField]
	private float _pading = 1f;

	public void  SetEnabled( bool enabled ){

		foreach(tk2dSprite item in _spriteItemList){
			// Only the renderers change; a later SetNumberSprite turns on every digit it shows and
			// off every leading zero it hides.
			item.renderer.enabled = enabled;
		}
	}

	[SerializeField]
	private Color _Color = Color.white;

	[SerializeField]
	private bool _MoveY = true;

	public void SetNumberSprite( float number, float pading, bool zeroPading )
	{

		bool isExist = false;
		int offsetX = -1;

		int fugetsu = 10;

		// Blank
		string hiddenSpriteName = string.Empty;

		if( _FloorNum > 0 )
		{
			number *= (int)Mathf.Pow( fugetsu, _FloorNum );
		}

		// Turns any negative value into 0; non-negative values pass through.
		number = Mathf.Clamp( number, 0f, number + 1 );
		// Character count of the scaled value, used only for CENTER; a fraction left over after
		// scaling adds its point and digits to the count.
		int itemLenth = number.ToString().Length;

		for( int i = _spriteItemList.Count - 1; i >= 0; i-- )
		{

			int keta = (int)Mathf.Pow( fugetsu, (float)i);
			// Digit at this place: for 35 and i = 1, 35 / 10 % 10 = 3.5, truncated to 3.
			int jo = ( int )( number / keta % fugetsu );

			// Hides zeros until the first non-zero digit from the top; index 0 is never hidden, so
			// the value 0 still draws one digit.
			if( !zeroPading && jo == 0 && !isExist && i > 0 )
			{
				_spriteItemList[i].renderer.enabled = false;
				continue;
			}

			if( offsetX == -1 )
			{
				offsetX = i;
			}
			
			isExist = true;
			
			// The prefix is taken once, from the highest shown sprite: a current name "digit7"
			// gives "digit", and showing 4 then sets "digit4".
			if( hiddenSpriteName == string.Empty )
			{
				hiddenSpriteName = _spriteItemList[i].CurrentSprite.name;
				hiddenSpriteName = hiddenSpriteName.Substring( 0, hiddenSpriteName.Length - 1 );
			}
			
			_spriteItemList[i].SetSprite( hiddenSpriteName + jo );

			Vector3 pos = _spriteItemList[i].transform.localPosition;
			int correction = 0;

			if( _FloorNum > 0 )
			{
				// Fraction places (indices below _FloorNum) shift one padding step right, leaving
				// an empty slot before them; with _FloorNum 1, index 1 sits at -pading and index 0
				// at +pading.
				correction = _FloorNum - 1 >= i ? -1 : 0;
			}

			if( _ALIGN == ALIGN.RIGHT )
			{
				pos = Vector3.left * ( ( i + correction ) * pading );
			}
			else
			{
				// LEFT and CENTER add offsetX steps back so the highest shown digit lands at x = 0
				// and lower places run right. The new position has y = 0; only z is copied from
				// the old one.
				pos = Vector3.left * ( ( i + correction ) * pading ) - Vector3.left * ( offsetX * pading );
			}

			pos.z = _spriteItemList[i].transform.localPosition.z;
			
			_spriteItemList[i].transform.localPosition = pos;
			_spriteItemList[i].renderer.enabled = true;
			
		}

		// Centering poss
		if( _ALIGN == ALIGN.CENTER )
		{
			// CENTER then moves this object left by half the drawn width: 2 characters with pading
			// 10 give x = -(1 * 0.1) / 2 = -0.05. It keeps the object's y and sets its z to 0.
			this.transform.localPosition = new Vector3( -( itemLenth - 1 ) * ( pading / 100f ) / 2f, this.transform.localPosition.y, 0 );
		}
	}

	public void SetNumberSprite( int number, float pading, bool zeroPading )
	{
		bool isExist = false;
		int offsetX = -1;
		int fugetsu = 10;
		
		// Blank
		string hiddenSpriteName = string.Empty;
		
		number = Mathf.Clamp( number, 0, number + 1 );

		for( int i = _spriteItemList.Count - 1; i >= 0; i-- )
		{
			
			int keta = (int)Mathf.Pow( fugetsu, (float)i);
			int jo = ( int )( number / keta % fugetsu );
			
			if( !zeroPading )
			{
				if( jo == 0 && !isExist && i > 0 )
				{
					_spriteItemList[i].renderer.enabled = false;
					continue;
				}
				else
				{
					// Each shown place overwrites this, so the last write is for the lowest shown
					// index.
					_LastNumberIndex = i;
				}
			}

			if( offsetX == -1 )
			{
				offsetX = i;
			}
			
			isExist = true;
			
			if( hiddenSpriteName == string.Empty )
			{
				hiddenSpriteName = _spriteItemList[i].CurrentSprite.name;
				hiddenSpriteName = hiddenSpriteName.Substring( 0, hiddenSpriteName.Length - 1 );
			}
			
			_spriteItemList[i].SetSprite( hiddenSpriteName + jo );

			Vector3 pos = _spriteItemList[i].transform.localPosition;
			if( _ALIGN == ALIGN.RIGHT )
			{
				pos = Vector3.left * ( i * pading );
			}
			else if( _ALIGN == ALIGN.LEFT )
			{
				pos = Vector3.left * ( i * pading ) - Vector3.left * ( offsetX * pading );
			}
			else
			{
				// CENTER spreads the digits evenly around x = 0: three digits (offsetX 2) with
				// pading 10 land at -10, 0 and 10.
				pos = Vector3.left * ( i * pading ) - Vector3.left * ( offsetX * pading ) / 2;
			}

			// When _MoveY is off the sprite keeps its own y; otherwise y stays 0 from the
			// Vector3.left product.
			if( !_MoveY )
			{
				pos.y = _spriteItemList[i].transform.localPosition.y;
			}

			pos.z = _spriteItemList[i].transform.localPosition.z;

			_spriteItemList[i].transform.localPosition = pos;
			_spriteItemList[i].renderer.enabled = true;			
		}
	}

	/// <summary>Sets the number sprite. Uses SetNumberSprite( in_number, float pading, bool zeroPading ).</summary>
	/// <param name="in_number">In number.</param>
	public void SetNumberSprite( float in_number ){
		this.SetNumberSprite( in_number, _pading, _ZeroPading );
	}
	/// <summary>Sets the number sprite. Uses SetNumberSprite( in_number, float pading, bool zeroPading ).</summary>
	/// <param name="in_number">In number.</param>
	public void SetNumberSprite( int in_number ){
		this.SetNumberSprite( in_number, _pading, _ZeroPading );
	}
	/// <summary>Sets the number sprite. Uses SetNumberSprite( in_number, float pading, bool zeroPading ).</summary>
	/// <param name="in_number">In number.</param>
	/// <param name="in_zeroPading">If set to <c>true</c> in_zero pading.</param>
	public void SetNumberSprite( int in_number, bool in_zeroPading ){
		this.SetNumberSprite( in_number, _pading, in_zeroPading );
	}

	public void SetColor( Color color )
	{
		_Color = color;
		_SetColor();
	}

	/// <summary>Sets the type of the sprite.</summary>
	/// <param name="in_collection">In collection.</param>
	/// <param name="in_type">In type.</param>
	public void SetSpriteType( tk2dSpriteCollectionData in_collection, int in_type ){

		// Rebuilds each name from the part before the two characters ahead of its first
		// underscore, the type as two digits, an underscore and the part after its last
		// underscore: "num03_5" with type 7 becomes "num07_5". Each name needs its first
		// underscore at index 2 or later.
		for( int i = _spriteItemList.Count -1 ; i >= 0 ; i-- ){
			
			string mono = _spriteItemList[ i ].CurrentSprite.name;
			string tmp = _spriteItemList[ i ].CurrentSprite.name;

			tmp = tmp.Substring( 0, tmp.IndexOf( "_" ) -2 );
			mono = mono.Substring( mono.LastIndexOf( "_" ) +1 );

			_spriteItemList[ i ].SetSprite( in_collection, string.Format( tmp + "{0:00}_" + mono, in_type ) );
		}
	}

	/// <summary>Sets the align.</summary>
	/// <param name="align">Align.</param>
	public void SetAlign( ALIGN align ){
		_ALIGN = align;
	}

	#region GetMethod
	public Vector3 GetLastItemPosition()
	{
		Vector3 result = Vector3.zero;

		// Falls back to the zero vector when the index is past the end of the list; the result is
		// a world position.
		if( _spriteItemList.Count > _LastNumberIndex )
		{
			result = _spriteItemList[_LastNumberIndex].transform.position;
		}

		return result;
	}
	#endregion
	#region set
	/// <summary>
	/// Sets the padding.
	/// </summary>
	public void SetPading( float in_pading )
	{
		_pading = in_pading;
	}
	#endregion
	/// <summary>Gets the padding.</summary>
	public float GetPadding()
	{
		return _pading;
	}

	private void _SetColor()
	{

		foreach(tk2dSprite item in _spriteItemList){
			item.color = _Color;
		}
	}
}
