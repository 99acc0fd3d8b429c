/*
 * Builds the dictionary list when its state is entered, from copies of the master character list
 * and the stored album data. The copies are needed because createItem removes matched album
 * entries. It then plays the counter's translation animation and finishes at once.
 */
using System.Collections.Generic;

using UnityEngine;

using HutongGames.PlayMaker;

namespace ellania.CharacterDictionary
{
	[ActionCategory("Menu")]
	public class CharacterDictionaryStartState : FsmStateAction
	{
		public override void OnEnter()
		{
			CharacterDictionaryMain instance = Singleton<CharacterDictionaryMain>.instance;
			List<CharacterBase> data_list = new List<CharacterBase>(GameSystem.master_storage.character_);
			List<CharacterAlbumData> album_data_list = new List<CharacterAlbumData>(instance.character_album_data);
			instance.createItem(data_list, album_data_list);
			instance.setDictionaryCounterObjectActive(true);
			base.Finish();
		}
	}
}
