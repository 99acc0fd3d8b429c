/*
 * Loads the card list's chosen next scene and parameter into inherited fields, then lets the base
 * state change scene.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.CardList
{
[ActionCategory("Party")]
public class CardListEndState : ChangeSceneState {
	public override void OnEnter()
	{
		scene_name_ = Singleton<CardListMain>.instance.next_scene_name;
		scene_param_ = Singleton<CardListMain>.instance.next_scene_param;
		base.OnEnter();
	}
}
}
