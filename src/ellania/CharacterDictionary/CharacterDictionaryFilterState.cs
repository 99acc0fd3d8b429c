/*
 * Advances the academy filter one step each time its state is entered. It increments the FSM int
 * filter_counter, filters the master character list by that academy, rebuilds the list items with
 * copies of the data, and finishes at once.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using HutongGames.PlayMaker;

namespace ellania.CharacterDictionary
{
	[ActionCategory("Menu")]
	public class CharacterDictionaryFilterState : FsmStateAction
	{
		private CharacterDictionaryMain dictionary_main_;

		public override void OnEnter()
		{
			this.dictionary_main_ = Singleton<CharacterDictionaryMain>.instance;
			Fsm fsm = this.Fsm;
			FsmInt fsmInt = fsm.GetFsmInt("filter_counter");
			// The counter is incremented before it is read, so an entry starting from 0 filters on
			// value 1.
			fsmInt.Value++;
			List<CharacterBase> data_list = new List<CharacterBase>(GameSystem.master_storage.character_);
			List<CharacterBase> list = Singleton<CharacterDictionaryMain>.instance.filteringDictionaryList((Academy)this.Fsm.GetFsmInt("filter_counter").Value, data_list);
			// createItem removes matched entries from the album list it receives, so a copy keeps
			// the singleton's stored album data intact.
			List<CharacterAlbumData> album_data_list = new List<CharacterAlbumData>(this.dictionary_main_.character_album_data);
			if (list != null)
			{
				Debug.Log("new Create");
				this.dictionary_main_.createItem(list, album_data_list);
			}
			else
			{
				Debug.Log("CharacterDictionaryData is null");
			}
			// When the counter reaches the last Academy index (name count minus one), it resets to
			// 0, so the next entry increments it to 1. For example, with four names the filtered
			// values run 1, 2, 3 and then 1 again.
			if (this.Fsm.GetFsmInt("filter_counter").Value == Enum.GetNames(typeof(Academy)).Length - 1)
			{
				this.Fsm.GetFsmInt("filter_counter").Value = 0;
			}
			base.Finish();
		}
	}
}
