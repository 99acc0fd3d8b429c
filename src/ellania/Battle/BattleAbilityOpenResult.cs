/*
 * Runs the ability-unlock result screen. Init activates the object, reloads the character image
 * and waits for it. Open slides the background, title and character animations in, then shows the
 * popup and plays each newly unlocked ability point one second apart. Close plays the same
 * animations out and closes the popup. is_move stays true while Open or Close runs, so callers can
 * poll it. Wait arms push so that a tap sets is_toush and releases the waiting callback, and End
 * fires its callback and deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ellania.Battle{
public class BattleAbilityOpenResult : MonoBehaviour
{
	[SerializeField]
	private List<PointAlphaAnimation> base_list_ = new List<PointAlphaAnimation>();
	[SerializeField]
	private PointMoveAnimation title_ = null;
	[SerializeField]
	private PointMoveAnimation title_base = null;
	[SerializeField]
	private PointMoveAnimation character_ = null;
	[SerializeField]
	private List<BattleResultAbilityOpenPoint> point_list_ = new List<BattleResultAbilityOpenPoint>();
	[SerializeField]
	private BattleResultAbilityOpenPopup popup_ = null;
	[SerializeField]
	private BattleResultAbilityOpenCharacter open_character_ = null;
	/// <summary>
	/// Set true when openCoroutine or closeCoroutine starts, and set false only once all their
	/// animations, and for Open also the popup, have finished.
	/// </summary>
	private bool is_move_ = false;
	private bool is_open_ = false;
	/// <summary>
	/// is_push_ gates push(), so taps count only after Wait has been called. is_toush_ is the tap
	/// flag that waitCoroutine polls. initCoroutine clears both.
	/// </summary>
	private bool is_push_ = false;
	private bool is_toush_ = false;
	private int card_id_ = 0;
	private int character_id_ = 0;
	/// <summary>
	/// ability_num_ is how many points are already unlocked and open_ability_num_ is the count
	/// after this unlock. Points with index from ability_num_ up to open_ability_num_ - 1 are
	/// played; for example 2 and 4 play points 2 and 3.
	/// </summary>
	private int open_ability_num_ = 0;
	private int ability_num_ = 0;
	private string ability_message_ = string.Empty;

	public delegate void Callback();

	public int card_id { get { return card_id_; } set { card_id_ = value; } }
	public int character_id { get { return character_id_; } set { character_id_ = value; } }
	public int open_ability_num { get { return open_ability_num_; } set { open_ability_num_ = value; } }
	public int ability_num { get { return ability_num_; } set { ability_num_ = value; } }
	public string ability_message { get { return ability_message_; } set{ ability_message_ = value; } }
	public bool is_move { get { return is_move_; } }
	public bool is_open { get { return is_open_; } }
	public bool is_push { get { return is_push_; } }
	public bool is_toush { get { return is_toush_; } }
	
	public void Init(Callback callback = null)
	{
		gameObject.SetActive(true);
		// The object is activated first because Unity cannot start a coroutine on an inactive
		// GameObject.
		StartCoroutine(initCoroutine(callback));
	}
	
	public void Open(Callback callback = null)
	{
		StartCoroutine(openCoroutine(callback));
	}
	
	public void Close(Callback callback = null)
	{
		StartCoroutine(closeCoroutine(callback));
	}
	
	public void Wait(Callback callback = null)
	{
		is_push_ = true;
		// The flag is raised before the coroutine starts, so any push() from now on is accepted.
		StartCoroutine(waitCoroutine(callback));
	}
	
	public void End(Callback callback = null)
	{
		if(callback != null) {callback();}
		gameObject.SetActive(false);
	}
	
	public void push()
	{
		if(is_push_)
		{
			BattleScene.instance.PlaySe("select");
			is_toush_ = true;
		}
	}
	
	/// <summary>
	/// Toggles between opening and closing without callbacks. is_open_ is changed only here, not by
	/// Open or Close.
	/// </summary>
	public void play()
	{
		if(!is_open_)
		{
			is_open_ = true;
			StartCoroutine(openCoroutine());
		}
		else
		{
			is_open_ = false;
			StartCoroutine(closeCoroutine());
		}
	}
	
	/// <summary>
	/// Checks every animation without stopping early and returns true only when all of them have
	/// finished.
	/// </summary>
	private bool isEnd()
	{
		bool ret = true;
		
		foreach(PointAlphaAnimation base_anime in base_list_)
		{
			if(!base_anime.isEnd())
			{
				ret = false;
			}
		}
		if(!title_.isEnd()) {ret = false;}
		if(!title_base.isEnd()) {ret = false;}
		if(!character_.isEnd()) {ret = false;}
		
		return ret;
	}
	
	//! 演出
	private IEnumerator playCoroutine(Callback callback = null)
	{
		foreach(PointAlphaAnimation base_anime in base_list_)
		{
			base_anime.resetCurrentdPoint();
			int next_point = base_anime.current_idx + 1;
			if(next_point >= base_anime.point_num)
			{
				next_point = 0;
			}
			base_anime.setPoint(next_point);
		}
		title_.resetCurrentdPoint();
		int next_title = title_.current_idx + 1;
		if(next_title >= title_.point_num)
		{
			next_title = 0;
		}
		title_.setPoint(next_title);
		title_base.resetCurrentdPoint();
		int next_title_base = title_base.current_idx + 1;
		if(next_title_base >= title_base.point_num)
		{
			next_title_base = 0;
		}
		title_base.setPoint(next_title_base);
		character_.resetCurrentdPoint();
		int next_character = character_.current_idx + 1;
		if(next_character >= character_.point_num)
		{
			next_character = 0;
		}
		character_.setPoint(next_character);
		
		yield return null;
	}
	
	//! 待機
	private IEnumerator waitCoroutine(Callback callback = null)
	{
		while(true)
		{
			if(is_toush_) {break;}
			yield return null;
		}
		if(callback != null) {callback();}
		
		yield return null;
	}
	
	//! 初期化
  private IEnumerator initCoroutine(Callback callback = null)
  {
		is_push_ = false;
		is_toush_ = false;
		// The previous character image is released and the "adv" bundle unloaded before the image
		// for character_id is requested; the loop below then waits frame by frame for is_load_end.
		open_character_.Dispose();
		AssetBundleManager.Unload("adv");
		open_character_.CreateCharacterImage(character_id);

		while(true)
		{
			if(open_character_.is_load_end) {break;}
			
			yield return null;
		}
		
    if(callback != null) { callback(); }

    yield return null;
  }
	
  private IEnumerator closeCoroutine(Callback callback = null)
  {
    is_move_ = true;

    // Closing moves every animation from point 1 to point 2, carrying on from where openCoroutine
    // left them (point 0 to point 1).
    foreach(PointAlphaAnimation base_anime in base_list_)
		{
			base_anime.resetPoint(1);
			base_anime.setPoint(2);
		}
		title_.resetPoint(1);
		title_.setPoint(2);
		title_base.resetPoint(1);
		title_base.setPoint(2);
		character_.resetPoint(1);
		character_.setPoint(2);
		
		// The popup is closed at the same time as the animations, and the loop below waits only on
		// the animations.
		popup_.close();

    while(true)
    {
      if(isEnd()) {break;}
     
      yield return null;
    }

    is_move_ = false;

    if(callback != null) { callback(); }

    yield return null;
  }
	
  private IEnumerator openCoroutine(Callback callback = null)
  {
    is_move_ = true;
		
		popup_.reset();
		// Points already unlocked are put straight into their finished state, while the rest are
		// reset so they can play.
		for(int i = 0;i < point_list_.Count;i++)
		{
			var point = point_list_[i];
			if(i < ability_num_) {point.resetEnd();}
			else {point.reset();}
		}

		BattleScene.instance.PlaySe("jingle_nurture_l");
		foreach(PointAlphaAnimation base_anime in base_list_)
		{
			base_anime.resetPoint(0);
			base_anime.setPoint(1);
		}
		title_.resetPoint(0);
		title_.setPoint(1);
		title_base.resetPoint(0);
		title_base.setPoint(1);
		character_.resetPoint(0);
		character_.setPoint(1);
		
    while(true)
    {
      if(isEnd()) {break;}
     
      yield return null;
    }
	
		// The message is set after the in-animations finish and before the popup opens.
		popup_.message = ability_message_;
		
		popup_.open();
		
		// Iterates from ability_num_ to the end of the list but plays only indices below
		// open_ability_num_, waiting one second after each; indices past that pass without any
		// wait.
		for(int i = ability_num_;i < point_list_.Count;i++)
		{
			if(i < open_ability_num_)
			{
				var point = point_list_[i];
				
				point.play();
				yield return new WaitForSeconds(1.0f);
			}
		}
		
		// is_move_ is cleared only after the popup has also finished.
		while(true)
    {
      if(popup_.isEnd()) {break;}
     
      yield return null;
    }

    is_move_ = false;

    if(callback != null) { callback(); }

    yield return null;
  }
}
}
