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
		Dictionary<string, object> iapParameters = new Dictionary<string, object>();
		iapParameters.Add("level_name", "level"+_number.ToString());
		// When the SDK is not initialized, only Unity Analytics gets the event.
		if (FB.IsInitialized) {
			FB.LogAppEvent ("level_name", parameters: iapParameters);
		}

		Analytics.CustomEvent("level_name", iapParameters);
	}

	/// <summary>
	/// BannerClicked and BannerActionFinished share the event name web_banner and differ only in
	/// its value, clicked or visited.
	/// </summary>
	public static void BannerClicked(){
		Dictionary<string, object> iapParameters = new Dictionary<string, object>();
		iapParameters.Add("web_banner", "clicked");
		if (FB.IsInitialized) {
			FB.LogAppEvent ("web_banner", parameters: iapParameters);
		}

		Analytics.CustomEvent("web_banner", iapParameters);
	}

	public static void BannerActionFinished(){
		Dictionary<string, object> iapParameters = new Dictionary<string, object>();
		iapParameters.Add("web_banner", "visited");
		if (FB.IsInitialized) {
			FB.LogAppEvent ("web_banner", parameters: iapParameters);
		}

		Analytics.CustomEvent("web_banner", iapParameters);
	}
}
