// The board game scene's objects.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Board()
    {
        MainCamera(new Vector3(0, 0, -10), 384);
        Transform canvas = Canvas();
        Field field = new GameObject("Field", typeof(Field)).GetComponent<Field>();
        field.playerId = 1;
        field.pl = Obj("Path", field.transform, 0, 0, typeof(PolyLine)).GetComponent<PolyLine>();
        // Twenty points snake through four rows of five. Row i / 5 runs left to right when it is
        // even and right to left when it is odd. For example, i = 7 is row 1, column 4 - 2 = 2, so
        // x = 2 * 180 - 360 = 0 and y = 160 - 250 = -90.
        field.pl.linePoints = Enumerable.Range(0, 20)
            .Select(i => new Vector3((i / 5 % 2 == 0 ? i % 5 : 4 - i % 5) * 180 - 360, i / 5 * 160 - 250, 0)).ToList();

        // The cell template's MyNumber gets the renderer of its Number child. The template goes
        // through Engine.MakeAsset before Field takes it as cellPrefab.
        GameObject cell = Obj("Cell", null, 0, 0, typeof(SpriteRenderer), typeof(MyNumber));
        GameObject number = Obj("Number", cell.transform, 0, 0, typeof(SpriteRenderer), typeof(SortAbove));
        number.GetComponent<SortAbove>().sortingId = 5;
        cell.GetComponent<MyNumber>().myNumber = number.GetComponent<SpriteRenderer>();
        Engine.MakeAsset(cell);
        field.cellPrefab = cell;
        field.connector = Obj("Connector", null, 0, 0, typeof(SpriteRenderer));
        Engine.MakeAsset(field.connector);
        // colorSprites and cellColors list the same three colours in the same order: red, yellow,
        // green.
        field.colorSprites = new[] { Art("red"), Art("yellow"), Art("green") };
        field.cellColors = new[] { new Color(1, 0, 0), new Color(1, 1, 0), new Color(0, 1, 0) };
        field.numbers = Enumerable.Range(0, 4).Select(i => Art("number" + i)).ToArray();
        // The two tokens start 10 units either side of the path's first point at (-360, -250).
        field.fishki = new[] { Obj("Token0", null, -350, -250, typeof(SpriteRenderer)), Obj("Token1", null, -370, -250, typeof(SpriteRenderer)) };
        field.playerNames = new string[2];

        GameObject panel = UI("RotatorPanel", canvas, 512, 384);
        // The rotator sits inside a Frame child of the panel, and its own Animator is stored as
        // anim.
        Rotator rotator = UI("Rotator", UI("Frame", panel.transform, 0, 0).transform, 0, 0, typeof(Image), typeof(Animator), typeof(Rotator)).GetComponent<Rotator>();
        rotator.fieldController = field;
        rotator.anim = rotator.GetComponent<Animator>();
        rotator.cell = Picture("Cell", panel.transform, 0, -150, null);
        rotator.namePlayer = Label("Name", panel.transform, 0, 200, "");
        rotator.imageAvatar = Picture("Avatar", panel.transform, -200, 200, null);
        rotator.textInfo = Label("Info", panel.transform, 0, -200, "");
        // The Move button is a child of the cell picture, 200 to its right. Pressing it calls
        // DoMove and then hides the whole rotator panel.
        Press("Move", rotator.cell.transform, 200, 0, () => { field.DoMove(); panel.SetActive(false); });
        field.rotator = rotator;

        field.textPanel = UI("TextPanel", UI("Info", canvas, 512, 600).transform, 0, 0, typeof(TextPanel)).GetComponent<TextPanel>();
        field.textPanel.textInfo = Label("Text", field.textPanel.transform, 0, 0, "");
        field.textPanel.infoTexts = new[] { "Назад на шаг", "Пропусти ход", "Вперёд на шаг" };
        field.winPanel = Common(canvas);
    }
}
