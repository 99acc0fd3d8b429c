/*
 * Drives the boss character shown on the boss info screen. open and close slide it between preset
 * points of one PointMoveAnimation, and setCharacter swaps the displayed character through the
 * asset bundle loader. Callers poll is_move_end to learn when a slide has finished, and destroying
 * the component disposes the character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

namespace ellania.Boss {

public class BossInfoBoss : MonoBehaviour {

	[SerializeField]
	private	PointMoveAnimation	point_move_;


	[SerializeField]
	private	ellania.Map.PlayerController	boss_;


	#region property
	
	public	bool	is_move_end { get { return point_move_.isEnd(); } }
	
	
	#endregion
	
	public void open()
	{
		StartCoroutine(openCoroutine());
	}
	
	public void close()
	{
		StartCoroutine(closeCoroutine());
	}
	
	private	IEnumerator	openCoroutine( )
	{
		point_move_.current_idx = 0;
		point_move_.resetCurrentdPoint();
		point_move_.setPoint(1);
		while(true)
		{
			if(is_move_end){
				break;
			}
			yield return null;
		}
		
		yield return null;
	}
	
	private	IEnumerator	closeCoroutine( )
	{
		point_move_.current_idx = 1;
		point_move_.resetCurrentdPoint();
		point_move_.setPoint(2);
		while(true)
		{
			if(is_move_end){
				break;
			}
			yield return null;
		}
		yield return null;
	}
	
	public void resetPoint( int index)
	{
		point_move_.current_idx = index;
		point_move_.resetCurrentdPoint();
	}

	/// <summary>
	/// Order matters here: pending asset bundle work is aborted before the new character id is
	/// handed over, loading is started afterwards, and LoadWait is called last.
	/// </summary>
	public void setCharacter( int in_characer_id)
	{
		AssetBundleManager.Abort();
		boss_.setCharacterCallBack(in_characer_id);
		AssetBundleManager.Load(null, null, null, null);
		AssetBundleManager.LoadStorageOrDownloadStart();
		boss_.LoadWait();
	}

	void OnDestroy()
	{
		dispose();
	}

	public void dispose()
	{
		boss_.dispose(true);
	}
}

}
