/*
 * Renders one explanation row in the gacha info list. It shows either a fixed message, the pack's
 * R/SR/SSR rates, or a list of lineup lines built from a prefab. setItem hides all three sections,
 * shows the one the row type asks for, and recomputes the height that getHeight reports. Lineup
 * lines are created on each call and tracked, so the next setItem or release destroys them first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Gasha
{
    public class GashaExplainItem : GashaBaseItem
    {
        [SerializeField]
        private TextMesh label_text_;
        [SerializeField]
        private BoxText explain_text_;
        [SerializeField]
        private TextMesh[] rate_text_;
        [SerializeField]
        private GameObject rate_info_;
        [SerializeField]
        private string rate_message_;
        [SerializeField]
        private Transform emission_root_;
        [SerializeField]
        private GameObject emission_prefab_;
        /// <summary>
        /// Height of one lineup line. The base layout fits four lines before the row has to grow.
        /// </summary>
        [SerializeField]
        private int eimission_line_h = 16;

        [SerializeField]
        private ObjectPosKeeper obj_pos_keeper_;

        private List<GameObject> object_list_ = new List<GameObject>();

        /// <summary>
        /// Row height from the last setItem: the base of 165 plus height for any lineup lines
        /// beyond four.
        /// </summary>
        private int height_ = 0;

        public override int getHeight()
        {
            return height_;
        }

        public override void setItem( object in_item )
        {
            GashaExplainData data = in_item as GashaExplainData;

            height_ = 165;
            // Lines from an earlier use are destroyed first, because rows are reused with
            // different data.
            destroyObjectAll();

            explain_text_.gameObject.SetActive( false );
            rate_info_.SetActive( false );
            label_text_.gameObject.SetActive( false );

            GachaPack pack = data.pack_;

            float plus_height = 0f;

            switch( data.type_ )
            {
            case GashaExplainData.Type.Explain:
                explain_text_.gameObject.SetActive( true );
                explain_text_.text = rate_message_;
                break;
            case GashaExplainData.Type.RateInfo:
                rate_info_.SetActive( true );
                // Rates are stored scaled by 100 and then truncated: a rate_r of 2550 is shown as
                // 25％.
                rate_text_[0].text = ((int)(pack.rate_r/100f)).ToString()+ "％";
                rate_text_[1].text = ((int)(pack.rate_sr / 100f)).ToString() + "％";
                rate_text_[2].text = ((int)(pack.rate_ssr / 100f)).ToString() + "％";
                label_text_.text = "排出確率";
                label_text_.gameObject.SetActive( true );
                break;
            case GashaExplainData.Type.EmissionList:
                // Only lines beyond the first four add height. With 6 entries at 16 units each, 96
                // - 64 = 32, so the row becomes 197 high. With 3 entries the result is negative
                // and the height stays at 165.
                plus_height = createEmissionList( pack ) - eimission_line_h * 4;
                label_text_.text = "排出内容";
                label_text_.gameObject.SetActive( true );
                if( plus_height > 0f )
                {
                    height_ += (int)plus_height;
                }
                break;
            }

            obj_pos_keeper_.init();
            // The window is spread by the same extra height that was added to height_, so the
            // visuals match the reported row size.
            if( plus_height > 0f ) obj_pos_keeper_.spreadWindow( 0, new Vector2( 0, plus_height ) );
        }

        public override void release()
        {
            destroyObjectAll();
        }
        private float createEmissionList( GachaPack in_gacha_pack )
        {
            // Each line is placed one line height below the previous one, starting at the root's
            // origin and going downward.
            float temp_h = 0;
            float plus_height = 0;
            foreach( var lineup in in_gacha_pack.lineup_list )
            {
                GameObject object_ = Instantiate(emission_prefab_) as GameObject;
                object_.transform.parent = emission_root_;
                object_.transform.localPosition = new Vector3( 0, temp_h );
                object_.GetComponent<GashaEmissionItem>().setItem( lineup );
                temp_h -= eimission_line_h;
                plus_height += eimission_line_h;

                object_list_.Add( object_ );
            }
            return plus_height;
        }
        private void destroyObjectAll()
        {
            foreach( var object_ in object_list_ )
            {
                Destroy( object_ );
            }
            object_list_.Clear();
        }
        private void _adoidanceAOTCompileError()
        {
            List<object> list = new List<object>();
        }
    }
}
