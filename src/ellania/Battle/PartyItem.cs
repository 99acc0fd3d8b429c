/*
 * Serializable pair of a party Character and its GameObject, editable in Unity's inspector.
 */
using UnityEngine;

namespace ellania.Battle
{
	[System.Serializable]
	public class PartyItem
	{
		public Character characters_;
		public GameObject obj_;
	}
}
