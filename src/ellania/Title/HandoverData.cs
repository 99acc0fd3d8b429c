/*
 * Plain holder for a handover ID and password, both starting empty.
 */
using UnityEngine;

namespace ellania.Title
{
	public class HandoverData
	{
		public string handover_id_ = string.Empty;
		public string password_ = string.Empty;
	}
}
