/*
 * Plays the domino scene with seed 3 and theme 0, choosing moves from the DominoController's own
 * state instead of the screen. Shadow tells which drop target a domino fits, and Move drags the
 * first fitting domino from the hand of the player on turn. The tests count dominoes in the hands,
 * on the table and in the stock, and check turn passing, drawing from the pile and the win panel.
 * Hand is read again on every use because playerId changes after each move.
 */
using UnityEngine;
using Xunit;

public class DominoTests : Play
{
    readonly DominoController dc;

    public DominoTests() : base(3)
    {
        Run("tap Menu/Domino", "wait 0.1", "tap Theme/Theme0", "wait 0.5");
        dc = Object.FindObjectOfType<DominoController>();
    }

    Transform Hand => dc.panelPlayer[dc.playerId].transform;

    // The hot shadow that the domino fits, or -1.
    int Shadow(Domino d) =>
        dc.leftSideId == -1 || d.left == dc.leftSideId || d.right == dc.leftSideId ? dc.rightShadowId
        : d.left == dc.rightSideId || d.right == dc.rightSideId ? dc.leftShadowId : -1;

    // Plays the first domino of the player on turn that fits; false when none does.
    bool Move()
    {
        for (int i = 0; i < Hand.childCount; i++)
        {
            int shadow = Shadow(Hand.GetChild(i).GetComponent<Domino>());
            if (shadow < 0) continue;
            // The child index i becomes the #i part of the path. The method returns after the
            // first drag, so it plays at most one domino per call.
            Run($"drag Panel{dc.playerId}/#{i} Table/Shadow{shadow}", "wait 0.5");
            return true;
        }
        return false;
    }

    [Fact]
    public void SetDealsSevenEachAndPlayerZeroBegins()
    {
        Assert.Equal(7, Count(Run("show Panel0"), "Domino(Clone)"));
        Assert.Equal(7, Count(Run("show Panel1"), "Domino(Clone)"));
        // After dealing seven to each hand, 14 dominoes remain in homeDominoes.
        Assert.Equal(14, dc.homeDominoes.Count);
        Assert.Contains("alpha=0.5", Show("Panel1"));
        Assert.DoesNotContain("alpha", Show("Panel0"));
        Assert.Contains("Header (0, 356)", Show("Header"));
        Assert.Matches(@"Right \(.*image=classic\d", Run("show Panel0"));
    }

    [Fact]
    public void MatchingDominoJoinsTheChainAndPassesTheTurn()
    {
        // A drop on empty space and a drag by player 1 out of turn must not throw; the counts that
        // follow show that nothing moved.
        Assert.DoesNotContain("Exception", Run("drag Panel0/#0 512 384", "drag Panel1/#1 Table/Shadow28"));
        Assert.Equal(7, Count(Run("show Panel1"), "Domino(Clone)"));
        Assert.Equal(0, Count(Run("show Table"), "Domino(Clone)"));
        Assert.True(Move());
        Assert.Equal(1, Count(Run("show Table"), "Domino(Clone)"));
        Assert.Equal(6, Count(Run("show Panel0"), "Domino(Clone)"));
        Assert.Equal(1, dc.playerId);
        Assert.Contains("alpha=0.5", Show("Panel0"));
        // Looks for a domino that fits neither end, drops it on the table and expects it back in
        // the hand. If every domino fits, the check is skipped.
        for (int i = 0; i < Hand.childCount; i++)
            if (Shadow(Hand.GetChild(i).GetComponent<Domino>()) < 0)
            {
                Run($"drag Panel1/#{i} Table", "wait 0.5");
                Assert.Equal(7, Count(Run("show Panel1"), "Domino(Clone)"));
                Assert.Equal(1, Count(Run("show Table"), "Domino(Clone)"));
                return;
            }
    }

    [Fact]
    public void PlayerWithNoFitPicksFromThePile()
    {
        // Plays until no domino fits, then draws once; the draw moves one domino from homeDominoes
        // (14 to 13) into the hand.
        while (Move()) { }
        int hand = Hand.childCount;
        Assert.NotNull(Commands.Find("Pile"));
        Run("tap Pile/#0", "wait 0.5");
        Assert.Equal(hand + 1, Hand.childCount);
        Assert.Equal(13, dc.homeDominoes.Count);
    }

    [Fact]
    public void GameEndsWithAWinner()
    {
        for (int i = 0; i < 200 && !Run("show").Contains("WinPanel"); i++)
            if (!Move()) Run(Commands.Find("Pile") ? "tap Pile/#0" : "wait 1", "wait 0.5");
        // A player with an empty hand is the winner. If neither hand is empty, the winner is the
        // player not on turn, 1 - playerId.
        int winner = dc.panelPlayer[0].transform.childCount == 0 ? 0 : dc.panelPlayer[1].transform.childCount == 0 ? 1 : 1 - dc.playerId;
        Assert.Contains($"\"{GlobalManager.instance.players[winner].name}\"", Show("WinPanel/Winner"));
    }
}
