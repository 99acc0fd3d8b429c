/*
 * Holds the script for a number of frames given by the first parameter.
 */
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureCommand_Wait : IAdventureCommand
	{
		private int frame_ = 0;
		private int frame_max_ = 0;
		
		public AdventureCommand_Wait()
		{
		}
		
		public void init(AdventureSystemMain in_owner,string in_param1,string in_param2)
		{
			frame_ = 0;
			// int.Parse throws on text that is not an integer.
			frame_max_ = int.Parse(in_param1);
		}

		public void update()
		{
			frame_++;
		}

		public bool trigger()
		{
			// Strictly greater, so the wait lasts one update more than asked: with "3", trigger
			// first returns true after the fourth update.
			return (frame_max_ < frame_);
		}

		public void final()
		{
		}

	} // AdventureCommand_Wait

} // ellania.Adventure
