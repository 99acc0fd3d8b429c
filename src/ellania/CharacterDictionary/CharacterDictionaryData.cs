/*
 * Serializable record of a character id, cleared quest count and obtained flag.
 */
using System;

namespace ellania.CharacterDictionary {
[Serializable]
public class CharacterDictionaryData {
	public int		character_id_;
	public int		clear_quest_count_;
	public bool		obtaining_;
}
}
