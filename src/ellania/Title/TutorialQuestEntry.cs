/*
 * Sends a tutorial quest entry request only when TitleMain's stored sequence ID is a tutorial
 * step; otherwise it finishes at once.
 */
using UnityEngine;
using ellania.Tutorial;
using ellania.Tournament;

namespace ellania.Title
{
	[HutongGames.PlayMaker.ActionCategory("Title")]
	public class TutorialQuestEntry : ellania.State.ConnectionBaseState 
	{
		private TutorialSequence sequential_id_ = default(TutorialSequence);

		public override void OnEnter()
		{
			sequential_id_ = (TutorialSequence)TitleMain.instance.tutorial_sequential_id;

			Debug.Log("TutorialQuestEntry sequential_id_ " + sequential_id_);

			if (TutorialController.isTutorial(sequential_id_) == true)
			{
				_request(TutorialQuestEntryRequest.Create());
			}
			else
			{
				Finish();
			}
		}

		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			// Existing tutorial objects are destroyed before new ones are built from this
			// response, so two sets are never stacked. The base success handler runs last.
			TutorialQuestEntryResponse response = in_response as TutorialQuestEntryResponse;

 			//チュートリアルのオブジェクトを積む
			TutorialController.destroyTutorialObject();
			TutorialController.createTutorialObject(sequential_id_,response);

			base._requestSuccess(in_response);
		}
	}
}
