/*
 * Plain holder for one user name, empty until assigned.
 */
using UnityEngine;

namespace ellania.Title
{
	public class UserNameData
	{
		public string user_name_ = string.Empty;
	}
}
