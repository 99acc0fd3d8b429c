/*
 * Maps script labels to line numbers using a list of pairs searched in order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Adventure
{
	public class AdventureLabelTable
	{
		private List< KeyValuePair<string, int> > label_list_ = new List< KeyValuePair<string, int> >();

		public void setLabel(string in_label, int in_line)
		{
			// Adds without checking for duplicates; getLine returns the first entry added under a
			// label.
			label_list_.Add(new KeyValuePair<string, int>(in_label, in_line));
		}

		public int getLine(string in_label)
		{
			foreach (KeyValuePair<string, int> itr in label_list_) {
				if (itr.Key == in_label) {
					return itr.Value;
				}
			}
			// An unknown label logs an error and returns 0.
			Debug.LogError ("label was not found.");
			return 0;
		}
	} // AdventureLabelTable

} // ellania.Adventure
