/*
 * Loads the drama list for the quest currently selected in ScenarioMain. OnEnter sends a quest
 * drama list request through the inherited _request, and the base class routes the reply to
 * _requestSuccess or _requestFailure. On success each received drama is appended, in the order the
 * server sent them, to the adventure controller's drama_data_queue. Only after that does the base
 * success handling run.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using ellania.Adventure;
using ellania.State;

namespace ellania.Scenario
{
/// <summary>
/// 通常シナリオドラマ制御に関するクラス
/// </summary>
[ActionCategory("Menu/Scenario")]
public class CommonPrepareConnectionState : ConnectionLauncherDesableState
{
	public PlayMakerFSM adventure_fsm_;


	public GameObject scenario_object_;

	public GameObject adventure_object_;

	// 再生するドラマリストを格納
	private List<global::DramaData> drama_list_ = new List<global::DramaData>();

	public override void OnEnter()
	{
		ScenarioMain l_scenario = Singleton<ScenarioMain>.instance;

		_request ( QuestDramaListRequest.Create( l_scenario.quest_id ) ); 
	}

	protected override void _requestSuccess(ServerWebResponse in_response)
	{
		
		if(in_response == null )
		{
			Debug.LogError("***** in_response is null *****");
			// A null reply returns here, and a reply of the wrong type returns below, so
			// base._requestSuccess never runs for either.
			return;
		}

		// シナリオファイルとセリフを取得
		QuestDramaListResponse l_drama_list_rewponse = in_response as QuestDramaListResponse;

		if ( l_drama_list_rewponse == null )
		{
			Debug.LogError("***** drama_list_rewponse is null *****");
			return;
		}

		foreach ( global::DramaData l_element in l_drama_list_rewponse.drama_list )
		{
			Singleton<ScenarioMain>.instance.adventure_main.drama_data_queue.Enqueue( l_element );
		}
		base._requestSuccess( in_response );
	}

	protected override void _requestFailure(ServerWebResponse in_response)
	{
		base._requestFailure( in_response );
		
	}
}
}
