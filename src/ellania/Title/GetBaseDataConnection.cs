/*
 * PlayMaker action that requests base data with argument 1. On success it stores the character,
 * skill and evolve arrays in master_storage and sets TitleMain.tutorial_sequential_id from the
 * server's tutorial progress, unless tutorial skipping forces the end step.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using MiniJSON;
using ellania;
using ellania.Tutorial;

using ellania.State;

namespace ellania.Title
{
	/// <summary>
	/// ゲーム開始時に行う通信
	/// </summary>
	[ActionCategory("Title")]
	public class GetBaseDataConnection : ConnectionBaseState
	{

		public override void OnEnter()
		{				
			_request(GetBaseDataRequest.Create(1));
		}
	
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			GetBaseDataResponse response = in_response as GetBaseDataResponse;

			MasterStorage master_storage = GameSystem.master_storage;
			CharacterBase[] character = response.character_base;
			master_storage.character_ = character;

			SkillBase[] skill = response.skill_base;
			master_storage.skill_ = skill;

			EvolveBase[] evolve = response.evolve_base;
			master_storage.evolve_ = evolve;

			// tutorial_step indexes this table, so 2 yields MapB and 5 yields End; a value outside
			// 0 to 5 throws IndexOutOfRangeException.
			TutorialSequence[] tutorial_sequences = new TutorialSequence[]{
				TutorialSequence.PrologueMovie,
				TutorialSequence.MapA,
				TutorialSequence.MapB,
				TutorialSequence.Launcher_Gasha,
				TutorialSequence.Launcher_Setting,
				TutorialSequence.End
			};

			TitleMain.instance.tutorial_sequential_id = (int)tutorial_sequences[response.tutorial_step];

			// The skip override runs after the lookup, so it wins over any server step.
			if( TitleMain.instance.is_tutorial_skip )
			{
				TitleMain.instance.tutorial_sequential_id = (int)TutorialSequence.End;
			}

			Finish();
		}
    }
}
