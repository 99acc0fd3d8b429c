/*
 * One row of the item list. setItem copies an ItemData's name, text, count and used flag into the
 * row's text meshes, sprite and icon, and keeps the data. onSelect and onDescription send that
 * stored data to the parent transform by SendMessage, using the names "_select" and "_descript".
 * ItemEventEistner has private handlers with those names, which raise its select and description
 * events.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Items
{
	public class CreateItem : BaseItem<ItemData>
	{

		ItemData				item_base_;
		
		/// <summary>
		/// ボタンイメージ部分.
		/// </summary>
		[SerializeField]
		private GraphicIcon	graphic_icon_ = null;
		
		/// <summary>
		/// 名前のラベル.
		/// </summary>
		[SerializeField]
		private TextMesh	item_name_ = null;
		
		/// <summary>
		/// 説明文のラベル.
		/// </summary>
		[SerializeField]
		private TextMesh	item_text_ = null;
		
		/// <summary>
		/// 使用済みスプライト.
		/// </summary>
		[SerializeField]
		private GameObject	use_sprite_ = null;
		
		/// <summary>
		/// 所持してる個数.
		/// </summary>
		[SerializeField]
		private TextMesh	item_count_ = null;

		/// <summary>
		/// The height reported by getHeight; it is 200 unless the inspector sets another value.
		/// </summary>
		[SerializeField]
		private int			height_ = 200;

		public override int getHeight()
		{
			return height_;
		}
		
		/// <summary>
		/// アイテム情報の受け取り.
		/// </summary>
		/// <param name="in_item">アイテム情報</param>
		public override void setItem( ItemData in_item )
		{
			item_base_ = in_item;
			item_name_.text = item_base_.name;
			string[] txt_array = item_base_.text.Split('\n');
			item_text_.text = txt_array[0];
			item_text_.text = item_base_.text;
			// The count is shown as " × " followed by the number, so 3 gives " × 3".
			item_count_.text = " × " + item_base_.num.ToString();
			// Any nonzero is_use shows the used sprite and zero hides it. Setting it both ways
			// keeps the sprite right when a row gets new data.
			if( item_base_.is_use != 0 )
			{
				use_sprite_.SetActive( true );
			}
			else
			{
				use_sprite_.SetActive( false );
			}
			graphic_icon_.setItem( item_base_ );
		}
		
		/// <summary>
		/// クリック検知.
		/// </summary>
		override protected void	onClick()
		{

		}
		
		/// <summary>
		/// アイテム選択用の呼び出し先.
		/// </summary>
		protected void	onSelect()
		{
			// Sends null if setItem has not been called yet.
			transform.parent.SendMessage( "_select", item_base_ );
		}
		
		/// <summary>
		/// アイテム説明用の呼び出し先.
		/// </summary>
		protected void	onDescription()
		{
			transform.parent.SendMessage( "_descript", item_base_ );
		}

		private void _adoidanceAOTCompileError()
		{
			List< KeyValuePair< ItemData, Transform > > l_kv = new List< KeyValuePair<ItemData, Transform> >();
		}
	}
}
