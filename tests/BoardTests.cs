/*
 * Drives the board game scene through the shared text commands, starting from the menu with seed
 * 3. Turn is the one move step the tests share: it spins the rotator, reads the colour the spin
 * lands on, takes the move and then polls until the info text or the win panel appears. The tests
 * check two things: the lines that show prints for the scene, and the waypoints that GlobalManager
 * holds for each player. The field is looked up once, after the scene has opened, and later used
 * to find the waypoint a move should reach.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BoardTests : Play
{
    readonly Field field;

    public BoardTests() : base(3)
    {
        // The wait comes before the lookup so that the Field found is the one in the newly opened
        // scene.
        Run("tap Menu/Field", "wait 0.1");
        field = Object.FindObjectOfType<Field>();
    }

    // Spins the rotator, takes the move and waits until the cell's info shows; returns the colour.
    string Turn()
    {
        Run("tap RotatorPanel/Frame/Rotator", "wait 1.1");
        // The colour is the word after image= on the cell's show line; it is an empty string if
        // that line has no image.
        string colour = Regex.Match(Show("RotatorPanel/Cell"), "image=(\\w+)").Groups[1].Value;
        Run("tap RotatorPanel/Cell/Move");
        // Polls at most 200 times at 0.1 s each, so for up to 20 s. It stops as soon as the info
        // text or the win panel exists, so a winning move does not wait the full time.
        for (int i = 0; i < 200 && Commands.Find("Info/TextPanel") == null && Commands.Find("WinPanel") == null; i++) Run("wait 0.1");
        return colour;
    }

    [Fact]
    public void BoardIsBuiltFromThePath()
    {
        string scene = Run("show");
        Assert.Equal(18, Count(scene, "Cell(Clone)"));
        Assert.Equal(19, Count(scene, "Connector(Clone)"));
        // Every one of the 18 cells must carry one of the three colour sprites.
        Assert.Equal(18, Regex.Matches(scene, @"Cell\(Clone\) .* sprite=(red|yellow|green)").Count);
        // The number markers, minus those with sprite number1, must be as many as the yellow
        // cells.
        Assert.Equal(Count(scene, "sprite=yellow"), Count(scene, "Number (") - Count(scene, "sprite=number1"));
        Assert.Contains("Token0 (-350, -250) scale=(100, 100) sprite=avatar0", Show("Token0"));
        Assert.Contains("Token1 (-370, -250) scale=(100, 100) sprite=avatar1", Show("Token1"));
        Assert.Contains("\"Зайка\"", Show("RotatorPanel/Name"));
        Assert.Contains("image=avatar0", Show("RotatorPanel/Avatar"));
    }

    [Fact]
    public void RotatorSpinsOnceAndShowsTheColour()
    {
        Assert.Null(Commands.Find("RotatorPanel/Cell"));
        Run("tap RotatorPanel/Frame/Rotator", "wait 1.1");
        Assert.Matches("image=(red|yellow|green)", Show("RotatorPanel/Cell"));
        string after = Show("RotatorPanel/Frame/Rotator");
        Run("tap RotatorPanel/Frame/Rotator", "wait 0.5");
        Assert.Equal(after, Show("RotatorPanel/Frame/Rotator"));
    }

    [Fact]
    public void MoveGoesToTheNextCellOfTheColourThenStepsAndPassesTheTurn()
    {
        string colour = Turn();
        // The index follows the order of the info texts used below; an unknown colour gives -1.
        int id = System.Array.IndexOf(new[] { "red", "yellow", "green" }, colour);
        // Expected target: the first waypoint with a positive number whose colour matches the
        // spin.
        WayPoint target = field.wayPoints.Find(w => w.number > 0 && w.colorId == id);
        Assert.Same(target, GlobalManager.instance.players[0].waypoint);
        Assert.Contains(new[] { "Назад на шаг", "Пропусти ход", "Вперёд на шаг" }[id], Show("Info/TextPanel/Text"));
        Run("wait 3");
        // After the info step, red moves one cell back, green one forward and yellow stays. For
        // example, a red target numbered 5 must end at 4.
        Assert.Equal(target.number + (id == 0 ? -1 : id == 2 ? 1 : 0), GlobalManager.instance.players[0].waypoint.number);
        Assert.Contains("\"Мишка\"", Show("RotatorPanel/Name"));
        Assert.Null(Commands.Find("RotatorPanel/Cell/Move"));
    }

    [Fact]
    public void TokenAtTheFinishWins()
    {
        for (int i = 0; i < 100 && Commands.Find("WinPanel") == null; i++)
        {
            Turn();
            // Waits up to 10 s for the rotator panel to come back or for the win panel.
            for (int j = 0; j < 100 && Commands.Find("RotatorPanel") == null && Commands.Find("WinPanel") == null; j++) Run("wait 0.1");
        }
        // Player 0 counts as the winner if it stands on waypoint 19, otherwise player 1; the next
        // assert then fails if neither player got there.
        int winner = GlobalManager.instance.players[0].waypoint.number == 19 ? 0 : 1;
        Assert.Equal(19, GlobalManager.instance.players[winner].waypoint.number);
        Assert.Contains($"\"{GlobalManager.instance.players[winner].name}\"", Show("WinPanel/Winner"));
    }
}
