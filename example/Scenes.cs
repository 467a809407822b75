// The build's scene list, and each scene's objects built in code when it loads, with the fields
// the editor's inspector would set; art and sound are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Index 0, MainMenu, is the scene that Commands.Start loads. The names from index 1 on follow
    /// the order of GlobalManager.Games.
    /// </summary>
    public static readonly string[] Names = { "MainMenu", "Loto", "Domino", "Field", "Painter", "Arkanoid", "Virus" };

    /// <summary>
    /// Runs on every sceneLoaded. Three scene names map to builders with different names, and a
    /// name not listed builds nothing.
    /// </summary>
    public static void Build(Scene scene, LoadSceneMode mode)
    {
        switch (scene.name)
        {
            case "MainMenu": Menu(); break;
            case "Loto": Loto(); break;
            case "Domino": Domino(); break;
            case "Field": Board(); break;
            case "Painter": Painting(); break;
            case "Arkanoid": Hockey(); break;
            case "Virus": Capture(); break;
        }
    }

    // A world object; with RectTransform among the types, a UI object whose position is in screen pixels.
    static GameObject Obj(string name, Transform parent, float x, float y, params Type[] types)
    {
        // Components are added in the order of the array. SetParent with false keeps local values,
        // and a null parent leaves the object at the scene root, where its local position is also
        // its world position.
        var g = new GameObject(name, types);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// Putting RectTransform first gives the object a RectTransform in place of a plain Transform.
    /// </summary>
    static GameObject UI(string name, Transform parent, float x, float y, params Type[] types) =>
        Obj(name, parent, x, y, types.Prepend(typeof(RectTransform)).ToArray());

    static Text Label(string name, Transform parent, float x, float y, string text, params Type[] types)
    {
        // Text is added before any extra types, which then share its object.
        Text t = UI(name, parent, x, y, types.Prepend(typeof(Text)).ToArray()).GetComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Picture(string name, Transform parent, float x, float y, Sprite sprite)
    {
        Image i = UI(name, parent, x, y, typeof(Image)).GetComponent<Image>();
        i.sprite = sprite;
        return i;
    }

    /// <summary>
    /// The button's image sprite stays null unless a sprite is passed. A null click adds no
    /// listener, as with the calculator's panel and digit buttons.
    /// </summary>
    static Button Press(string name, Transform parent, float x, float y, UnityAction click, Sprite sprite = null)
    {
        Button b = UI(name, parent, x, y, typeof(Image), typeof(Button)).GetComponent<Button>();
        b.image.sprite = sprite;
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    static Sprite Art(string name, int width = 256, int height = 256)
    {
        // The sprite uses a blank texture, a centred pivot and 100 pixels per unit, so the default
        // 256-pixel art spans 2.56 world units.
        Sprite s = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 100);
        s.name = name;
        return s;
    }

    static Camera MainCamera(Vector3 position, float size)
    {
        // Obj only takes x and y, so the next line sets the full position, including z.
        GameObject g = Obj("Main Camera", null, position.x, position.y, typeof(Camera));
        g.transform.localPosition = position;
        // The MainCamera tag is what lets Camera.main find this camera.
        g.tag = "MainCamera";
        Camera c = g.GetComponent<Camera>();
        // When the camera is orthographic, this is half the view height in world units, so 384
        // shows 768.
        c.orthographicSize = size;
        return c;
    }

    // A canvas at the origin; without a camera its children's positions are screen pixels.
    static Transform Canvas(Camera camera = null)
    {
        GameObject g = UI("Canvas", null, 0, 0, typeof(Canvas));
        // With no camera, worldCamera stays null, and Common then uses pixel positions unchanged.
        g.GetComponent<Canvas>().worldCamera = camera;
        return g.transform;
    }

    // A panel of buttons, each calling choose with its index; choosing hides the panel.
    static GameObject Choices(string name, Transform parent, float x, float y, int count, Action<int> choose)
    {
        // Button i sits at 120 * i from the panel's origin and passes its own copied index. The
        // panel hides after the first choice.
        GameObject panel = UI(name, parent, x, y);
        for (int i = 0; i < count; i++)
        {
            int id = i;
            Press(name + i, panel.transform, 120 * i, 0, () => { choose(id); panel.SetActive(false); });
        }
        return panel;
    }

    // The players' header and the win panel, the same in every game scene, placed on the screen
    // through the canvas's camera where it has one.
    static WinPanelUI Common(Transform canvas)
    {
        Camera camera = canvas.GetComponent<Canvas>().worldCamera;
        Vector2 top = new Vector2(512, 740), middle = new Vector2(512, 384);
        // ScreenToWorldPoint takes these points with z = 0, and only x and y of each result are
        // kept.
        if (camera) (top, middle) = (camera.ScreenToWorldPoint(top), camera.ScreenToWorldPoint(middle));
        AvatarsManager header = UI("Header", canvas, top.x, top.y, typeof(AvatarsManager)).GetComponent<AvatarsManager>();
        // The header holds two avatar pictures at x = ±450 and two names at x = ±350.
        header.avatarImage = new[] { Picture("Avatar0", header.transform, -450, 0, null), Picture("Avatar1", header.transform, 450, 0, null) };
        header.playerNames = new[] { Label("Name0", header.transform, -350, 0, ""), Label("Name1", header.transform, 350, 0, "") };

        GameObject panel = UI("WinPanel", canvas, middle.x, middle.y, typeof(Image), typeof(WinPanelUI));
        WinPanelUI win = panel.GetComponent<WinPanelUI>();
        win.avatar = new[] { Picture("Avatar0", panel.transform, -100, 0, null), Picture("Avatar1", panel.transform, 100, 0, null) };
        // The second avatar, the particles and the panel itself all start inactive.
        win.avatar[1].gameObject.SetActive(false);
        win.greetText = Label("Greet", panel.transform, 0, 150, "Победитель!");
        win.textWinner = Label("Winner", panel.transform, 0, -150, "");
        win.particles = UI("Particles", panel.transform, 0, 0);
        win.particles.SetActive(false);
        Press("Home", panel.transform, 0, -250, win.GoHome);
        panel.SetActive(false);
        return win;
    }

    static void Menu()
    {
        GlobalManager global = new GameObject("GlobalManager", typeof(GlobalManager)).GetComponent<GlobalManager>();
        // GlobalManager.ReadPlayersProfiles takes names[0] and names[1] and avatars 0 and 1 as
        // defaults, and GetNextAvatar cycles through these six sprites.
        global.avatarSprites = Enumerable.Range(0, 6).Select(i => Art("avatar" + i)).ToArray();
        global.names = new[] { "Зайка", "Мишка", "Лисичка", "Ёжик", "Котик", "Совушка" };

        AudioManager audio = new GameObject("AudioManager", typeof(AudioSource), typeof(AudioManager)).GetComponent<AudioManager>();
        // Every public AudioClip field of AudioManager gets a blank clip named after the field:
        // 44100 samples on one channel at 44100 Hz, which is one second.
        foreach (var f in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(audio, AudioClip.Create(f.Name, 44100, 1, 44100, false));

        Camera camera = MainCamera(new Vector3(512, 384, -10), 384);
        ParentsSettings parents = camera.gameObject.AddComponent<ParentsSettings>();

        Transform canvas = Canvas();
        GameObject menu = UI("Menu", canvas, 0, 0, typeof(MainMenu), typeof(MainMenuUI));
        MainMenu mainMenu = menu.GetComponent<MainMenu>();
        MainMenuUI ui = menu.GetComponent<MainMenuUI>();
        mainMenu.mu = ui;
        ui.avatars = new Button[2];
        ui.names = new InputField[2];
        for (int i = 0; i < 2; i++)
        {
            int player = i;
            // The avatar buttons sit at x = 150 and 874. onEndEdit ignores the typed text and only
            // calls SetName for that player.
            ui.avatars[i] = Press("Avatar" + i, menu.transform, 150 + 724 * i, 600, () => mainMenu.SwitchAvatar(player));
            ui.names[i] = UI("Name" + i, menu.transform, 150 + 724 * i, 450, typeof(Image), typeof(InputField)).GetComponent<InputField>();
            ui.names[i].onEndEdit.AddListener(_ => mainMenu.SetName(player));
        }
        ui.gameButtons = new Button[6];
        for (int i = 0; i < 6; i++)
        {
            int game = i;
            // Each game button is named after Games value i, starting at x = 200 and 125 apart. A
            // press passes the index to MainMenu first and then to MainMenuUI.
            ui.gameButtons[i] = Press(((GlobalManager.Games)i).ToString(), menu.transform, 200 + 125 * i, 150,
                () => { mainMenu.SelectGame(game); ui.SelectGame(game); });
        }
        ui.playButton = Press("Play", menu.transform, 512, 400, mainMenu.StartGame);
        ui.gameName = Label("GameName", menu.transform, 512, 700, "");
        ui.gameDescription = Label("GameDescription", menu.transform, 512, 650, "");
        parents.SettingsButton = Press("Settings", menu.transform, 970, 720, parents.ShowParentControl);
        Press("RateUs", menu.transform, 970, 620, () => parents.OpenRateUs("http://localhost/rate"));
        Press("Banner", menu.transform, 512, 40, () => parents.OpenMarketing("http://localhost/banner"));
        new GameObject("ResetPrefs", typeof(ResetPrefs));
        new GameObject("FaceBookController", typeof(FaceBookController));

        // The calculator is its own root canvas. Its Canvas is shared as both calc_Canvas and _cs,
        // and Close disables it through calc_Canvas.
        GameObject calc = UI("Calculator", null, 0, 0, typeof(Canvas), typeof(CodDostupa));
        CodDostupa cod = calc.GetComponent<CodDostupa>();
        parents.calc_Canvas = cod._cs = calc.GetComponent<Canvas>();
        cod.bigPanel = Press("BigPanel", calc.transform, 512, 384, null);
        cod.topText = Label("Question", calc.transform, 512, 600, "");
        // Range(-1, 11) yields -1 to 9, which is eleven buttons named after their numbers, at x =
        // 262 + 50 * n: -1 at 212, 0 at 262 and 9 at 712.
        cod.numberButtons = Enumerable.Range(-1, 11).Select(n => Press(n.ToString(), calc.transform, 262 + 50 * n, 300, null)).ToList();
        cod.closeButton = Press("Close", calc.transform, 900, 650, () => parents.calc_Canvas.enabled = false);
    }
}
