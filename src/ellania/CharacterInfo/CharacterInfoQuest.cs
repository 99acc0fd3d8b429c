/*
 * Shows the quest frame: setText fills a label by TextId, and setEnable(false) greys it out once.
 */
using UnityEngine;

namespace ellania.CharacterInfo
{
	// キャラ情報のクエスト枠.
	public class CharacterInfoQuest : MonoBehaviour
	{
		public enum TextId : int{
			QuestName,		//!< クエスト名.
			QuestLvLabel,	//!< レベルラベル.
			QuestLvNum,		//!< レベル数字.
			QuestPlaceLabel,	//!< 場所ラベル.
			QuestPlace	,	//!< 場所.
		};

		[SerializeField]
		private GameObject 	base_;						//!< 表示オブジェクト本体.
		[SerializeField]
		private GameObject	button_;					//!< ボタンオブジェクト.
		[SerializeField]
		private TextMesh[]	text_list_;					//!< 表示テキストリスト.

		private tk2dSprite	sprite_;						//!< baseの持つスプライト
		private bool		enable_= true;				//!< 現在の有効フラグ.

		public	tk2dSprite	sprite		{ get { return sprite_; } }	//!< baseスプライト

		// active.
		public	void	setActive( bool in_enable )
		{
			base_.SetActive( in_enable );
		}

		// 有効化と無効化.
		public void		setEnable( bool in_enable )
		{
			// Only acts when disabling an enabled frame: sprites turn grey, text RGB is halved
			// (0.8 becomes 0.4) and the collider is switched off; a second call does nothing and
			// setEnable(true) never restores the colors.
			if( !in_enable && enable_ != in_enable )
			{
				sprite_.color = Color.gray;
				button_.GetComponent<tk2dSprite>().color = Color.gray;
				foreach( TextMesh text in text_list_ )
				{
					Color c = text.color;
					text.color = new Color( c.r / 2.0f, c.g / 2.0f, c.b / 2.0f, c.a );
				}

				setColliderEnable( in_enable );

				enable_ = in_enable;
			}
		}

		// 有効化と無効化.
		public void		setColliderEnable( bool in_enable )
		{
			button_.GetComponent<BoxCollider2D>().enabled = in_enable;
		}

		// セットする.
		public void	setText( TextId text_id, string in_text )
		{
			text_list_[ (int)text_id ].text = in_text;
		}


		private void	Awake()
		{
			sprite_ = base_.GetComponent<tk2dSprite>();
		}

	}
}
