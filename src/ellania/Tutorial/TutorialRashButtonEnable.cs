/*
 * Adjusts the player party in the battle scene for this tutorial: param_ 0 sets each character's
 * skill cost to 50, param_ 1 sets party guts to 300 and linked level to 9, and both raise every
 * character's defense to 3000.
 */
using UnityEngine;

using ellania.Battle;

namespace ellania.Tutorial
{
/**
 * @class 	TutorialRashButtonEnable
 * @brief	必殺技を使えるようにする
 */
public class TutorialRashButtonEnable : TutorialEvent
{

	public TutorialRashButtonEnable(int in_param) : base(in_param) {}

	//!@brief 初期化
	public override void init()
	{
		BattleScene scene = BattleScene.instance;
		Battle.PartyData party_data = scene.player_party.data;
		Party party = scene.player_party;

		switch(param_)
		{
		case 0:			//必殺ゲージが必要な技
			foreach(Character chara in scene.player_party.characters)
			{
				chara.data.skill_cost_ = 50;		//必殺技ゲージ50にして使えるようにする
				chara.CalculateParameter();
			}
			break;
		case 1:			//連結ゲージが必要な技
			party_data.guts_ = 300;
			party.linked_level = 9;
			// Copied from party_data.guts_ after it is written, so both hold 300.
			party.guts = party_data.guts_;

			break;
		}

		//HPが千を超えない工夫
		foreach(Character chara in party.characters)
		{
			chara.data.defense_ = 3000;
			// CalculateParameter follows each field change so derived values use the new numbers;
			// with param_ 0 it runs twice per character.
			chara.CalculateParameter();
		}
	}
}
}
