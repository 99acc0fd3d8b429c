/*
 * Builds the boss selection list from BossSelectItem copies of a master object and animates them.
 * open and close first reposition every row and disable taps, then start each row's slide 0.05
 * seconds apart, wait until all rows have finished, and re-enable taps. A row tap arrives here as
 * _pushBoss, which records the selection and hands the boss data to the level list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

namespace ellania.Boss {

public class BossSelectList : BaseList<BossBattleData>{

	[SerializeField]
	private BossSelectItem master_object_;

	[SerializeField]
	private	PointMoveAnimation	point_move_;

	private int select_id_;
	private	bool is_select_;
	
	#region property
	
	public int select_id{
		get{ return select_id_;	}
		set{select_id_ = value;}
	}
	
	public bool is_select{
		get{ return is_select_;	}
		set{is_select_ = value;}
	}
	
	#endregion

	public void open()
	{
		StartCoroutine(openCoroutine());
	}

	public void close()
	{
		StartCoroutine(closeCoroutine());
	}

	/// <summary>
	/// Returns true when no row is still moving, including when the list is empty.
	/// </summary>
	public bool isEnd()
	{
		bool endFlg = true;
		foreach(KeyValuePair<BossBattleData, Transform> jo in item_object_list){
			if(jo.Value.GetComponent<BossSelectItem>().is_move_end == false){
				endFlg = false;
			}
			
		}
		
		return endFlg;
	}

	public void openTab()
	{
		point_move_.current_idx = 0;
		point_move_.resetCurrentdPoint();
		point_move_.setPoint(1);
	}
	
	public void closeTab()
	{
		point_move_.current_idx = 1;
		point_move_.resetCurrentdPoint();
		point_move_.setPoint(0);
	}

	private void resetPoint( int in_point_idx) 
	{
		foreach(KeyValuePair<BossBattleData, Transform> jo in item_object_list){
			jo.Value.GetComponent<BossSelectItem>().resetPoint(in_point_idx);
		}
	}

	private	void	itemEnabled( bool	in_enabled)
	{
		foreach(KeyValuePair<BossBattleData, Transform> jo in item_object_list){
			jo.Value.GetComponent<BossSelectItem>().item_enabled = in_enabled;
		}
	}

	private	IEnumerator	openCoroutine( )
	{
		resetPoint(0);
		itemEnabled(false);
		// Row starts are staggered; with 4 rows, the last slide begins 0.15 seconds after the
		// first.
		foreach(KeyValuePair<BossBattleData, Transform> data in item_object_list){
			data.Value.GetComponent<BossSelectItem>().open();
			yield return new WaitForSeconds(0.05f);
		}
		while(true)
		{
			if(isEnd()){
				break;
			}
			yield return null;
		}
		itemEnabled(true);
		yield return null;
	}

	private	IEnumerator	closeCoroutine( )
	{
		resetPoint(1);
		itemEnabled(false);
		foreach(KeyValuePair<BossBattleData, Transform> data in item_object_list){
			data.Value.GetComponent<BossSelectItem>().close();
			yield return new WaitForSeconds(0.05f);
		}
		while(true)
		{
			if(isEnd()){
				break;
			}
			yield return null;
		}
		itemEnabled(true);
		yield return null;
	}

	private	void	Awake()
	{
		
		base.initialize<BossSelectItem>(master_object_);
		
	}

	#region push event

	/// <summary>
	/// Marks a selection, closes the area menu and gives the data to the level list. It then looks
	/// up the selection id from the area menu and caches it in the shared game data.
	/// </summary>
	private void _pushBoss( BossBattleData in_data)
	{
		Debug.Log("push:" + in_data.boss_name );
		Singleton<BossSelectMain>.instance.playSe("select");
		is_select_ = true;
		Singleton<BossSelectMain>.instance.area_menu.close();
		Singleton<BossSelectMain>.instance.level_list.setBossSelectData(in_data);
		select_id_ = Singleton<BossSelectMain>.instance.area_menu.getBossBattleDataID( in_data);
		Singleton<BossSelectMain>.instance.cacheSelect( select_id_);
	}
	
	#endregion


}

}
