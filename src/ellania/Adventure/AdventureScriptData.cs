/*
 * One script line: a command name and two text parameters.
 */
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureScriptData
	{
		public string command;
		public string param1;
		public string param2;
		
		public AdventureScriptData(string in_command, string in_param1, string in_param2)
		{
			command = in_command;
			param1 = in_param1;
			param2 = in_param2;
		}
	}
}
