/*
 * Shows tutorial text and an animated "next" icon. setMessage takes either an ID, looked up in the
 * inspector-filled message_data_list_, or a key passed to TutorialMessage. While the icon is
 * enabled, Update advances it one sprite at least every 0.05 seconds through a back-and-forth
 * cycle of six frames.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Tutorial
{
	/// <summary>
	/// チュートリアルのウィンドウ
	/// </summary>
	public class TutorialWindow : MonoBehaviour {
		/// <summary>
		/// メッセージID
		/// </summary>
		public enum TurtorialMessageID {
			/// <summary>
			/// Unity stores these values as integers in message_data_list_, so inserting or
			/// reordering members remaps entries already set in the inspector.
			/// </summary>
			PlayerParty,
			EnemyParty,
			CommandArea,
			Attack,
			Combo,
			Target,
			Skill,
			SkillSelect,
			UseSkill,
			SelectPlace,
			DescriptionQuest,
			DescriptionAp,
			DescriptionApInfo,
			SelectQuest,
			DescriptionFriend,
			SelectFriend,
			Sortie,
			LauncherGasha,
			LauncherParty,
			RareGashaPull,
			RareGashaPullOk,
			DescriptionSetting,
			DescriptionSetting2,
			SwapPositionCharacter,
			DescriptionSwapPosition,
			DescriptionAddPartyCharacter,
			AddPartyCharacter,
			CompletionAddPartyCharacter,
			DescriptionLeaderSwitching,
			DescriptionLeaderSwitching2,
			LeaveSetting,
			LeaveSetting2,
			DescriptionCost,
			PartyTutorialEnd,
			MenuParty,
			SelectGround,
			TutorialEnd1,
			TutorialEnd2,
			ClassFighter1,
			ClassFighter2,
			ClassDefender1,
			ClassDefender2,
			ClassGrappler1,
			ClassGrappler2,
			ClassHealer1,
			ClassHealer2,
			ClassCompatibility1,
			ClassCompatibility2,
			DescriptionWave,
			DescriptionAuto,
			DescriptionThreeSpeed,
			DescriptionCommandArea,
			WaveNotFinished,
			ZyarazyaraHealer,
			ZyarazyaraEllaniaPoint,
			ZyarazyaraNotFinished,
			ResultRankUp1,
			ResultRankUp2,
			TargetAttackFighter1,
			TargetAttackFighter2,
			TargetAttackDefender1,
			TargetAttackDefender2,
			TargetAttackGrappler1,
			TargetAttackGrappler2,
			Attack2,
			Combo2,
			ClassCompatibility3,
			ClassCompatibility4,
			LinkLevel1,
			LinkLevel2,
			LinkLevel3,
			Target2,
			Target3,
			ZyarazyaraEllaniaFighter,
			ZyarazyaraEllaniaGet,
			ZyarazyaraEllaniaPoint2,
			PvPStart,
			PvPStart2,
			PvPMedal,
			PvPMedalExchange,
			PvPRank,
			PvPBattleButton,
			PvPBattleButton2,
			PvPSpirit,
			PvPSpirit2,
			PvPFinal,
			PvPFinal2,
			PvPFinal3,
			PvPFinal4,
			BattlePieceStart,
			BattlePieceStart2,
			BattlePieceStart3,
			BattlePieceStart4,
			BattlePieceStart5,
			BattlePieceIcon,
			BattlePieceIcon2,
			BattlePieceUsePopup,
			BattlePieceUsePopup2,
			BattlePieceUsePopup3,
			BattlePieceUseButton,
			BattlePieceUseButton2,
			BattlePieceUse,
			ApriTutorialStart,
			RemainingAttackCharacter,
			ApriClassDescription,
			ApriBossMessage,
			SelectQuest2,
			Sortie2,
			ApriGoWin,
			ZyarazyaraEllaniaGet2,
			ZyarazyaraEllaniaConversion,
			EllaniaOrbDescription,
			SelectPlace2,
			SelectPlace3,
			FollowDescription,

			// ボスシステム
			BossSystemStart1,
			BossSystemStart2,
			BossSystemDifficulty,
			BossSystemOverview1,
			BossSystemOverview2,
			BossSystemOverview3,
			BossSystemSortieLimitNum1,
			BossSystemSortieLimitNum2,
			BossSystemPlates1,
			BossSystemPlates2,
			BossSystemPlates3,
			BossSystemTutorialEnd,
		}
		/// <summary>
		/// メッセージデータ
		/// </summary>
		[System.Serializable]
		private class MessageData {
			/// <summary>
			/// New entries added in the inspector start as Attack.
			/// </summary>
			public TurtorialMessageID id = TurtorialMessageID.Attack;
			[Multiline(5)]
			public string message = string.Empty;
		}
		/// <summary>
		/// Searched front to back; with duplicate IDs the first entry wins.
		/// </summary>
		[SerializeField]
		private List<MessageData> message_data_list_ = null;

		[SerializeField]
		private TutorialMessage message_ = null;
		[SerializeField]
		private TextMesh text_ = null;

		[SerializeField]
		private tk2dSprite next_icon_ = null;
		/// <summary>
		/// Update does nothing with the icon while this is false.
		/// </summary>
		private bool next_icon_enable_ = false;
		/// <summary>
		/// Position in the six-entry frame array, 0 to 5.
		/// </summary>
		private int next_icon_index_;
		/// <summary>
		/// Seconds accumulated since the last frame change.
		/// </summary>
		private float next_icon_time_;

		[SerializeField]
		private AudioClip push_se_;

		public void Update() {
			UpdateNextIcon();
		}

		public void setMessage(TutorialWindow.TurtorialMessageID in_message_id)
		{
			text_.text = _getMessage(in_message_id);
		}

		public void setMessage(string in_message_key)
		{
			text_.text = message_.getMessage(in_message_key);
		}

		/// <summary>
		/// Enabling restarts the cycle at its first frame with a zero timer; disabling hides the
		/// icon and leaves the index, which the next enable resets.
		/// </summary>
		public void setNextIconEnable(bool in_enable)
		{
			next_icon_enable_ = in_enable;
			if (next_icon_enable_) {
				next_icon_index_ = 0;
				next_icon_time_ = 0;
			}
			next_icon_.gameObject.SetActive(next_icon_enable_);
		}

		public void playSE()
		{
			GameSystem.instance.audio_system.PlaySe(push_se_);
		}

		private string _getMessage( TurtorialMessageID in_massage_id)
		{
			foreach (MessageData message in message_data_list_)
			{
				if(in_massage_id == message.id)
				{
					return message.message;
				}
			}
			// A missing ID logs an error and empties the text.
			Debug.LogError("message not found.");
			return string.Empty;
		}

		private void UpdateNextIcon() {
			if (next_icon_enable_ == false) { return; }

			next_icon_time_ += Time.deltaTime;
			// Time past 0.05 is dropped when the timer resets, so each change waits at least 0.05
			// seconds; at 60 fps a full six-step cycle takes about 0.3 seconds or a little more.
			if (next_icon_time_ < 0.05f) { return; }
			next_icon_time_ = 0f;

			// Frames 0, 1, 2, 3, 2, 1: the icon runs up and back down, so the loop has no jump.
			int[] sprite_no_array = new int[] { 0, 1, 2, 3, 2, 1 };

			// Builds names tutorial_icon_next00 to tutorial_icon_next03, which the sprite
			// collection must contain.
			next_icon_.spriteId = next_icon_.GetSpriteIdByName("tutorial_icon_next0" + sprite_no_array[next_icon_index_]);
			next_icon_index_++;
			// Wraps back to the first entry after the sixth step.
			if (next_icon_index_ >= sprite_no_array.Length) { next_icon_index_ = 0; }
		}
	}
}
