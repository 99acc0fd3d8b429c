/*
 * Shows an integer as a row of tk2d sprites, with one child sprite per digit and the ones digit at
 * index 0. SetDigit grows or shrinks the child list to the digit count. SetNumber chooses each
 * digit's sprite by name and counts the significant digits. Reposition lays the digits out from
 * right to left and hides leading zeros when suppression is on. The setters route through these
 * methods: collection and naming changes reselect sprites, layout settings only reposition, and
 * color and scale go straight to the existing sprites.
 */
using UnityEngine;

//=============================================================================
/// <summary>
/// スプライト数字表示
/// </summary>
//=============================================================================
public class SpriteNumber : MonoBehaviour
{
    //=============================================================================
    // ■列挙型
    //=============================================================================
    public enum Align
    {
        Left,
        Center,
        Right,
    };
    
    //=============================================================================
    // ■private 変数 
    
    /// <summary>
    /// スプライトシートのプレハブ
    /// </summary>
    [SerializeField]
    private tk2dSpriteCollectionData sprite_collection_data_;
    
    /// <summary>
    /// スプライト
    /// </summary>
    [HideInInspector, SerializeField]
    private tk2dSprite[] number_sprite_list_ = new tk2dSprite[0];
    /// <summary>
    /// スプライトの名前
    /// </summary>
    [SerializeField]
    private string number_sprite_name_ = string.Empty;

    /// <summary>
    /// 使うフォーマットを基準とした文字スプライト名かどうか true:使う false:使わない
    /// </summary>
    [SerializeField]
    private bool number_sprite_name_use_format_ = false;

    /// <summary>
    /// アラインメント
    /// </summary>
    [SerializeField]
    private Align align_ = Align.Right;
    /// <summary>
    /// ゼロ抑制
    /// </summary>
    [SerializeField]
    private bool zero_suppress_ = true;
    /// <summary>
    /// オフセット
    /// </summary>
    [SerializeField]
    private float horizontal_offset_ = 0;
    /// <summary>
    /// 表示桁数
    /// </summary>
    [SerializeField]
    private int digit_ = 0;
    /// <summary>
    /// 数値
    /// </summary>
    [SerializeField]
    private int number_ = 0;
    /// <summary>
    /// 色
    /// </summary>
    [SerializeField]
    private Color color_ = Color.white;
    /// <summary>
    /// 現在の桁数
    /// </summary>
    private int valid_digit_;
    /// <summary>
    /// 大きさ
    /// </summary>
    [SerializeField]
    private Vector3 scale_ = Vector3.one;

    //=============================================================================
    // ■non serialize変数 

    /// <summary>
    /// スプライトシートのプレハブ
    /// </summary>
    public tk2dSpriteCollectionData sprite_collection_data
    {
        get { return sprite_collection_data_; }
        // A new collection makes UpdateSprite reassign every sprite to it and then reselect the
        // digits.
        set { if(value != sprite_collection_data_) { sprite_collection_data_ = value; UpdateSprite(); } }
    }
    /// <summary>
    /// 数値スプライトの名前
    /// </summary>
    public string number_sprite_name
    {
        get { return number_sprite_name_; }
        set { 
                // UpdateSprite runs only when the name actually differs.
                if( string.Compare( number_sprite_name_, value ) != 0 )
                {
                    number_sprite_name_ = value; 
                    UpdateSprite(); 
                }
            }
    }
    /// <summary>
    /// 使うフォーマットを基準とした文字スプライト名かどうか true:使う false:使わない
    /// </summary>
    public bool number_sprite_name_use_format
    {
        get { return number_sprite_name_use_format_; }
        set
        {
            // When true, the name is used as a format string with the digit as its argument (for
            // example "num_{0}" gives "num_7"). When false, the digit is appended to the name.
            if( number_sprite_name_use_format_ != value )
            {
                number_sprite_name_use_format_ = value;
                UpdateSprite();
            }
        }
    }
    //=============================================================================
    /// <summary>
    /// 整列条件
    /// </summary>
    public Align align
    {
        get { return align_; }
        set { if(align_ != value) { align_ = value; Reposition(); } }
    }
    /// <summary>
    /// オフセット量
    /// </summary>
    public float horizontal_offset
    {
        get { return horizontal_offset_; }
        set { if(horizontal_offset_ != value) { horizontal_offset_ = value; Reposition(); } }
    }
    /// <summary>
    /// 表示桁数
    /// </summary>
    public int digit
    {
        get { return digit_; }
        set
        {
            // The setter has no equality check. SetDigit itself rebuilds only when the count
            // differs from the current number of sprites.
            SetDigit(value);
        }
    }
    /// <summary>
    /// 数値
    /// </summary>
    public int number
    {
        get { return number_; }
        set
        {
            // An unchanged value skips both sprite reselection and layout.
            if (number_ != value)
            {
                SetNumber(value);
            }
        }
    }
    /// <summary>
    /// 現在表示されている桁数
    /// </summary>
    public int valid_digit
    {
        get { return valid_digit_; }
    }
    /// <summary>
    /// ゼロ清掃を行うかどうか
    /// </summary>
    public bool zero_suppress
    {
        get { return zero_suppress_; }
        set { if(zero_suppress_ != value) { zero_suppress_ = value; Reposition(); } }
    }
    /// <summary>
    /// 色
    /// </summary>
    public Color color
    {
        get { return color_; }
        set
        {
            color_ = value;
            // Changes apply to existing sprites right away. Sprites created later by SetDigit read
            // color_ and scale_ when they are made.
            foreach( tk2dSprite sprite_instance in number_sprite_list_ )
            {
                sprite_instance.color = color_;
            }
        }
    }
    /// <summary>
    /// 大きさ
    /// </summary>
    public Vector3 scale
    {
        get { return scale_; }
        set
        {
            scale_ = value;
            foreach( tk2dSprite sprite_instance in number_sprite_list_ )
            {
                sprite_instance.scale = scale_;
            }
        }
    }
    
