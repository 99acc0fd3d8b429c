/*
 * Configures one draw button. It shows the cost as either an item icon or a sprite with a ×point
 * label, a lot count sprite, optional top and bottom info badges taken from the pack's message
 * ids, and an enabled or greyed-out state. Awake caches the button's own collider and sprite, so
 * setItem must not run before Awake.
 */
using UnityEngine;

namespace ellania.Gasha
{
    public class GashaLotButton : MonoBehaviour
    {
        [SerializeField]
        private ItemIcon item_icon_;
        [SerializeField]
        private tk2dSprite item_sprite_;
        [SerializeField]
        private TextMesh item_icon_count_;
        [SerializeField]
        private TextMesh item_sprite_count_;
        [SerializeField]
        private tk2dSprite lot_count_;

        [SerializeField]
        private GameObject info_top_;
        [SerializeField]
        private GameObject info_bottom_;
        [SerializeField]
        private TextMesh info_top_text_;

        private tk2dSprite sprite_;
        private BoxCollider2D collider_;

        public void setItem( GachaPack pack, int prize_type, int item_id, int point, int lot_count, int good_value, bool is_enable )
        {
            //四次元ガルだけはアイコンではなくスプライトがスタンプで設定されるので別物
            if( item_id == 11 )
            {
                item_icon_.gameObject.SetActive( false );
                item_icon_count_.gameObject.SetActive( false );
                item_sprite_.gameObject.SetActive( true );
                item_sprite_count_.gameObject.SetActive( true );
            }else
            {
                item_icon_.gameObject.SetActive( true );
                item_icon_count_.gameObject.SetActive( true );
                item_sprite_.gameObject.SetActive( false );
                item_sprite_count_.gameObject.SetActive( false );

                PrizeData prize = new PrizeData();
                prize.type = prize_type;
                prize.id = item_id;
                item_icon_.setItem( prize );
            }

            // Both count labels get the same text, whichever one is visible: a point value of 300
            // shows as ×300.
            string text = "×"+point;
            item_icon_count_.text = text;
            item_sprite_count_.text = text;

            setLotCount( lot_count );

            //アタッチされていたときのみ
            if( info_top_ != null)
            {
                //上に表示する情報が必要かどうか
                info_top_.SetActive( pack.message_top_id > 0 );

                // A message id from 1 to 5 selects an entry in getInfoTopText's table; only
                // GoodValue inserts a number.
                if( pack.message_top_id > 0 && info_top_text_ != null)
                {
                    int val = 0;

                    switch((GashaDef.MessageTopId)pack.message_top_id)
                    {
                        case GashaDef.MessageTopId.GoodValue:
                            val = good_value;
                            break;
                    }

                    // Remaining shows the pack's own message instead of the fixed text.
                    if(pack.message_top_id == (int)GashaDef.MessageTopId.Remaining)
                    {
                        info_top_text_.text = pack.message;
                    }else {
                        info_top_text_.text = getInfoTopText( pack.message_top_id, val);
                    }
                }
            }
            //アタッチされていたときのみ
            if( info_bottom_ != null)
            {
                //下に表示する情報が必要かどうか
                info_bottom_.SetActive( pack.message_bottom_id > 0 );

                if( pack.message_bottom_id > 0)
                {
                    // Bottom badge id n selects the sprite gasha_rare_info0 followed by n-1, so id
                    // 1 gives gasha_rare_info00.
                    info_bottom_.GetComponent<tk2dSprite>().SetSprite("gasha_rare_info0"+(pack.message_bottom_id-1).ToString());
                }
            }

            // Disabled buttons lose their collider and are tinted 70% grey, including child
            // sprites and both labels.
            collider_.enabled = is_enable;
            Color btn_color = Color.white;
            if(!is_enable)
            {
                btn_color = new Color(0.7f,0.7f,0.7f,1.0f);
            }
            setColor(btn_color);
        }
        string getInfoTopText(int id, int count)
        {
            string[] info = new string[]{"残り{0}回！","{0}個分お得","おまけ付き","イベント中","出現率UP中"};

            // Ids start at 1, so id 2 reads the second entry.
            string ret_str = info[id-1];

            switch((GashaDef.MessageTopId)id)
            {
                case GashaDef.MessageTopId.GoodValue:
                    ret_str = string.Format(info[id-1],count);
                    break;
            }

            return ret_str;
        }

        private void setLotCount(int lot_count)
        {
            if( lot_count_ != null )
            {
                int num = lot_count;
                // Counts of ten or more use the 0 digit sprite, so 10 gives num_gashaBTN_0.
                if(lot_count >= 10)
                {
                    num = 0;
                }

                lot_count_.SetSprite("num_gashaBTN_"+num);
            }
        }


        private void setColor(Color in_color)
        {
            sprite_.color = in_color;

            // Child sprite components are recoloured as well; GetComponentsInChildren also returns
            // the button's own sprite.
            tk2dBaseSprite[] sprites = this.transform.GetComponentsInChildren<tk2dBaseSprite>();
            foreach(tk2dSprite tk2d in sprites)
            {
                tk2d.color = in_color;
            }

            item_icon_count_.color = in_color;
            item_sprite_count_.color = in_color;
        }

        private void Awake()
        {
            collider_ = this.gameObject.GetComponent<BoxCollider2D>();
            sprite_ = this.gameObject.GetComponent<tk2dSprite>();
        }
    }
}
