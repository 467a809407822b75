/*
 * Tests the loto scene with seed 3 by parsing the tree that show prints. Middle reads the card
 * that sits at (0, 0) directly under Canvas. Holder finds the panel that holds the same card face
 * up. AssertDealt checks that each panel has six distinct open cards. The covering tests feed
 * Middle into Holder to decide which card to tap.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class LotoTests : Play
{
    public LotoTests() : base(3) { Run("tap Menu/Loto", "wait 0.1", "tap Theme/Theme0"); }

    // The card in the middle of the table, if one is there.
    static string Middle() => Regex.Match(Run("show Canvas"), @"^  #\d+ (\S+) \(0, 0\)", RegexOptions.Multiline).Groups[1].Value;

    // The panel that holds an open card of that name.
    static string Holder(string card) => new[] { "Panel0", "Panel1" }.FirstOrDefault(p =>
        Regex.IsMatch(Run("show " + p), $@"^  #\d+ {card} \([^)]*\) angle=-?90\n    #0 Front", RegexOptions.Multiline));

    // Six different open cards on each panel.
    static void AssertDealt()
    {
        Run("wait 0.5");
        foreach (string panel in new[] { "Panel0", "Panel1" })
        {
            string cards = Run("show " + panel);
            // Distinct animals image names are counted, so duplicate faces would bring the count
            // below 6.
            var fronts = Regex.Matches(cards, @"^    #0 Front .*image=(animals\d+)$", RegexOptions.Multiline);
            Assert.Equal(6, fronts.Select(m => m.Groups[1].Value).Distinct().Count());
            Assert.Equal(0, Count(cards, "Back"));
        }
    }

    [Fact]
    public void ThemeDealsSixOpenCardsToEachPanel() => AssertDealt();

    [Fact]
    public void CardStaysThreeSecondsInTheMiddleThenTheNextComes()
    {
        // Times are cumulative: a card is in the middle at 2.6 s and still the same at 5.1 s. It
        // is gone at 6.6 s, and a different one has arrived at 7.2 s.
        Run("wait 2.6");
        string first = Middle();
        Assert.NotEqual("", first);
        Run("wait 2.5");
        Assert.Equal(first, Middle());
        Run("wait 1.5");
        Assert.Equal("", Middle());
        Run("wait 0.6");
        Assert.NotEqual("", Middle());
        Assert.NotEqual(first, Middle());
    }

    [Fact]
    public void MatchingCardIsCoveredAndAnotherOnlyWrong()
    {
        string card = "", panel = null;
        // Polls once a second, for up to 20 s, until the middle card is held by some panel.
        for (int i = 0; i < 20 && panel == null; i++)
        {
            Run("wait 1");
            card = Middle();
            panel = card == "" ? null : Holder(card);
        }
        // The negative lookahead picks the panel's first child whose name is not the middle card.
        string other = Regex.Match(Run("show " + panel), @"^  #\d+ (?!" + card + @" )(\S+)", RegexOptions.Multiline).Groups[1].Value;
        Run($"tap {panel}/{other}");
        Assert.DoesNotContain("locked", Show($"{panel}/{other}"));
        Run($"tap {panel}/{card}", "wait 0.6");
        Assert.Contains("locked", Show($"{panel}/{card}"));
        Assert.Contains("image=cardBack", Run($"show {panel}/{card}"));
        Assert.NotEqual(card, Middle());
    }

    [Fact]
    public void CoveringSixCardsWinsAndHomeStartsOver()
    {
        // Covers each middle card whenever a panel holds it, and otherwise waits. It runs for up
        // to 200 rounds or until the win panel appears.
        for (int i = 0; i < 200 && !Run("show").Contains("WinPanel"); i++)
        {
            string card = Middle(), panel = card == "" ? null : Holder(card);
            Run(panel == null ? "wait 0.5" : $"tap {panel}/{card}", "wait 0.5");
        }
        Assert.Matches("\"(Зайка|Мишка)\"", Show("WinPanel/Winner"));
        Assert.Contains("WinPanel (0, 0)", Show("WinPanel"));
        Run("tap WinPanel/Home", "wait 0.1");
        Assert.Null(Commands.Find("WinPanel"));
        // After Home, picking theme 0 again must deal a fresh set of open cards.
        Run("tap Theme/Theme0");
        AssertDealt();
    }
}
