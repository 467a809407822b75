// The air hockey scene's objects. The main camera shows one world unit a pixel, centred on the origin.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Every paddle variant is put on this layer, and the input object's mask is built as 1
    /// &lt;&lt; PaddleLayer, so both uses follow this one constant.
    /// </summary>
    const int PaddleLayer = 8;

    /// <summary>
    /// Calls Obj with the types ordered SpriteRenderer, then T, then the extra types; each Prepend
    /// puts its type at the front. It then sets the sprite on the renderer and returns the collider
    /// T.
    /// </summary>
    static T Body<T>(string name, Transform parent, float x, float y, Sprite sprite, params Type[] types) where T : Collider2D
    {
        GameObject g = Obj(name, parent, x, y, types.Prepend(typeof(T)).Prepend(typeof(SpriteRenderer)).ToArray());
        g.GetComponent<SpriteRenderer>().sprite = sprite;
        return g.GetComponent<T>();
    }

    static BoxCollider2D Box(string name, Transform parent, float x, float y, float width, float height, params Type[] types)
    {
        // The placeholder art takes the object's name and the sizes truncated to int. The
        // collider's size is then set to the unrounded width and height.
        BoxCollider2D box = Body<BoxCollider2D>(name, parent, x, y, Art(name, (int)width, (int)height), types);
        box.size = new Vector2(width, height);
        return box;
    }

    static void Hockey()
    {
        MainCamera(new Vector3(0, 0, -10), 384);
        ArkanoidController ac = new GameObject("Game", typeof(ArkanoidController)).GetComponent<ArkanoidController>();
        ac.playerCount = new int[2];
        ac.regularBallSprite = Art("ball");
        ac.speedBallSprite = Art("speedBall");
        ac.tripleBallSprite = Art("tripleBall");
        // The ball sits at the origin with a Rigidbody2D and a BallSpeedController and starts
        // inactive. The same radius, 20, is also stored on the controller as
        // initBallColliderRadius.
        CircleCollider2D ball = Body<CircleCollider2D>("shar", null, 0, 0, ac.regularBallSprite, typeof(Rigidbody2D), typeof(BallSpeedController));
        ball.radius = ac.initBallColliderRadius = 20;
        ball.gameObject.SetActive(false);
        ac.ball = ball.gameObject;

        ac.bat = new GameObject[2];
        ac.bigBat = new GameObject[2];
        ac.shortBat = new GameObject[2];
        ac.gluedBat = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Paddle 0 is at x = -450 and paddle 1 at 450. All four size variants are children at
            // the paddle's origin.
            Transform paddle = Obj("Paddle" + i, null, i == 0 ? -450 : 450, 0).transform;
            // The local function captures paddle and i from this iteration. SetPlayer goes before
            // any extra type, so the glued variant gets SetPlayer and then Glue, and its playerId
            // is the loop index.
            GameObject Variant(string name, float length, params Type[] types)
            {
                BoxCollider2D box = Box(name, paddle, 0, 0, 30, length, types.Prepend(typeof(SetPlayer)).ToArray());
                box.gameObject.layer = PaddleLayer;
                box.GetComponent<SetPlayer>().playerId = i;
                return box.gameObject;
            }
            ac.bat[i] = Variant("bita", 120);
            ac.bigBat[i] = Variant("bigbita", 200);
            ac.shortBat[i] = Variant("shortbita", 70);
            ac.gluedBat[i] = Variant("gluedbita", 120, typeof(Glue));
            // The goals at x = ±500 lie beyond the paddles at ±450 and are triggers. The next line
            // finds the new goal by its name to set playerId, so the goal names must stay unique.
            Box("Goal" + i, null, i == 0 ? -500 : 500, 0, 20, 600, typeof(CatchBall)).isTrigger = true;
            GameObject.Find("Goal" + i).GetComponent<CatchBall>().playerId = i;
        }
        // The walls at y = ±300 are 1000 wide, so they span from goal to goal.
        Box("WallTop", null, 0, 300, 1000, 20);
        Box("WallBottom", null, 0, -300, 1000, 20);
        new GameObject("Input", typeof(Move2DBat)).GetComponent<Move2DBat>().myMask = new LayerMask { value = 1 << PaddleLayer };

        BonusController bc = new GameObject("Bonuses", typeof(BonusController)).GetComponent<BonusController>();
        bc.positionsY = new[] { -200, -100, 100, 200 }.ToList();
        // Skip(1) drops the enum's first value. The remaining type at index i goes to x = -200 +
        // 100 * i, y = 100, so the first type kept is at -200 and the next at -100. Its art name
        // is "bonus" plus the type's name.
        bc.bonusObjects = Enum.GetValues(typeof(ArkanoidController.BonusType)).Cast<ArkanoidController.BonusType>().Skip(1).Select((type, i) =>
        {
            CircleCollider2D bonus = Body<CircleCollider2D>(type.ToString(), bc.transform, -200 + 100 * i, 100, Art("bonus" + type), typeof(SetBonus));
            bonus.radius = 30;
            bonus.isTrigger = true;
            bonus.GetComponent<SetBonus>().myBonusType = type;
            return bonus.gameObject;
        }).ToList();

        Transform canvas = Canvas();
        ac.bonusSlider = UI("BonusSlider", canvas, 512, 60, typeof(Slider)).GetComponent<Slider>();
        ac.bonusImage = Picture("BonusImage", canvas, 400, 60, null);
        ac.panelCount = Label("Score", canvas, 512, 700, "", typeof(PanelCount)).GetComponent<PanelCount>();
        int[] targets = { 1, 5, 10 };
        // Button i calls SetTargetCount with targets[i], so the middle button passes 5.
        Choices("Target", canvas, 392, 384, targets.Length, i => ac.SetTargetCount(targets[i]));
        ac.winPanel = Common(canvas);
    }
}
