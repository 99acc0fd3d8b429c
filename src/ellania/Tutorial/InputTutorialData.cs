/*
 * Holds one flag for the tutorial name-input step, which starts false.
 */
using UnityEngine;
using ellania;

namespace ellania.Tutorial
{    
	public class InputTutorialData
	{
        public bool is_input_name = false;
	}
}
