/*
 * Tests the parents' gate, a Calculator panel that asks for a sum and opens a link only after the
 * right two-digit answer. Settings, RateUs and Banner open it, and Answer reads the sum from the
 * question text. Enter types an answer as two digit taps. The same class checks that each
 * analytics event goes to both sinks, and that the debug GUI buttons reset the prefs and try to
 * load a scene.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ParentsTests : Play
{
    // The sum the gate asks for, read from its question text.
    static int Answer()
    {
        // If the question does not match, int.Parse gets an empty string and throws.
        Match m = Regex.Match(Show("Calculator/Question"), "\"(\\d+) \\+ (\\d+) = ");
        return int.Parse(m.Groups[1].Value) + int.Parse(m.Groups[2].Value);
    }

    /// <summary>
    /// Taps the tens digit, then the units digit; 47 becomes 4 then 7.
    /// </summary>
    static string Enter(int answer) => Run($"tap Calculator/{answer / 10}", $"tap Calculator/{answer % 10}", "wait 0.5");

    [Fact]
    public void SettingsOpensTheGateWithATwoDigitQuestion()
    {
        Assert.Contains("canvas(off)", Show("Calculator"));
        Run("tap Menu/Settings");
        Assert.DoesNotContain("canvas(off)", Show("Calculator"));
        Assert.InRange(Answer(), 10, 99);
    }

    [Fact]
    public void DigitsFillTheAnswerAsInsertNumRules()
    {
        // A leading 0 and a -1 on an empty field both leave it blank.
        Run("tap Menu/Settings", "tap Calculator/0", "tap Calculator/-1");
        Assert.EndsWith("=   \"", Show("Calculator/Question"));
        Run("tap Calculator/4", "tap Calculator/0");
        Assert.EndsWith("= 40\"", Show("Calculator/Question"));
        // A third digit is ignored once two are entered, and -1 removes the last digit: 40 becomes
        // 4.
        Run("tap Calculator/5", "tap Calculator/-1");
        Assert.EndsWith("= 4 \"", Show("Calculator/Question"));
        Run("tap Calculator/-1");
        Assert.EndsWith("=   \"", Show("Calculator/Question"));
    }

    [Fact]
    public void RightAnswerOpensRateUsLinkOnce()
    {
        Run("tap Menu/RateUs");
        string output = Enter(Answer());
        Assert.Contains("OpenURL: http://localhost/rate", output);
        Assert.Contains("Analytics: Rate_Us {RateUs_clicked=Rate_opened}", output);
        // A correct answer sets the rateClicked pref to 1 and closes the gate.
        Assert.Equal(1, PlayerPrefs.GetInt("rateClicked"));
        Assert.Contains("canvas(off)", Show("Calculator"));
    }

    [Fact]
    public void RightAnswerOpensBannerLink()
    {
        Run("tap Menu/Banner");
        string output = Enter(Answer());
        Assert.Contains("OpenURL: http://localhost/banner", output);
        Assert.Contains("Analytics: Marketing_element {Marketing_clicked=Link_opened}", output);
    }

    [Fact]
    public void WrongOrHalfAnswerOpensNothing()
    {
        Run("tap Menu/RateUs");
        int answer = Answer();
        // A single digit alone opens nothing, and neither does a wrong sum: the answer plus one,
        // or 98 when the answer is 99.
        Assert.DoesNotContain("OpenURL", Run($"tap Calculator/{answer / 10}", "wait 0.5"));
        Assert.DoesNotContain("OpenURL", Enter(answer == 99 ? 98 : answer + 1));
        Assert.DoesNotContain("canvas(off)", Show("Calculator"));
    }

    [Fact]
    public void BigPanelHidesTheGateAndDropsTheLink()
    {
        // Closing through BigPanel also drops the pending link, so a correct answer at the next
        // gate opens nothing.
        Run("tap Menu/RateUs", "tap Calculator/BigPanel");
        Assert.Contains("canvas(off)", Show("Calculator"));
        Run("tap Menu/Settings");
        Assert.DoesNotContain("OpenURL", Enter(Answer()));
    }

    [Fact]
    public void AnalyticsEventsGoToUnityAndFacebook()
    {
        string output = Run("tap Menu/Field");
        Assert.Contains("FB: level_name {level_name=level2}", output);
        Assert.Contains("Analytics: level_name {level_name=level2}", output);
        // Quiet captures the output of direct calls that are not commands.
        output = Quiet(() => { GameAnalytics.BannerClicked(); GameAnalytics.BannerActionFinished(); });
        Assert.Contains("FB: web_banner {web_banner=clicked}", output);
        Assert.Contains("Analytics: web_banner {web_banner=clicked}", output);
        Assert.Contains("FB: web_banner {web_banner=visited}", output);
        Assert.Contains("Analytics: web_banner {web_banner=visited}", output);
    }

    [Fact]
    public void ResetPrefsButtons()
    {
        PlayerPrefs.SetInt("rateClicked", 1);
        Run("gui Reset", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("rateClicked"));
        // The Test button tries to load the ProgressBar scene, and the log reports that it could
        // not be loaded.
        Assert.Contains("Scene 'ProgressBar' couldn't be loaded", Run("gui Test", "wait 0.1"));
    }
}
