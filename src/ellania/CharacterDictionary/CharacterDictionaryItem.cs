/*
 * One cell of the character dictionary grid. setNoneCharacter blanks the cell, hiding the class
 * icon and quest markers and showing dashes, and setItem fills in class, rarity, cost, icon and
 * one marker per cleared quest from the master character data. A click is forwarded to the scene's
 * listener through SendMessage only while the cell holds data, that is, after setItem.
 */
using System.Collections.Generic;

using UnityEngine;

namespace ellania.CharacterDictionary {
public class CharacterDictionaryItem : BaseItem<CharacterDictionaryData> {
	[SerializeField]
	private ListDictionaryIcon				icon_ = null;
	[SerializeField]
	private tk2dSprite						character_class_ = null;
	[SerializeField]
	private TextMesh						rarity_ = null;
	[SerializeField]
	private TextMesh						cost_ = null;
	private CharacterDictionaryData			character_dictionary_data_ = null;

	[SerializeField]
	private	int								height_ = 120;
	[SerializeField]
	private	int								width_ = 240;

	[SerializeField]
	private List<GameObject>				quest_num_list_ = new List<GameObject>();
	
	public override int getHeight()
	{
		return height_;
	}
	public override int getWidth()
	{
		return width_;
	}
	
	public ListDictionaryIcon icon {
		get {
			return icon_;
		}
	}

	public override void setItem(CharacterDictionaryData in_item)
	{
		CharacterBase	character = GameSystem.master_storage.getCharacter(in_item.character_id_);

		CardUtility.setCharacterStyleIconSprite( character_class_, (CharacterStyle)character.job_type );
		character_class_.gameObject.SetActive( true );
		
		rarity_.text = character.rarity.ToString();

		// Markers are only switched on here, so setNoneCharacter must run first to hide old ones;
		// a count larger than the marker list throws an out-of-range error.
		for( int i = 0; i < in_item.clear_quest_count_; i++ ) {
			quest_num_list_[i].SetActive( true );
		}

		cost_.text = character.cost.ToString();

		character_dictionary_data_ = in_item;
		icon_.setIcon(in_item.character_id_);
	}

	public void setNoneCharacter()
	{
		foreach( GameObject quest_num in quest_num_list_ ) {
			quest_num.SetActive(false);
		}

		character_class_.gameObject.SetActive( false );
		rarity_.text = "--";
		cost_.text = "--";

		character_dictionary_data_ = null;
		icon_.setNoneCharacter();
	}

	protected override void onClick()
	{
		if( character_dictionary_data_ != null ) {
			Singleton<CharacterDictionaryMain>.instance.playSe( "select" );
			Singleton<CharacterDictionaryMain>.instance.event_lisnener.SendMessage("_click", character_dictionary_data_);
		}
	}
}
}
