/*
 * Holds the drama IDs to play and a battle flag for an adventure.
 */
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureData
	{
		public int [] drama_id_array;
		public bool battle_flag;
	
	} // AdventureData

} // ellania.Adventure
