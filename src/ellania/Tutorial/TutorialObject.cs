/*
 * Runs the scripted tutorial: setScene turns a sequence step into scene changes, and checkTiming
 * starts the one scripted event whose step and timing both match. An entry in event_list_ is set
 * to null when it starts, so each runs at most once per instance. playTutorial drives an event
 * through init, per-frame update until end_trigger, and final, then advances TutorialController's
 * sequence. Entries flagged to continue re-run checkTiming with the new step and the same timing,
 * so several events can chain from one trigger.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace ellania.Tutorial {
	public class TutorialObject : MonoBehaviour {
		/// <summary>
		/// チュートリアル開始クエストレスポンス
		/// </summary>
		private TutorialQuestEntryResponse data_ = null;
		/// <summary>
		/// Timing of the latest checkTiming call; a continuation re-checks with it, so a newer call
		/// made while an event runs changes the timing the chain uses.
		/// </summary>
		private TutorialTiming current_timing_;
		
		/// <summary>
		/// setScene's Start and OpeningMovie branches read prologue and opening fields from this,
		/// so it must be set by then or those branches throw a NullReferenceException.
		/// </summary>
		public TutorialQuestEntryResponse data {
			get { return data_; }
			set { data_ = value; }
		}

		/// <summary>
		/// チュートリアルイベント実行データ
		/// </summary>
		private class EventData {
			public TutorialSequence id;
			public TutorialTiming timing;
			public TutorialEvent event_data;
			/// <summary>
			/// When true, playTutorial calls checkTiming again after this event ends, so the next
			/// matching entry starts without a new trigger.
			/// </summary>
			public bool event_continue;

			public EventData(TutorialSequence in_id, TutorialTiming in_timing, TutorialEvent in_event_data, bool in_event_continue) {
				id = in_id;
				timing = in_timing;
				event_data = in_event_data;
				event_continue = in_event_continue;
			}
		}

		/// <summary>
		/// Scanned from the front and the first match wins. Example: BattleA_1turn1adv continues,
		/// so if the controller's next step is BattleA_1turn1atk, the attack event starts as soon
		/// as the adventure event ends, still at BattleTurnStart.
		/// </summary>
		private List<EventData> event_list_ = new List<EventData>() {
			new EventData(TutorialSequence.BattleA_1turn1lockskl, TutorialTiming.BattleWaveStart, new TutorialRashButtonEnable(0), false),
			new EventData(TutorialSequence.BattleA_1turn1adv, TutorialTiming.BattleTurnStart, new TutorialAdventure(0), true),
			new EventData(TutorialSequence.BattleA_1turn1atk, TutorialTiming.BattleTurnStart, new TutorialAttack(0), false),
			new EventData(TutorialSequence.BattleA_2wave, TutorialTiming.BattleWaveStart, new TutorialEvent(0), false),
			new EventData(TutorialSequence.BattleA_2turn1tgt, TutorialTiming.BattleTurnStart, new TutorialTargetOnly(0), true),
			new EventData(TutorialSequence.BattleA_2turn1cls, TutorialTiming.BattleTurnStart, new TutorialClass(0), true),
			new EventData(TutorialSequence.BattleA_2turn1cls2, TutorialTiming.BattleTurnStart, new TutorialClass(1), true),
			new EventData(TutorialSequence.BattleA_2turn1unlockskl, TutorialTiming.BattleTurnStart, new TutorialRashButtonEnable(2), true),
			new EventData(TutorialSequence.BattleA_2turn1zyarazyara, TutorialTiming.BattleTurnStart, new TutorialZyarazyara(0), false),
			new EventData(TutorialSequence.BattleA_3wave, TutorialTiming.BattleWaveStart, new TutorialEvent(0), false),
			new EventData(TutorialSequence.BattleA_3turn1adv, TutorialTiming.BattleTurnStart, new TutorialAdventure(1), true),
			new EventData(TutorialSequence.BattleA_3turn1Apri, TutorialTiming.BattleTurnStart, new TutorialBossWaveStart(0), false),
			new EventData(TutorialSequence.BattleA_3turn2unlockskl, TutorialTiming.BattleTurnStart, new TutorialRashButtonEnable(1), true),
			new EventData(TutorialSequence.BattleA_3turn2linked, TutorialTiming.BattleTurnStart, new TutorialLinked(1), true),
			new EventData(TutorialSequence.BattleA_3turn3adv, TutorialTiming.BattleTurnStart, new TutorialAdventure(2), true),
			new EventData(TutorialSequence.BattleA_3turn3skl, TutorialTiming.BattleTurnStart, new TutorialUseSkill(0), false),
			new EventData(TutorialSequence.BattleA_4turn1adv, TutorialTiming.BattleTurnStart, new TutorialAdventure(3), false),
			new EventData(TutorialSequence.BattleA_4turn1wait, TutorialTiming.BattleTurnStart, new TutorialEvent(-1), false),
			new EventData(TutorialSequence.BattleA_4turn2adv, TutorialTiming.BattleTurnStart, new TutorialAdventure(4), false),
			new EventData(TutorialSequence.BattleB_1wave, TutorialTiming.BattleWaveStart, new TutorialWave(0), false),
			new EventData(TutorialSequence.BattleB_1turn1wave, TutorialTiming.BattleTurnStart, new TutorialWave(1), false),
			new EventData(TutorialSequence.BattleB_ResultRankUp, TutorialTiming.BattleResultRankUpStart, new TutorialResult(0), false),
			new EventData(TutorialSequence.BattleB_ResultFollow, TutorialTiming.BattleResultFollowStart, new TutorialFollow(0), false),
			new EventData(TutorialSequence.BattleC_1wave, TutorialTiming.BattleWaveStart, new TutorialEvent(0), true),
			new EventData(TutorialSequence.BattleC_1wave_Apri, TutorialTiming.BattleTurnStart, new TutorialThreeWaveBoss(1), false),
			new EventData(TutorialSequence.BattleC_2wave, TutorialTiming.BattleWaveStart, new TutorialEvent(0), false),
			new EventData(TutorialSequence.BattleC_2turn1adv, TutorialTiming.BattleTurnStart, new TutorialAdventure(5), false),
			new EventData(TutorialSequence.BattleC_3wave, TutorialTiming.BattleWaveStart, new TutorialEvent(0), false),
			new EventData(TutorialSequence.BattleC_3turn1adv, TutorialTiming.BattleTurnStart, new TutorialAdventure(6), false),
			new EventData(TutorialSequence.MapA, TutorialTiming.SceneStart, new TutorialMap(1), false),
			new EventData(TutorialSequence.MapB, TutorialTiming.SceneStart, new TutorialMap(2), false),
			new EventData(TutorialSequence.Launcher_Gasha, TutorialTiming.SceneStart, new TutorialLauncher(2), false),
			new EventData(TutorialSequence.Gasha, TutorialTiming.SceneStart, new TutorialGasha(0), false),
			new EventData(TutorialSequence.Launcher_Setting, TutorialTiming.SceneStart, new TutorialLauncher(1), false),
			new EventData(TutorialSequence.Menu_Setting, TutorialTiming.SceneStart, new TutorialFriendMenu(0), false),
			new EventData(TutorialSequence.Setting, TutorialTiming.SceneStart, new TutorialSetting(0), false),
			new EventData(TutorialSequence.TutorialEnd, TutorialTiming.SceneStart, new TutorialEnd(0), false),
			new EventData(TutorialSequence.BattlePiece, TutorialTiming.BattleTurnStart, new TutorialBattlePiece(2), false)
		};

		/// <summary>
		/// Special steps add a scene hop or movie and advance the sequence themselves; End destroys
		/// this object, and any other step only changes scene, leaving the sequence unchanged.
		/// </summary>
		public void setScene(TutorialSequence in_sequential_id, string in_scene_name, object in_param) {
			Debug.Log("setScene " + in_sequential_id);
			if (in_sequential_id == TutorialSequence.Start) {
				// The follow-up scene is queued first, then the movie scene is set with the
				// prologue anime as its parameter.
				GameSystem.scene_manager.setNextScene("TutorialConnection", data_.prologue_quest_id);
				GameSystem.scene_manager.setScene("Movie", data_.prologue_anime);
				TutorialController.addSequence();
			} else if (in_sequential_id == TutorialSequence.NameInput) {
				TutorialController.destroyTutorialAdventureObject();
				GameSystem.scene_manager.setNextScene("TutorialInputName", null);
				GameSystem.scene_manager.setScene("Adventure", in_param);
				TutorialController.addSequence();
			} else if (in_sequential_id == TutorialSequence.BattleB) {
				GameSystem.scene_manager.setScene(in_scene_name, null);
				TutorialController.addSequence();
			} else if (in_sequential_id == TutorialSequence.OpeningMovie) {
				GameSystem.scene_manager.setNextScene(in_scene_name, null);
				GameSystem.scene_manager.setScene("Movie", data_.opening_anime);
				TutorialController.addSequence();
			} else if (in_sequential_id == TutorialSequence.End) {
				// Destroying the GameObject also stops any playTutorial coroutine this component
				// still runs; the sequence is not advanced here.
				Object.Destroy(gameObject);
			} else {
				GameSystem.scene_manager.setScene(in_scene_name, in_param);
			}
		}

		/// <summary>
		/// Does nothing when no live entry matches; at most one event starts per call, and a
		/// continuing event leads to a nested call from playTutorial.
		/// </summary>
		public void checkTiming(TutorialSequence in_sequential_id, TutorialTiming in_timing) {
			Debug.Log("Object checkTiming( " + in_timing + " ) " + in_sequential_id);

			current_timing_ = in_timing;
			for (int i = 0; i < event_list_.Count; ++i) {
				EventData event_data = event_list_[i];
				// Null marks an entry that has already started.
				if (event_data == null) { continue; }
				if (event_data.id == in_sequential_id && event_data.timing == current_timing_) {
					Debug.Log("call:tutorial : " + in_sequential_id);
					// Cleared before StartCoroutine, because the coroutine runs synchronously up
					// to its first yield and, if the event ends at once, re-enters checkTiming
					// within this call; the entry must not match again.
					event_list_[i] = null;
					StartCoroutine(playTutorial(event_data.event_data, event_data.event_continue));
					break;
				}
			}
		}

		private IEnumerator playTutorial(TutorialEvent in_event, bool in_event_continue) {
			in_event.init();
			while (true) {
				in_event.update();
				// Checked after update, so update runs at least once; an event that ends on its
				// first update finishes without waiting a frame.
				if (in_event.end_trigger()) { break; }
				yield return 0;
			}

			in_event.final();
			// The sequence advances only after final, so the continuation below looks up the next
			// step.
			TutorialController.addSequence();

			if (in_event_continue == true) {
				checkTiming(TutorialController.sequential_id, current_timing_);
			}
			yield break;
		}
	}
}
