/*
 * Stores text and a box width, and each time text is set passes both with the TextMesh to
 * TextUtility.setBoxText; changing box_width alone does not reformat.
 */
using UnityEngine;

namespace ellania
{
	public class BoxText : MonoBehaviour {
		[SerializeField]
		private float box_width_ = 200f;
		public float box_width { get { return box_width_; } set { box_width_ = value; } }

		[SerializeField]
		private string text_;
		public string text { get { return text_;} set { setText( value ); } }

		[SerializeField]
		private TextMesh text_mesh_;
		public TextMesh text_mesh { get { return text_mesh_; } }
		
		public void setText( string l_text )
		{
			text_ = l_text;
			formatText();
		}

		private void formatText()
		{
			TextUtility.setBoxText(text_mesh_, text_, box_width_);
		}

		private void OnValidate()
		{
		}
	}
}
