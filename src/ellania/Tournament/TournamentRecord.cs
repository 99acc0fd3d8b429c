/*
 * Plain data for one tournament battle record, displayed by TournamentRecordItem.
 */
using UnityEngine;

namespace ellania.Tournament 
{
	public class TournamentRecord
	{
		public string round_name;
		public string time;
		public int battle_type;
		public int result; // 0:win,1:lose,2:draw
		public string rival_name;
		public int transaction_id;
	}
}