    /// <summary>
    /// 桁数の設定
    /// </summary>
    /// <param name="digit">桁数</param>
    private void SetDigit(int digit)
    {
        digit_ = digit;
        
        // The new count is compared with the actual array length, not the previous digit_.
        if (digit_ != number_sprite_list_.Length)
        {
            //現存の数を引き継ぐ
            tk2dSprite[] new_sprite_list = new tk2dSprite[digit];
            // Existing sprites are kept for the first min(new, old) slots. Going from 3 to 5
            // digits keeps indices 0 to 2.
            for(int i = Mathf.Min(digit_, number_sprite_list_.Length), j = 0; j < i; ++j )
            {
                new_sprite_list[j] = number_sprite_list_[j];
            }
            
            //桁数が増えた場合は追加
            if (digit_ > number_sprite_list_.Length)
            {
                // New children are named Number3, Number4 and so on, parented here with identity
                // rotation. Sprite id 0 is only a placeholder until SetNumber runs.
                for (int i = number_sprite_list_.Length; i < digit_; ++i)
                {
                	GameObject number_instance = new GameObject("Number" + i);
                    number_instance.layer = this.gameObject.layer;
                    
                    number_instance.transform.parent = this.transform;
                    number_instance.transform.localRotation = Quaternion.identity;

                    tk2dSprite sprite_instance = tk2dSprite.AddComponent(number_instance, sprite_collection_data_, 0);
                    sprite_instance.color = color_;
                    sprite_instance.scale = scale_;
                    
                    new_sprite_list[i] = sprite_instance;
                }
            }
            else
            {
                //桁数が減った場合削除
                for (int i = digit_; i < number_sprite_list_.Length; ++i)
                {
                	// Only non-null entries are destroyed, so empty slots in the old array are
                	// skipped.
                	if(number_sprite_list_[i] != null)
                    {
                        GameObject.Destroy(number_sprite_list_[i].gameObject);
                    }
                }
            }

            number_sprite_list_ = new_sprite_list;
            // The current number is re-applied so that new sprites get the right ids and the
            // layout is refreshed for the new count.
            SetNumber(number_);
        }
    }
    /// <summary>
    /// 数値の設定
    /// </summary>
    /// <param name="param">値</param>
    private void SetNumber(int param)
    {
        number_ = param;

        if (number_sprite_list_ == null)
        {
            return;
        }
        valid_digit_ = 0;
        // This working copy is divided by 10 on each pass, so index i receives the digit worth 10
        // to the power i.
        int number = number_;
        for (int i = 0; i < number_sprite_list_.Length; ++i)
        {
            number_sprite_list_[i].spriteId = number_sprite_list_[i].GetSpriteIdByName(number_sprite_name_use_format_ ? string.Format(number_sprite_name_, number % 10 ) : number_sprite_name_ + (number % 10));
            // This records the highest index whose remaining value is still positive. For 205 over
            // 5 sprites, it is set at i 0, 1 and 2, giving 3 after the +1. For 0 it stays 0 and
            // becomes 1, so one zero remains visible.
            if(number > 0)
            {
                valid_digit_ = i;
            }
            number = number / 10;
        }
        valid_digit_ = valid_digit_ + 1;
        Reposition();
    }

    /// <summary>
    /// 再配置
    /// </summary>
    private void Reposition()
    {
        if (number_sprite_list_ == null)
        {
            return;
        }

        Vector3 pos = new Vector3();

        // With suppression on, only the significant digits count toward alignment; otherwise every
        // configured digit does.
        int visible_digit = zero_suppress_ ? valid_digit_ : digit_;
        float total_horizontal_offset = visible_digit * horizontal_offset_;

        switch (align_)
        {
            case Align.Left:
                // Left alignment puts the ones digit at (visible-1)*offset, so the highest visible
                // digit lands at x 0. With 3 visible digits and offset 10, the positions are 20,
                // 10 and 0.
                pos.x = total_horizontal_offset - horizontal_offset_;
                break;
            case Align.Center:
                // Center alignment uses half of the left-aligned start. With 3 digits and offset
                // 10, the positions are 10, 0 and -10, centred on the origin.
                pos.x = (total_horizontal_offset - horizontal_offset_) / 2;
                break;
            case Align.Right:
                // Right alignment anchors the ones digit at 0, and the higher digits extend toward
                // negative x.
                pos.x = 0;
                break;
        }

        for (int i = 0; i < number_sprite_list_.Length; ++i)
        {
            number_sprite_list_[i].transform.localPosition = pos;
            pos.x -= horizontal_offset_;
            // With suppression on, sprites at or beyond valid_digit_ are hidden. With it off, all
            // sprites show, including leading zeros.
            number_sprite_list_[i].gameObject.SetActive(!zero_suppress_ || i < valid_digit_);
        }
    }

    /// <summary>
    /// スプライトの更新
    /// </summary>
    private void UpdateSprite()
    {
        // Each sprite is reset to id 0 in the current collection, and SetNumber then picks the
        // real digit sprites.
        foreach(tk2dSprite sprite_instance in number_sprite_list_)
        {
            sprite_instance.SetSprite(sprite_collection_data_, 0);
        }
        SetNumber(number_);
    }
};
