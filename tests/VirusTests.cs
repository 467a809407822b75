/*
 * Plays the virus scene with seed 3, where Size0 builds a 6 by 6 field. Best picks the colour most
 * common among free cells next to a player's area. The tests tap the colour buttons of the player
 * on turn and read the controller's captured cells and counts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VirusTests : Play
{
    readonly VirusController vc;

    public VirusTests() : base(3)
    {
        Run("tap Menu/Virus", "wait 0.1", "tap Size/Size0", "wait 0.1");
        vc = Object.FindObjectOfType<VirusController>();
    }

    // The colour that most free cells beside the player's area have.
    int Best(int player) => vc.cellsPolluted[player].SelectMany(c => c.neighbourCells).Where(c => !c.isPolluted)
        .GroupBy(c => c.colorId).OrderByDescending(g => g.Count()).Select(g => g.Key).DefaultIfEmpty(0).First();

    [Fact]
    public void SizeBuildsASquareFieldAndDropsUnusedColours()
    {
        string field = Run("show Field");
        Assert.Equal(36, Count(field, "Cell(Clone)"));
        Assert.Equal(4, Count(Run("show Colors0"), "Colour"));
        Assert.Null(Commands.Find("Colors1/Colour4"));
        Assert.Contains("sprite=avatar0", Show("Field/#0/Eyes"));
        // The two players start in opposite corners, at cells #0 and #35.
        Assert.Contains("sprite=avatar1", Show("Field/#35/Eyes"));
        Assert.Equal(2, Count(field, "sprite=avatar"));
    }

    [Fact]
    public void ColourCapturesTheJoinedCellsOnTurnOnly()
    {
        // Player 1 tapping out of turn changes nothing, so the score stays 0 : 0.
        Run("tap Colors1/Colour1", "wait 1");
        Assert.Contains("\"0 : 0\"", Show("Score"));
        int colour = Best(0);
        int joined = vc.cellsPolluted[0][0].neighbourCells.Count(c => c.colorId == colour);
        Run($"tap Colors0/Colour{colour}", "wait 2");
        // The area holds the start cell plus at least the matching neighbours. For example, two
        // matching neighbours give at least 3 cells.
        Assert.True(vc.cellsPolluted[0].Count > joined);
        Assert.All(vc.cellsPolluted[0], c => Assert.Equal(vc.cellColors[colour], c.cellSprite.color));
        Assert.Contains($"\"{vc.cellsPolluted[0].Count} : 0\"", Show("Score"));
        // After the move, player 0's buttons are off and player 1's are on.
        Assert.Contains("button(off)", Show("Colors0/Colour0"));
        Assert.DoesNotContain("button(off)", Show("Colors1/Colour0"));
    }

    [Fact]
    public void FullFieldEndsWithTheLargerArea()
    {
        for (int i = 0; i < 100 && Commands.Find("WinPanel") == null; i++)
            Run($"tap Colors{vc.playerId}/Colour{Best(vc.playerId)}", "wait 3");
        // The game ends only once all 36 cells belong to a player.
        Assert.Equal(36, vc.playerCount[0] + vc.playerCount[1]);
        if (vc.playerCount[0] == vc.playerCount[1]) Assert.Contains("\"Draw\"", Show("WinPanel/Greet"));
        else Assert.Contains($"\"{GlobalManager.instance.players[vc.playerCount[0] > vc.playerCount[1] ? 0 : 1].name}\"", Show("WinPanel/Winner"));
    }
}
