// The Domino scene's objects.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Domino()
    {
        Camera camera = MainCamera(new Vector3(0, 0, -10), 384);
        // The camera is renamed and given to the canvas, so Common places the header and win panel
        // through ScreenToWorldPoint.
        camera.name = "UICamera";
        Transform canvas = Canvas(camera);
        DominoController dc = new GameObject("DominoController", typeof(DominoController)).GetComponent<DominoController>();
        foreach (string set in new[] { "classic", "color" })
            dc.graphSets.Add(new DominoController.DominoeSprites { myList = Enumerable.Range(0, 7).Select(i => Art(i == 0 ? set + "Back" : set + i)).ToList() });

        // The domino template has its halves at x = ±20, each face image inside a background
        // image, and a back image at each spot. MakeAsset turns it into the dominoPrefab.
        GameObject domino = UI("Domino", null, 0, 0, typeof(CanvasGroup), typeof(Domino), typeof(MoveDomino), typeof(PickDomino));
        Domino d = domino.GetComponent<Domino>();
        d.leftImage = Picture("Left", Picture("LeftBg", domino.transform, -20, 0, null).transform, 0, 0, null);
        d.rightImage = Picture("Right", Picture("RightBg", domino.transform, 20, 0, null).transform, 0, 0, null);
        d.backImage1 = Picture("Back1", domino.transform, -20, 0, null);
        d.backImage2 = Picture("Back2", domino.transform, 20, 0, null);
        Engine.MakeAsset(domino);
        dc.dominoPrefab = domino;

        dc.panelPlayer = new GameObject[2];
        for (int i = 0; i < 2; i++)
            dc.panelPlayer[i] = UI("Panel" + i, canvas, -450 + 900 * i, 0, typeof(CanvasGroup), typeof(GridLayoutGroup));
        dc.panelHome = UI("Pile", canvas, 0, -300);
        dc.playPanel = UI("Table", canvas, 0, 0);
        // There are 57 Shadow slots, 14 units apart and centred on the table: i = 0 is at -392, i
        // = 28 at 0 and i = 56 at 392.
        for (int i = 0; i < 57; i++) UI("Shadow" + i, dc.playPanel.transform, (i - 28) * 14, 0, typeof(Image), typeof(CatchDomino));
        // There is one theme button per graph set, which is two here.
        Choices("Theme", canvas, -60, 200, dc.graphSets.Count, dc.SetTheme);
        dc.winPanel = Common(canvas);
    }
}
