// The capture the field scene's objects.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Capture()
    {
        MainCamera(new Vector3(0, 0, -10), 384);
        Transform canvas = Canvas();
        VirusController vc = new GameObject("Field", typeof(VirusController)).GetComponent<VirusController>();
        GameObject cell = Obj("Cell", null, 0, 0, typeof(SpriteRenderer), typeof(Cell));
        Cell c = cell.GetComponent<Cell>();
        c.cellSprite = cell.GetComponent<SpriteRenderer>();
        // The cell template uses 128 by 96 art and has an Eyes child renderer. MakeAsset turns it
        // into cellObject.
        c.cellSprite.sprite = Art("hexagon", 128, 96);
        c.eyes = Obj("Eyes", cell.transform, 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        Engine.MakeAsset(cell);
        vc.cellObject = cell;
        vc.cellColors = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0), new Color(1, 0, 1), new Color(0, 1, 1) };
        vc.playerPanel = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            // The two colour panels sit at x = 60 and 964. Each holds one button per colour, 100
            // apart, and each button is tinted with the colour it passes.
            vc.playerPanel[i] = UI("Colors" + i, canvas, 60 + 904 * i, 100, typeof(CanvasGroup)).transform;
            for (int j = 0; j < vc.cellColors.Length; j++)
            {
                // The colour index is copied so that each button's lambda keeps its own value.
                int colour = j;
                Press("Colour" + j, vc.playerPanel[i], 0, 100 * j, () => vc.SelectColour(colour)).image.color = vc.cellColors[j];
            }
        }
        vc.panelCount = Label("Score", canvas, 512, 700, "", typeof(PanelCount)).GetComponent<PanelCount>();
        int[] sizes = { 6, 9, 12 };
        // Size button i calls SetTheme with sizes[i], so the first button passes 6.
        Choices("Size", canvas, 392, 384, sizes.Length, i => vc.SetTheme(sizes[i]));
        vc.winPanel = Common(canvas);
    }
}
