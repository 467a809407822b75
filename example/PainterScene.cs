// The drawing scene's objects.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Painting()
    {
        // The main camera is placed 500 up the y axis and turned 90° about x, so it looks straight
        // down.
        Camera main = MainCamera(new Vector3(0, 500, 0), 250);
        main.transform.localRotation = Quaternion.Euler(90, 0, 0);
        Painter painter = Obj("PaintCamera", null, 0, 0, typeof(Camera), typeof(Painter)).GetComponent<Painter>();
        painter.hideLayer = 21;
        painter.test = Obj("Board", null, 0, 0, typeof(MeshRenderer));
        // A blank 400 by 500 texture becomes the board material's main texture.
        var blank = new Texture2D(400, 500) { name = "blank" };
        painter.test.GetComponent<Renderer>().material.mainTexture = blank;
        painter.plane = Obj("Plane", null, 0, 0, typeof(MeshRenderer));
        GameObject[] ends = new[] { "Brush1", "Brush2", "BrushLine", "Eraser1", "Eraser2", "EraserLine" }
            .Select(n => Obj(n, null, 0, 0, typeof(MeshRenderer))).ToArray();
        // Each eraser part becomes a child of the matching brush part: Eraser1 under Brush1,
        // Eraser2 under Brush2 and EraserLine under BrushLine. The false argument keeps its (0, 0)
        // as a local position.
        for (int i = 3; i < 6; i++) ends[i].transform.SetParent(ends[i - 3].transform, false);
        painter.painter1 = ends[0];
        painter.painter2 = ends[1];
        painter.painterConnector = ends[2];
        painter.eraser1 = ends[3];
        painter.eraser2 = ends[4];
        painter.eraserConnector = ends[5];

        Transform canvas = Canvas();
        painter.ri = UI("Picture", canvas, 512, 384, typeof(RawImage)).GetComponent<RawImage>();
        UI("DrawingArea", canvas, 512, 384, typeof(Image), typeof(PainterController)).GetComponent<PainterController>().painter = painter;
        painter.palleteColors = new[] { Color.white, new Color(0, 0, 0), new Color(1, 0, 0), new Color(0, 0, 1), new Color(1, 1, 0), new Color(0, 1, 0) };
        painter.pencilHolder = UI("Pencils", canvas, 100, 700).transform;
        // Pencil i sits 100 * i below the holder and follows the order of palleteColors.
        for (int i = 0; i < painter.palleteColors.Length; i++)
        {
            // Copying the index gives each lambda its own value. A captured loop variable would be
            // shared and would hold its final value.
            int colour = i;
            Press("Pencil" + i, painter.pencilHolder, 0, -100 * i, () => painter.SetColor(colour));
        }
        painter.brushSizes = new[] { 10, 20, 30, 50 };
        painter.brushSizePanel = UI("Sizes", canvas, 950, 100);
        for (int i = 0; i < painter.brushSizes.Length; i++)
        {
            int size = i;
            // Each size button carries a child Mark image. SetBrushSize receives the index i, not
            // brushSizes[i].
            UI("Mark", Press("Size" + i, painter.brushSizePanel.transform, 0, 100 * i, () => painter.SetBrushSize(size)).transform, 0, 0, typeof(Image));
        }
        painter.ri_small = new RawImage[3];
        painter.myRawFriends = new RawImage[3];
        for (int i = 0; i < 3; i++)
        {
            int image = i;
            // The thumbnails sit at x = 300, 500 and 700, with the stickers at the same x at y =
            // 600. ri_small and myRawFriends share the same indices.
            GameObject thumb = UI("Thumb" + i, canvas, 300 + 200 * i, 60, typeof(RawImage), typeof(Button));
            thumb.GetComponent<Button>().onClick.AddListener(() => painter.PickImage(image));
            painter.ri_small[i] = thumb.GetComponent<RawImage>();
            painter.myRawFriends[i] = UI("Sticker" + i, canvas, 300 + 200 * i, 600, typeof(RawImage), typeof(ControlImage)).GetComponent<RawImage>();
        }
        Press("Save", canvas, 950, 700, () => painter.SaveImage(-1));
    }
}
