/*
 * Static helpers that each log one single-parameter event to Unity Analytics. Once the Facebook
 * SDK is initialized, the same event also goes to Facebook app events, and both services receive
 * the same parameter dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;
using Facebook.Unity;

public class GameAnalytics : MonoBehaviour {
	/// <summary>
	/// Example: LevelLoaded(3) sends level_name = "level3".
	/// </summary>
	public static void LevelLoaded(int _number){
		Dictionary<string, object> eventParameters = new Dictionary<string, object>();
		eventParameters.Add("level_name", "level"+_number.ToString());
		// When the SDK is not initialized, only Unity Analytics gets the event.
		if (FB.IsInitialized) {
			FB.LogAppEvent ("level_name", parameters: eventParameters);
		}

		Analytics.CustomEvent("level_name", eventParameters);
	}

	/// <summary>
	/// BannerClicked and BannerActionFinished share the event name web_banner and differ only in
	/// its value, clicked or visited.
	/// </summary>
	public static void BannerClicked(){
		Dictionary<string, object> eventParameters = new Dictionary<string, object>();
		eventParameters.Add("web_banner", "clicked");
		if (FB.IsInitialized) {
			FB.LogAppEvent ("web_banner", parameters: eventParameters);
		}

		Analytics.CustomEvent("web_banner", eventParameters);
	}

	public static void BannerActionFinished(){
		Dictionary<string, object> eventParameters = new Dictionary<string, object>();
		eventParameters.Add("web_banner", "visited");
		if (FB.IsInitialized) {
			FB.LogAppEvent ("web_banner", parameters: eventParameters);
		}

		Analytics.CustomEvent("web_banner", eventParameters);
	}
}
