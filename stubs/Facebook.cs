// Stand-in for the Facebook SDK (Facebook.Unity, Facebook.MiniJSON). FB.Init marks it initialised
// at once; app events are printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    /// <summary>
    /// Stands in for the SDK entry point: an initialised flag, Init, and LogAppEvent, which prints
    /// the event but drops valueToSum.
    /// </summary>
    public static class FB
    {
        public static bool IsInitialized { get; internal set; }

        public static void Init() => IsInitialized = true;

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) =>
            Console.WriteLine($"FB: {logEvent} {{{string.Join(", ", (parameters ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value))}}}");
    }

    public class LoginResult
    {
        public const string PermissionsKey = "permissions";
        public const string ExpirationTimestampKey = "expiration_timestamp";
        public const string AccessTokenKey = "access_token";
        public const string UserIdKey = "user_id";
    }

    public static class Utilities
    {
        public static long TotalSeconds(DateTime dateTime) =>
            (long)(dateTime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }
}

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj) => System.Text.Json.JsonSerializer.Serialize(obj);
    }
}
