/*
 * Exercises the painter scene with the default seed by comparing exact show lines for the brush,
 * eraser, stroke line, size marks, thumbnails and stickers. Texture pulls the texture= token from
 * a show line; it returns an empty string when the line has none. Because full lines are compared,
 * a change to child order, sorting layer or rounding alters the expected text.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PainterTests : Play
{
    public PainterTests() { Run("tap Menu/Painter", "wait 0.1"); }

    static string Texture(string path) => Regex.Match(Show(path), "texture=(\\S+)").Groups[1].Value;

    [Fact]
    public void StrokeMovesTheBrushInColourAndSizeThenDocksIt()
    {
        Run("tap Pencils/Pencil2", "drag DrawingArea 600 500");
        // The whole line is compared, so the child index #6 and layer 21 are part of the check.
        Assert.Equal("#6 Brush1 (57.3, 75.5) scale=(3, 3) layer=21 renderer color=(1, 0, 0, 1)", Show("Brush1").Trim());
        Assert.Contains("Brush2 (45.8, 60.4)", Show("Brush2"));
        Assert.Contains("BrushLine (51.6, 68)", Show("BrushLine"));
        Assert.Contains("color=(1, 0, 0, 1)", Show("BrushLine"));
    }

    [Fact]
    public void ColourZeroIsTheLargestEraserAndTheNextColourSizeTwo()
    {
        Run("tap Pencils/Pencil2");
        // The selected pencil grows to 1.2; an unselected one prints no scale.
        Assert.Contains("scale=(1.2, 1.2)", Show("Pencils/Pencil2"));
        Assert.DoesNotContain("scale", Show("Pencils/Pencil1"));
        // A touch with pencil 0 turns the brush renderer off and shows Eraser1 at scale 5 on layer
        // 20.
        Run("tap Pencils/Pencil0", "touch 0 began 600 500 DrawingArea");
        Assert.Contains("renderer(off)", Show("Brush1"));
        Assert.Contains("Eraser1 (57.3, 75.5) scale=(5, 5) layer=20 renderer", Run("show Brush1"));
        Run("touch 0 ended 600 500 DrawingArea", "drag DrawingArea 600 500");
        Assert.Contains("EraserLine (51.6, 68) scale=(5, 0.3) angle=142.8 layer=21 renderer", Run("show BrushLine"));
        // The eraser selects the largest size, Size3. Picking Pencil3 hides the eraser and moves
        // the mark to Size2.
        Assert.NotNull(Commands.Find("Sizes/Size3/Mark"));
        Run("tap Pencils/Pencil3");
        Assert.Contains("renderer(off)", Show("Eraser1"));
        Assert.NotNull(Commands.Find("Sizes/Size2/Mark"));
        Assert.Null(Commands.Find("Sizes/Size3/Mark"));
    }

    [Fact]
    public void SizeButtonSetsTheRadiusAndMarksIt()
    {
        Run("tap Sizes/Size0", "drag DrawingArea 600 500");
        Assert.NotNull(Commands.Find("Sizes/Size0/Mark"));
        Assert.Null(Commands.Find("Sizes/Size2/Mark"));
        Assert.DoesNotContain("scale", Show("Brush1"));
    }

    [Fact]
    public void ThumbnailSavesTheCurrentPictureAndOpensTheChosenOne()
    {
        // At first Thumb0 shows the live picture. Tapping Thumb1 snapshots that picture into a new
        // Texture2D for Thumb0 and Sticker0, and hands the live texture to Thumb1.
        string live = Texture("Picture");
        Assert.Equal(live, Texture("Thumb0"));
        Run("tap Thumb1");
        Assert.StartsWith("Texture2D#", Texture("Thumb0"));
        Assert.Equal(Texture("Thumb0"), Texture("Sticker0"));
        Assert.Equal(live, Texture("Thumb1"));
        Assert.Equal("blank", Texture("Sticker1"));
        Run("tap Save");
        Assert.StartsWith("Texture2D#", Texture("Thumb1"));
        Assert.Equal(Texture("Thumb1"), Texture("Sticker1"));
        // The texture Sticker1 holds before the second save is kept to see what becomes of it.
        Texture saved = GameObject.Find("Sticker1").GetComponent<RawImage>().texture;
        Run("tap Save", "wait 0.1");
        // UnityEngine.Object converts to false once destroyed, so this checks that the second save
        // destroyed the earlier texture.
        Assert.False(saved);
        Assert.True(GameObject.Find("Sticker2").GetComponent<RawImage>().texture);
    }

    [Fact]
    public void StickerFollowsOneFingerAndScalesAndTurnsWithTwo()
    {
        Run("touch 0 began 300 600 Sticker0", "touch 0 moved 350 620");
        Assert.Equal("#5 Sticker0 (350, 620)", Show("Sticker0").Split(" texture")[0].Trim());
        // Scale and angle follow the second finger around the first at (350, 620). The finger
        // distance grows from about 53.9 to 170, a factor of about 3.2. The angle turns from about
        // -21.8° to 28.1°, which is 49.9°.
        Run("touch 1 began 400 600 Sticker0", "touch 1 moved 500 700");
        Assert.Contains("(350, 620) scale=(3.2, 3.2) angle=49.9", Show("Sticker0"));
        Run("touch 1 ended 500 700 Sticker0", "touch 0 moved 360 620");
        Assert.Contains("Sticker0 (360, 620)", Show("Sticker0"));
        // With finger 0 lifted, finger 1 moving from 400 to 410 shifts the sticker by the same 10,
        // from 360 to 370.
        Run("touch 1 began 400 600 Sticker0", "touch 0 ended 360 620 Sticker0", "touch 1 moved 410 600");
        Assert.Contains("Sticker0 (370, 620)", Show("Sticker0"));
    }
}
