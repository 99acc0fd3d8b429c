/*
 * Plays the loading screen: a blinking text sprite and a looping sprite animation in every mode,
 * plus scrolling random backgrounds and a tip in the long mode, and a percent counter in download
 * mode. The Start methods reset state and show the parts they use. Update advances each part once
 * per frame while a mode is set. EndLoading hides all parts and stops updates unless
 * lockEnable(true) was called. Download progress comes from addLoadCounter and the
 * AssetBundleDownload's progress.
 */
using UnityEngine;

namespace ellania
{
public class LoadingAnime : MonoBehaviour
{
	private enum LoadingType
	{
		kNone = -1,
		kShort,
		kLong,
		kDownload,
		kMax,
	};
	private LoadingType	loading_type_	= LoadingType.kNone;

	[SerializeField]
	private tk2dSprite	now_loading_	= null;
	[SerializeField]
	private float		fade_time_		= 1.5f;
	private float		fade_time_cnt_	= 0.0f;
	private bool		fade_in_		= false;

	[SerializeField]
	private tk2dSprite	apuri_			= null;
	[SerializeField]
	private float		move_time_		= 0.2f;
	/// <summary>
	/// Frame order for the looping sprite: ids 0, 1, 2, 1, then back to 0, so the animation swings
	/// back and forth.
	/// </summary>
	private int[]		move_table_		= new int[]{ 0, 1, 2, 1 };
	private float		move_time_cnt_	= 0.0f;
	private int			move_cnt_		= 0;

	[SerializeField]
	private tk2dSprite	bg1_			= null;
	[SerializeField]
	private tk2dSprite	bg2_			= null;
	[SerializeField]
	private float		bg_time_		= 8.0f;
	private float[]		bg_time_cnt_	= new float[2];
	private int			bg_random_		= 0;
	/// <summary>
	/// The two background sprites; only the first bg_index_ of them advance.
	/// </summary>
	private tk2dSprite[] bg_list_		= new tk2dSprite[2];
	private int			bg_index_		= 0;

	[SerializeField]
	private GameObject	tips_			= null;
	[SerializeField]
	private TextMesh	tips_text_		= null;

	[SerializeField]
	private GameObject	number_object_	= null;
	[SerializeField]
	private NumberSpriteManager number_		= null;

	[SerializeField]
	private AssetBundleDownload asset_download_ = null;

	private int			load_counter_	= 0;
	private int			load_max_		= 0;

	/// <summary>
	/// Percent last shown; within one download it only rises, so a dip in the computed progress
	/// does not move the number back.
	/// </summary>
	private int			drow_			= 0;

	private bool		lock_			= false;

	void Update()
	{
		if( loading_type_ == LoadingType.kNone )
		{
			return;
		}

		UpdateNowLoading();
		UpdateApuri();
		UpdateBackGround();
		UpdateNumber();
	}

	public void lockEnable( bool in_lock )
	{
		Debug.Log( "anime lock:" + in_lock );
		lock_ = in_lock;
	}

	public void StartDownLoading( int in_max )
	{
		StartShortLoading();
		// in_max must be above zero, since UpdateNumber divides by it.
		loading_type_ = LoadingType.kDownload;
		load_counter_ = 0;
		drow_ = 0;
		load_max_ = in_max;
		number_object_.gameObject.SetActive( true );
		number_.SetNumberSprite(0);
	}

	public void StartLongDownLoading( int in_max )
	{
		StartLongLoading();
		// The type ends as kDownload, so the kLong check in UpdateBackGround keeps the first
		// background still while the counter runs.
		loading_type_ = LoadingType.kDownload;
		load_counter_ = 0;
		drow_ = 0;
		load_max_ = in_max;
		number_object_.gameObject.SetActive( true );
		number_.SetNumberSprite(0);
	}

	public void addLoadCounter()
	{
		load_counter_++;
	}

	public void StartShortLoading()
	{
		enabled				= true;
		loading_type_		= LoadingType.kShort;
		fade_time_cnt_		= 0.0f;
		fade_in_			= false;
		now_loading_.gameObject.SetActive( true );
		SetNowLodingAlpha();
		move_time_cnt_		= 0.0f;
		move_cnt_			= 0;
		apuri_.gameObject.SetActive( true );
		SetApuriMove();
	}

	public void StartLongLoading( int tips_type = 0 )
	{
		StartShortLoading();
		loading_type_		= LoadingType.kLong;

		bg_list_[0]			= bg1_;
		bg_list_[1]			= bg2_;
		bg_time_cnt_[0]		= 0.0f;
		bg_time_cnt_[1]		= 0.0f;
		// -1 lets the first random pick take any image id.
		bg_random_			= -1;
		bg_index_			= 1;
		bg1_.gameObject.SetActive( true );
		SetBackGround( bg1_ );

		tips_.SetActive( true );
		SetTipsMessage( tips_type );
	}

