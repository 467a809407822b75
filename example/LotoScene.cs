// The Loto scene's objects.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Loto()
    {
        Transform canvas = Canvas(MainCamera(new Vector3(0, 0, -10), 384));
        LotoManager loto = new GameObject("LotoManager", typeof(LotoManager)).GetComponent<LotoManager>();
        loto.themeNames = new[] { "Loto/Animals", "Loto/Toys" };
        // Each theme with no sprites under Resources gets 16 placeholders. Substring(5) drops
        // "Loto/", so "Loto/Animals" gives animals0 to animals15.
        foreach (string theme in loto.themeNames)
            if (Resources.LoadAll<Sprite>(theme).Length == 0)
                for (int i = 0; i < 16; i++) Engine.AddResource(theme, Art(theme.Substring(5).ToLower() + i));
        loto.cardBack = Art("cardBack");

        // The stack card shows the back picture over the front picture, and the back uses the same
        // cardBack sprite as the manager.
        GameObject stack = UI("Stack", canvas, 0, -300, typeof(Image), typeof(Button), typeof(LayoutElement), typeof(Card));
        Card card = stack.GetComponent<Card>();
        card.frontImage = Picture("Front", stack.transform, 0, 0, Art("Stack"));
        card.backImage = Picture("Back", stack.transform, 0, 0, loto.cardBack);
        loto.cardsStack = stack;
        loto.cardPanels = new PlayerCardsPanel[2];
        // The two players' card panels sit at x = -400 and 400.
        for (int i = 0; i < 2; i++)
            loto.cardPanels[i] = UI("Panel" + i, canvas, -400 + 800 * i, 0, typeof(PlayerCardsPanel)).GetComponent<PlayerCardsPanel>();
        Choices("Theme", canvas, -60, 100, loto.themeNames.Length, loto.SetTheme);
        loto.winPanel = Common(canvas);
    }
}
