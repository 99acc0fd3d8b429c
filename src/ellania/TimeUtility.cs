/*
 * Converts between DateTime and whole Unix seconds, and returns converted times as local time.
 */
using UnityEngine;
using System;

namespace ellania {
	public static class TimeUtility
	{
		private static readonly DateTime UNIX_EPOCH = new DateTime( 1970 , 1 , 1 , 0 , 0 , 0 , DateTimeKind.Utc );

		public static long now()
		{
			return fromDateTime( DateTime.UtcNow );
		}

		public static DateTime fromUnixTime( long in_unix_time )
		{
			return UNIX_EPOCH.AddSeconds( in_unix_time ).ToLocalTime();
		}

		public static long fromDateTime( DateTime in_date_time )
		{
			// The cast drops fractions: 90.9 seconds after the epoch gives 90.
			var dt = ( in_date_time.ToUniversalTime() - UNIX_EPOCH ).TotalSeconds;
			return (long)dt;
		}
	}

}
