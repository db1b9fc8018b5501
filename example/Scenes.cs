/*
 * Maps a build name to one builder per scene build index, and the engine runs that builder
 * whenever it loads that index. Each builder creates the scene's objects directly, adds the
 * scripts and fills their fields by name through Engine.Set, before Engine.Load calls Awaken.
 * Objects meant only as templates go through Engine.Prefab, which takes them and their children
 * out of the live scene so that they are only ever cloned. Make, Box, Add and the other small
 * helpers are the steps every builder composes, and Prototype builds the head used by the test
 * builds and by the mobile game.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects as the editor's scenes would, in their plainest form: blank
/// placeholder art, boxes for colliders and the scripts' serialized fields set by name.
/// </summary>
public static class Scenes
{
    public static void Register(string build)
    {
        // An unknown build throws before anything is registered, so Start never reaches
        // Engine.Load(0); the host has already reset the engine and left it with no scenes.
        switch (build)
        {
            case "desktop":
                Scene(0, () => Make("FirstScreen").AddComponent<FirstScreen>());
                Scene(1, () => Make("Menu_Levels").AddComponent<Menu_Levels>());
                Scene(2, DesktopGame);
                // Add attaches the script and sets its fields in one step, so textScore already
                // points at the label when Awake runs at the end of Engine.Load.
                Scene(3, () => Add<GameOver>(Make("GameOver"), ("textScore", Label("TextScore"))));
                break;
            case "mobile":
                Scene(0, () => Make("Mobile_Menu").AddComponent<Mobile_Menu>());
                Scene(1, MobileGame);
                Scene(2, () => Add<Mobile_GameOver>(Make("Mobile_GameOver"), ("textScore", Label("TextScore")), ("textTime", Label("TextTime"))));
                break;
            case "test1":
                Scene(0, () => Prototype<Test_1>());
                break;
            case "test2":
                Scene(0, () => Prototype<Test_2>());
                break;
            default:
                throw new ArgumentException("builds: desktop, mobile, test1, test2");
        }
    }

    private static void Scene(int buildIndex, Action build)
    {
        // The wrapper prints the index on every load, including loads that SceneManager.LoadScene
        // queues for the end of a frame, so the host's output marks each scene change.
        Engine.Register(buildIndex, () =>
        {
            Console.WriteLine("scene " + buildIndex);
            build();
        });
    }

    // One world unit a cell; the walls lie outside every spawn range.
    private static void DesktopGame()
    {
        // With the stub's default orthographicSize of 5 and aspect 2, WorldToViewportPoint maps x
        // from -10 to 10 and y from -5 to 5 onto 0 to 1. The side walls at x ±9 lie inside the
        // view, and the top and bottom walls lie on its edges.
        Camera camera = Make("Main Camera", 0, 0).AddComponent<Camera>();
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.aspect = 2;
        Walls(null, 1, -9, 9, -5, 5);
        Text score = Label("TextScore"), time = Label("TextTime");
        GameObject minusScore = Make("TextMinusScore");
        minusScore.AddComponent<Animator>();
        GameObject crack = Make("Crack");
        // The crack starts inactive, so FindObjectsOfType skips it for contacts until it is shown;
        // its solid box then reports collisions, not triggers.
        Box(crack, 0.9f, false);
        crack.SetActive(false);

        // The Game root makes the head's path /Game/Snake/SnakeHead, the form GameObject.Find
        // looks up.
        GameObject snake = Make("Snake", 0, 0, Make("Game").transform);
        GameObject head = Make("SnakeHead", 0, 0, snake.transform);
        GameObject tail = Make("Tail", -2, 0, snake.transform);
        Sprite[] tails = Sprites("Tail Up", "Tail Down", "Tail Right", "Tail Left");
        // The tail starts two cells left of the head, with tails[2], the sprite named Tail Right,
        // and the first body piece lies between them at x -1.
        tail.AddComponent<SpriteRenderer>().sprite = tails[2];

        GameObject spray = Prefab("Spray");
        spray.AddComponent<Game_SprayAnimation>();
        spray.AddComponent<Animator>();
        GameObject splash = Make("Splash Water");
        GameObject bottleFull = Make("Bottle Full", 0, 0, splash.transform), bottleEmpty = Make("Bottle Empty", 0, 0, splash.transform);
        GameObject splashWater = Make("Splash", 0, 0, splash.transform);
        bottleEmpty.SetActive(false);
        splashWater.SetActive(false);
        // These fields point at the template's own children, so Engine.Clone redirects them to the
        // copy's children on each Instantiate.
        Add<Game_SplashWater>(Engine.Prefab(splash), ("bottleFull", bottleFull), ("bottleEmpty", bottleEmpty), ("splashWater", splashWater));

        // The body's pieces are solid: the head that runs into one ends the game, as a wall does.
        GameObject firstPartOfBody = Make("FirstPartOfBody", -1, 0, snake.transform);
        Box(firstPartOfBody, 0.9f, false);
        // Range(0, 12) gives the templates PartOfBody_0 to PartOfBody_11, each with a solid 0.9
        // box; Box returns the collider, so .gameObject hands back the object.
        Add<Game_Snake>(head, ("manager", head), ("tailOfSnake", tail), ("firstPartOfBody", firstPartOfBody),
            ("effectOfSelectionBox", Make("SelectionBox", 1, 0, snake.transform)), ("prefabWithSprayAnimation", spray), ("spritesOfTail", tails),
            ("prefabsOfBody", Enumerable.Range(0, 12).Select(i => Box(Prefab("PartOfBody_" + i), 0.9f, false).gameObject).ToArray()));
        Add<Game_Manager>(head, ("pickup", Pickup<Game_Pickup>("Pickup", 0.9f, false)), ("pickupWater", Pickup<Game_PickupWater>("Bottle Water", 0.9f, false)),
            ("_mouse", Pickup<Game_Mouse>("Mouse", 0.9f, false)), ("prefabSplashWater", splash), ("textEffectMinusScore", minusScore),
            ("_crack", crack), ("textScore", score));
        // Both timers share the TextTime label and start disabled, so neither gets Start or Update
        // until enabled is set to true.
        Add<Game_Timer>(head, ("timeText", time)).enabled = false;
        Add<Game_TimerForEndless>(head, ("_timeText", time)).enabled = false;
        // With 0.9 boxes, Touch needs centres closer than 0.9 on both axes. The head at (0,0)
        // therefore misses the piece at (-1,0) and only meets what shares its cell.
        Box(head, 0.9f, false);
        // Only the head among the objects built here has a Rigidbody2D, so pairs such as two
        // walls, or a wall and a body piece, never produce a contact.
        head.AddComponent<Rigidbody2D>();
    }

    // The scripts' 100-unit grid; the walls lie outside every spawn range.
    private static void MobileGame()
    {
        Text score = Label("TextScore"), time = Label("TextTime");
        GameObject border = Make("Border", 0, 0, null, true);
        // Width is 700 + 900 + 100 = 1700 and height 500 + 600 + 100 = 1200. The top and bottom
        // walls are centred at x -100, and the side walls at y -50.
        Walls(border.transform, 100, -900, 700, -600, 500);
        GameObject crack = Make("Crack", 0, 0, border.transform, true);
        Add<Mobile_Game_Crack>(crack, ("border", border));
        Box(crack, 90, false);
        crack.SetActive(false);
        // These pickup templates are rect and carry a Rigidbody2D, so unlike the desktop ones
        // their clones also meet the walls and the crack, each time through OnTriggerEnter2D.
        Add<Mobile_Game_Level_Manager>(border, ("prefabPickupSpray", Pickup<Mobile_Game_Pickup_Spray>("Pickup Spray", 90, true)),
            ("prefabPickupWater", Pickup<Mobile_Game_Pickup_Water>("Pickup Water", 90, true)),
            ("prefabPickupMouse", Pickup<Mobile_Game_Pickup_Mouse>("Pickup Mouse", 90, true)), ("_Crack", crack));

        Sprite[] bodies = Sprites("Body Vertical", "Body Horizontal", "Body Turn Right", "Body Turn Up", "Body Turn Left", "Body Turn");
        Sprite[] tails = Sprites("Tail Up", "Tail Down", "Tail Right", "Tail Left");
        GameObject snakeEmpty = Make("SnakeEmpty", 0, 0, null, true);
        GameObject splash = Make("Bottle Water Splash", 0, 0, null, true);
        GameObject smoke = Prefab("Spray Smoke", true);
        smoke.AddComponent<Mobile_Game_Spray_Smoke>();
        // Prototype parents snakeBody1 and snakeBody2 under snakeEmpty, at x -100 and -200 from
        // it, while the head stays at the root.
        GameObject head = Prototype<Mobile_Game_Snake>(snakeEmpty.transform);
        // Add finds the Mobile_Game_Snake that Prototype attached and sets more fields on it
        // rather than adding a second script; prefabsOfBody gets one Image template for each of
        // the six body sprites, named after the sprite.
        Add<Mobile_Game_Snake>(head, ("textScore", score), ("snakeEmpty", snakeEmpty), ("imagesForStatesOfSnakeBody", bodies), ("imagesOfTail", tails),
            ("prefabsOfBody", bodies.Select(s => Engine.Prefab(Body(s.name, 0, null))).ToArray()), ("border", border), ("prefabSpraySmoke", smoke),
            ("effectBottleWaterSplash", splash.AddComponent<Animation>()), ("_speedMovement", 1f));
        Add<Mobile_Game_Timer>(head, ("_timeText", time));
        // Cells one step apart on the 100 grid differ by 100, more than (90 + 90) / 2 = 90, so
        // neighbouring cells don't touch.
        Box(head, 90, false);
        head.AddComponent<Rigidbody2D>();
    }

    // A head with a RectTransform, and snakeBody1 and snakeBody2 one and two cells behind it.
    private static GameObject Prototype<T>(Transform bodyParent = null) where T : Component, new()
    {
        GameObject head = Make("SnakeHead", 0, 0, null, true);
        Add<T>(head, ("snakeBody1", Body("snakeBody1", -100, bodyParent)), ("snakeBody2", Body("snakeBody2", -200, bodyParent)));
        return head;
    }

    private static GameObject Body(string name, float x, Transform parent)
    {
        GameObject body = Make(name, x, 0, parent, true);
        body.AddComponent<Image>();
        return body;
    }

    private static void Walls(Transform parent, float thickness, float left, float right, float bottom, float top)
    {
        // Adding one thickness to each span makes every wall reach the outer edges of the walls
        // across it, which closes the corners. The desktop call gives a 19 by 11 frame around x -9
        // to 9 and y -5 to 5.
        float width = right - left + thickness, height = top - bottom + thickness;
        Box(Make("Wall Left", left, (bottom + top) / 2, parent), thickness, false).size.y = height;
        Box(Make("Wall Right", right, (bottom + top) / 2, parent), thickness, false).size.y = height;
        Box(Make("Wall Bottom", (left + right) / 2, bottom, parent), thickness, false).size.x = width;
        Box(Make("Wall Top", (left + right) / 2, top, parent), thickness, false).size.x = width;
    }

    // A prefab template with a script and a square collider; the mobile ones also move by physics.
    private static GameObject Pickup<T>(string name, float size, bool rect) where T : Component, new()
    {
        GameObject pickup = Prefab(name, rect);
        pickup.AddComponent<T>();
        // A trigger box makes every contact with the pickup reach both objects as
        // OnTriggerEnter2D.
        Box(pickup, size, true);
        if (rect)
        {
            pickup.AddComponent<Rigidbody2D>();
        }
        return pickup;
    }

    private static GameObject Prefab(string name, bool rect = false)
    {
        // The template is never awakened, because Awaken only looks at objects still in the scene;
        // only clones made by Instantiate get Awake.
        return Engine.Prefab(Make(name, 0, 0, null, rect));
    }

    private static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, bool rect = false)
    {
        GameObject g = new GameObject(name, parent, rect);
        // The position is local, so under a parent it is added to the parent's world position.
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    private static T Add<T>(GameObject g, params (string field, object value)[] fields) where T : Component, new()
    {
        // Reusing an existing component lets a second Add set more fields; a name the type doesn't
        // declare gives no field, and Set throws.
        T component = g.GetComponent<T>() ?? g.AddComponent<T>();
        foreach ((string field, object value) in fields)
        {
            Engine.Set(component, field, value);
        }
        return component;
    }

    private static Collider2D Box(GameObject g, float size, bool trigger)
    {
        Collider2D box = g.AddComponent<Collider2D>();
        box.size = new Vector3(size, size, 0);
        box.isTrigger = trigger;
        return box;
    }

    private static Text Label(string name)
    {
        // A new label's text is null, which the host's ShowTexts treats as already shown, so
        // nothing is printed until the text is set.
        return Make(name).AddComponent<Text>();
    }

    private static Sprite[] Sprites(params string[] names)
    {
        // Each sprite carries only its name, which MobileGame reads to name its body templates.
        return names.Select(n => new Sprite { name = n }).ToArray();
    }
}
