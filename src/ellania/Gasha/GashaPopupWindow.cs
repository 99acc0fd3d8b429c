/*
 * Gacha popup window that can show one item icon with a count. For long messages it grows taller
 * and shifts object_root_ down by half the added height.
 */
using UnityEngine;
using System.Collections.Generic;
using KeyValuePairList = System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ellania.PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>;

namespace ellania.Gasha{
public class GashaPopupWindow : PopupWindow {

	[SerializeField] private GameObject item_icon_prefab_ = null;
	[SerializeField] private Transform icon_root_ = null;
	[SerializeField] private GameObject friend_point_ = null;
	[SerializeField] private TextMesh count_text_ = null;
	[SerializeField] private Transform object_root_ = null;

	/// <summary>
	/// Created on first use by createItemIcon, then reused.
	/// </summary>
	private ItemIcon item_icon_ = null;

	//----------------------------------------public

	public void setItemIcon( int in_prize_type, int in_item_id, int count )
	{
		if( item_icon_ == null ){
			createItemIcon();
		}

		count_text_.text = "× " + count.ToString();

		// Both visuals are hidden first, so at most one of them shows.
		item_icon_.gameObject.SetActive( false );
		friend_point_.SetActive( false );

		// Item id 11 shows the friend_point object instead of an icon.
		if( in_item_id == 11 ){
			friend_point_.SetActive( true );
			return;
		}

		item_icon_.setItem( in_prize_type, in_item_id );
		item_icon_.gameObject.SetActive( true );
	}

	//文字列の長さにより、ウィンドウのサイズ変更の為にオーバーライド
	protected override void setWindow( string in_message, KeyValuePairList in_callback )
	{
    	base.setWindow( in_message, in_callback );
	}

	protected override float getAddHeight( string in_message )
	{
		// Counts the message's lines from its height and the line height. Up to three lines add
		// nothing; each line beyond that adds about one line height, so five lines add roughly
		// two.
		float text_height = TextUtility.getTextLineHeight( message_text );
		float message_height = getTextHeight( in_message );

		int line_num = (int)(message_height / text_height );
		if( line_num == 0 ){ return 0; }

		float add_height = ( ( line_num - 1 ) - 2 ) / unit_line_num * ( text_height * unit_line_num );
		if( add_height < 0 ){ add_height = 0; }

		Vector3 vec = object_root_.localPosition;
		object_root_.localPosition = new Vector3( vec.x, -add_height / 2, vec.z );

		return add_height;
	}

	//----------------------------------------private

	private void createItemIcon()
	{
		// The icon is parented under icon_root_ at half scale and given this window's layer, which
		// is then applied to its children.
		GameObject go = ( GameObject )Instantiate( item_icon_prefab_ );
		go.transform.parent = icon_root_;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = new Vector3( 0.5f, 0.5f, 1f );

		item_icon_ = go.GetComponent<ItemIcon>();
		item_icon_.gameObject.layer = gameObject.layer;
		ScriptHelper.SetLayerAllChildren( item_icon_.transform );
	}

}//class

}//namespace
