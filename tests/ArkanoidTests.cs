/*
 * Drives the Arkanoid scene through text commands passed to Run and reads it back through Show,
 * Commands.Find and the live components. Each test starts from the constructor's tap on
 * Menu/Arkanoid. A tap on a Target object starts a match and serves the ball. Touches near the
 * right edge move Paddle1 and touches near the left edge move Paddle0. Collect puts a bonus where
 * the first serve passes, so the bonus tests can check paddle sprites, the bonus panel and ball
 * counts. Waiting loops step by 0.1 seconds up to a cap, so a slow timing ends in a failed
 * assertion rather than a hang.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static ArkanoidController;

public class ArkanoidTests : Play
{
    public ArkanoidTests() : base(3) { Run("tap Menu/Arkanoid", "wait 0.1"); }

    static Rigidbody2D Ball => GameObject.Find("shar").GetComponent<Rigidbody2D>();

    /// <summary>
    /// Takes the first number between an opening parenthesis and a comma, which is the x
    /// coordinate: "shar (12.5, -3) ..." gives 12.5.
    /// </summary>
    static float X(string path) => float.Parse(Regex.Match(Show(path), @"\((-?[\d.]+),").Groups[1].Value);

    // Puts the bonus of that type in the path of the first serve, which player 0 is credited with.
    static void Collect(BonusType type)
    {
        // The (int)type - 1 index assumes BonusType values start at 1 and follow the order of
        // bonusObjects, so the value 1 maps to index 0.
        GameObject bonus = Object.FindObjectOfType<BonusController>().bonusObjects[(int)type - 1];
        bonus.SetActive(true);
        // Enabling the collider directly skips the fade-in, during which BonusesFadeInAndOutInTurn
        // shows the collider is still off.
        bonus.GetComponent<Collider2D>().enabled = true;
        bonus.transform.position = new Vector3(200, 0, 0);
        // The 3.5 seconds cover the serve, which the first test sees start within 3.2 seconds of
        // the target tap, and the ball's travel to x = 200.
        Run("wait 3.5");
    }

    [Fact]
    public void TargetStartsTheMatchAndServesTheBall()
    {
        Run("wait 1");
        Assert.Null(Commands.Find("shar"));
        Run("tap Target/Target1", "wait 1.1");
        // Just after the tap the ball waits at the centre, still and kinematic; the serve comes
        // during the next 2.1 seconds.
        Assert.Contains("shar (0, 0) sprite=ball velocity=(0, 0) kinematic", Show("shar"));
        Run("wait 2.1");
        Assert.True(X("shar") > 0);
    }

    [Fact]
    public void FingerDragsThePaddleWithinItsLimit()
    {
        // A 100-pixel drag moves the paddle 100 world units. The next drag of 400 pixels is
        // clamped at 230.
        Run("touch 0 began 962 384", "touch 0 moved 962 484");
        Assert.Contains("Paddle1 (450, 100)", Show("Paddle1"));
        Run("touch 0 moved 962 784", "touch 0 ended 962 784");
        Assert.Contains("Paddle1 (450, 230)", Show("Paddle1"));
        Run("touch 1 began 500 384", "touch 1 moved 500 484");
        Assert.Contains("Paddle0 (-450, 0)", Show("Paddle0"));
        // An unused finger id at the left edge must not throw.
        Assert.DoesNotContain("Exception", Run("touch 5 began 62 384", "touch 5 moved 62 484"));
    }

    [Fact]
    public void GoalScoresForTheOtherPlayerAndServesAgainTowardTheLoser()
    {
        // Paddle1 is dragged 300 pixels up so the ball, served toward +x, passes it into the goal.
        Run("tap Target/Target1", "wait 3.1", "touch 0 began 962 384", "touch 0 moved 962 684", "wait 1.5");
        Assert.Contains("\"1 : 0\"", Show("Score"));
        Run("wait 1");
        // Polls for up to 4 seconds until the next serve gives the ball sideways speed.
        for (int i = 0; i < 40 && Ball.velocity.x == 0; i++) Run("wait 0.1");
        Assert.True(Ball.velocity.x < 0);
        Assert.Null(Commands.Find("WinPanel"));
    }

    [Fact]
    public void TargetReachedShowsTheLeader()
    {
        // Both paddles are dragged off centre so the ball reaches a goal; with Target0 that single
        // goal is enough to bring up the win panel.
        Run("tap Target/Target0", "wait 3.1", "touch 0 began 62 384", "touch 0 moved 62 684", "wait 1.5");
        Run("touch 0 ended 62 684", "touch 1 began 962 384", "touch 1 moved 962 84", "wait 3");
        Assert.Contains("\"0 : 1\"", Show("Score"));
        Assert.Contains("\"Мишка\"", Show("WinPanel/Winner"));
    }

    [Fact]
    public void BonusesFadeInAndOutInTurn()
    {
        BonusController bc = Object.FindObjectOfType<BonusController>();
        int shown = -1;
        // Waits up to 10 seconds for the first bonus to appear. If none does, shown stays -1 and
        // the indexing below fails the test.
        for (int i = 0; i < 100 && shown < 0; i++)
        {
            Run("wait 0.1");
            shown = bc.bonusObjects.FindIndex(b => b.activeSelf);
        }
        Run("wait 1.1");
        Assert.True(bc.bonusObjects[shown].GetComponent<Collider2D>().enabled);
        for (int i = 0; i < 100 && bc.bonusObjects[shown].activeSelf; i++) Run("wait 0.1");
        Assert.False(bc.bonusObjects[shown].activeSelf);
    }

    [Theory]
    [InlineData(BonusType.BigBat, "bigbita", "bita")]
    [InlineData(BonusType.ShortBat, "bita", "shortbita")]
    [InlineData(BonusType.GluedBat, "gluedbita", "bita")]
    [InlineData(BonusType.SpeedBall, "bita", "bita")]
    public void BonusChangesThePaddlesUntilItsTimeRunsOut(BonusType type, string paddle0, string paddle1)
    {
        Run("tap Target/Target1");
        Collect(type);
        // Reads the first word after an indented "#" and digit in the show output, which the data
        // compares with the expected paddle sprite.
        Assert.Equal(paddle0, Regex.Match(Run("show Paddle0"), @"\n  #\d (\w+)").Groups[1].Value);
        Assert.Equal(paddle1, Regex.Match(Run("show Paddle1"), @"\n  #\d (\w+)").Groups[1].Value);
        Assert.Contains("image=bonus" + type, Show("BonusImage"));
        // The pattern accepts a partly run-down timer such as slider=4.2/7.5 or slider=3/5.
        Assert.Matches(@"slider=[1-7](\.\d)?/[57]\.?5?", Show("BonusSlider"));
        // The tap releases a glued ball, and 7.5 seconds outlast the bonus, so the paddle and
        // bonus image return to normal.
        Run("touch 0 began 62 384", "touch 0 ended 62 384", "wait 7.5");
        Assert.Contains("bita (-450", Run("show Paddle0"));
        Assert.Contains("image(off)", Show("BonusImage"));
    }

    [Fact]
    public void SpeedBonusKeepsTheBallFaster()
    {
        Run("tap Target/Target1");
        Collect(BonusType.SpeedBall);
        Assert.InRange(Ball.velocity.magnitude, 1200, 1500);
    }

    [Fact]
    public void TripleBonusAddsTwoBalls()
    {
        Run("tap Target/Target1");
        Collect(BonusType.TripleBall);
        // tripleBalls counts the main ball as well, so the show output lists only two extra
        // "sharik" objects.
        Assert.Equal(3, Object.FindObjectOfType<ArkanoidController>().tripleBalls.Count);
        Assert.Equal(2, Count(Run("show"), "sharik"));
    }

    [Fact]
    public void GluedPaddleHoldsTheBallUntilTheFingerLifts()
    {
        Run("tap Target/Target1");
        Collect(BonusType.GluedBat);
        // Polls for up to 6 seconds until the glued paddle catches the served ball.
        for (int i = 0; i < 60 && !Ball.isKinematic; i++) Run("wait 0.1");
        Assert.Contains("velocity=(0, 0) kinematic", Show("shar"));
        Run("touch 0 began 62 384", "touch 0 moved 62 484", "wait 0.1");
        // A caught ball follows the dragged paddle up to y = 100.
        Assert.InRange(Ball.transform.position.y, 99, 101);
        Run("touch 0 ended 62 484", "wait 0.5");
        Assert.False(Ball.isKinematic);
        Assert.True(Ball.velocity.x > 0);
        // Sends the ball upward into Paddle0 from below, so a second catch by the still-glued
        // paddle stops it at (-446, 20).
        Ball.transform.position = new Vector3(-446, -20, 0);
        Ball.velocity = new Vector2(0, 600);
        Run("wait 0.1");
        Assert.Contains("shar (-446, 20) sprite=ball velocity=(0, 0) kinematic", Show("shar"));
        Run("touch 0 began 62 484", "touch 0 moved 62 384", "touch 0 ended 62 384", "wait 0.5");
        Assert.False(Ball.isKinematic);
        Assert.True(Ball.velocity.x > 0);
    }

    [Fact]
    public void StalledBallIsNudgedAcrossTheField()
    {
        Run("tap Target/Target1", "wait 3.5");
        Ball.transform.position = Vector3.zero;
        // A purely vertical velocity would leave the ball bouncing on the spot; after 5.5 seconds
        // the game must have given it a sideways push.
        Ball.velocity = new Vector2(0, 900);
        Run("wait 5.5");
        Assert.NotEqual(0, Ball.velocity.x);
    }
}