	public void EndLoading()
	{
		// While locked, EndLoading leaves everything shown and running.
		if( lock_ )
		{
			return;
		}
		enabled				= false;
		loading_type_		= LoadingType.kNone;
		now_loading_.gameObject.SetActive( false );
		apuri_.gameObject.SetActive( false );
		bg1_.gameObject.SetActive( false );
		bg2_.gameObject.SetActive( false );
		tips_.SetActive( false );
		number_object_.gameObject.SetActive( false );
	}

	public void SetTipsMessage( int tips_type )
	{
		string message = GameSystem.master_storage.getTipsMessage( tips_type );
		if( !string.IsNullOrEmpty( message ) )
		{
			tips_text_.text = message;
		}
	}

	private void UpdateNowLoading()
	{
		fade_time_cnt_ += Time.deltaTime;
		if( fade_time_cnt_ >= fade_time_ )
		{
			fade_time_cnt_	= 0.0f;
			fade_in_		= !fade_in_;
		}
		SetNowLodingAlpha();
	}
	private void SetNowLodingAlpha()
	{
		Color color		= now_loading_.color;
		float lerp		= fade_time_cnt_ / fade_time_;
		// Alpha follows the timer: with fade_time_ 1.5 and 0.75 s elapsed it is 0.5; it starts at
		// 1 and fades out first, since fade_in_ starts false.
		color.a			=  fade_in_ ? lerp : 1.0f - lerp;
		now_loading_.color	= color;
	}

	private void UpdateApuri()
	{
		move_time_cnt_ += Time.deltaTime;
		if( move_time_cnt_ >= move_time_ )
		{
			move_time_cnt_ = 0.0f;
			move_cnt_ = ( move_cnt_ + 1 ) % move_table_.Length;
			SetApuriMove();
		}
	}
	private void SetApuriMove()
	{
		int move_id		= move_table_[move_cnt_];
		apuri_.spriteId	= apuri_.GetSpriteIdByName( "loading_apuri_move_" + move_id.ToString( "D2" ) );
	}

	private void UpdateBackGround()
	{
		if( loading_type_ != LoadingType.kLong )
		{
			return;
		}

		for( int i = 0; i < bg_list_.Length; ++i )
		{
			if( i >= bg_index_ )
			{
				break;
			}
			bg_time_cnt_[i] += Time.deltaTime;
			if( bg_time_cnt_[i] >= bg_time_ )
			{
				bg_time_cnt_[i] = 0.0f;
				SetBackGround( bg_list_[i] );
			}
			BackGroundMove( bg_list_[i], bg_time_cnt_[i] );
		}
	}

	private void UpdateNumber()
	{
		if( loading_type_ != LoadingType.kDownload )
		{
			return;
		}

		int now_download = (int)Mathf.Floor( asset_download_.GetProgress() * 100 );
		// Combines finished items with the current download's share: with load_max_ 4, 2 finished
		// and progress 0.5, now = 50 + 50 / 4 = 62 in integer division.
		int now_load_counter = (int)Mathf.Floor( load_counter_ * 100 / load_max_ );

		int now = now_load_counter + now_download / load_max_;

		if( drow_ <= now )
		{
			drow_ = Mathf.Clamp( now, 0, 100 );
		}
		number_.SetNumberSprite( drow_ );
	}

	private int GetBackGroundID()
	{
		int random = 0;
		do
		{
			// Random.Range with ints excludes the upper bound, so ids run 0 to 9, never repeating
			// the previous pick.
			random = Random.Range( 0, 10 );
		}
		while( random == bg_random_ );
		bg_random_ = random;

		return random;
	}

	private void SetBackGround( tk2dSprite bg )
	{
		int id = GetBackGroundID();
		bg.spriteId = bg.GetSpriteIdByName( "loading_bg" + id.ToString( "D2" ) );
		bg.gameObject.GetComponent<tk2dSpriteAlphaAnimation>().play();
	}

	private void BackGroundMove( tk2dSprite bg , float time )
	{
		float s_pos		= 160.0f;
		float e_pos		= -160.0f;

		float move_pos	= e_pos - s_pos;

		// x runs from 160 to -160 as the timer goes from 0 to bg_time_, with z = -x / 100, so
		// depth goes from -1.6 to 1.6.
		float move		= s_pos + move_pos * ( time / bg_time_ );

		float z_pos		= move * 0.01f;

		bg.transform.localPosition = new Vector3( move, 0.0f, -z_pos );

		// Near the midpoint (x from -5 to 0) the alpha animation is reversed on each such frame,
		// and the first time the second background starts, so the two run half a cycle apart.
		if( move <= 0.0f && move >= -5.0f )
		{
			tk2dSpriteAlphaAnimation animation = bg.gameObject.GetComponent<tk2dSpriteAlphaAnimation>();
			animation.reverse();

			if( bg_index_ < bg_list_.Length )
			{
				bg2_.gameObject.SetActive( true );
				SetBackGround( bg2_ );
				bg_index_ += 1;
			}
		}
	}
}
}
