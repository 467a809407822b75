/*
 * A login token whose setters are internal, with a static property for the current token. The
 * constructor refuses missing data, and ToJson writes the token as a JSON object under the login
 * result's keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
	public class AccessToken
	{
		public AccessToken(string tokenString, string userId, DateTime expirationTime, IEnumerable<string> permissions)
		{
			// An empty string is rejected with ArgumentNullException, the same as null.
			if(string.IsNullOrEmpty(tokenString))
			{
				throw new ArgumentNullException("tokenString");
			}

			if(string.IsNullOrEmpty(userId))
			{
				throw new ArgumentNullException("userId");
			}

			// DateTime.MinValue is the default DateTime, so an expiration that was never set is
			// refused.
			if(expirationTime==DateTime.MinValue)
			{
				throw new ArgumentException("Expiration time is unassigned");
			}

			if(permissions==null)
			{
				throw new ArgumentNullException("permissions");
			}

			TokenString=tokenString;
			ExpirationTime=expirationTime;
			Permissions=permissions;
			UserId=userId;
		}

		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; internal set; }

		public DateTime ExpirationTime { get; internal set; }

		public IEnumerable<string> Permissions { get; internal set; }

		public string UserId { get; internal set; }

		internal string ToJson()
		{
			var values=new Dictionary<string, string>();

			// Permissions are joined with commas, so ["a","b"] becomes "a,b"; the stored sequence
			// is enumerated each time ToJson is called.
			values[LoginResult.PermissionsKey]=string.Join(",", Permissions.ToArray());
			values[LoginResult.ExpirationTimestampKey]=Utilities.TotalSeconds(ExpirationTime).ToString();
			values[LoginResult.AccessTokenKey]=TokenString;
			values[LoginResult.UserIdKey]=UserId;

			return Facebook.MiniJSON.Json.Serialize(values);
		}
	}
}
