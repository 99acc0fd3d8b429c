/*
 * Holds the invite code stored by InviteCodeTop.setInviteCode; it is empty by default.
 */
using UnityEngine;

namespace ellania.InviteCode
{
	public class InviteCodeData
	{
		public string input_code = string.Empty;

	}
}
