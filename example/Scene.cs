/*
 * Builds the whole object tree once, in place of a loaded scene. It makes the camera, event system
 * and cross marker, then the room, the manager objects and the canvas screens, and finally the
 * prefabs registered with Host under their resource names. Every nested object comes from Child,
 * which splits a slash path and reuses or creates each step. A path can therefore be named twice
 * without duplicating objects, as ReloadCross is in BuildMain, and each created object takes its
 * parent's layer. Screens come from Hidden, so they start inactive. Each screen's script component
 * is added after the children made under it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What Unity would load from the scene and the prefabs: the objects, children and components that
/// the scripts look up, with blank placeholder art and sound (a Sprite or AudioClip with a name).
/// </summary>
public static class Scene
{
    /// <summary>
    /// Unity's built-in UI layer number. The Canvas gets it and Child copies it to every
    /// descendant, which is what Describe in Program compares against.
    /// </summary>
    const int UILayer = 5;

    public static void Build()
    {
        // Tagged MainCamera, as Unity marks the main camera.
        GameObject mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
        mainCamera.AddComponent<Camera>();
        mainCamera.transform.localPosition = new Vector3(0, 1, -10);
        new GameObject("EventSystem").AddComponent<EventSystem>();
        // An empty marker at the root, so its local position is also its world position.
        new GameObject("crosspos").transform.localPosition = GameData.CROSS_POS;
        BuildRoom();
        BuildManagers();
        BuildCanvas();
        BuildPrefabs();
    }

    static void BuildRoom()
    {
        Transform room = new GameObject("Room").transform;
        // Each Furniture call returns the object it placed, so the tween is attached to that
        // object directly.
        Tweener.AddTweenRotate(Furniture(room, "desk", new Vector3(0, -1, 1.5f)), "", new Vector3(0, 0, 3), 0.15f, Ease.OutQuad, 2);
        Tweener.AddTweenMove(Furniture(room, "chouti", new Vector3(1.5f, -1.6f, 0.3f)), "", new Vector3(1.5f, -1.6f, 0.1f), 0.15f, Ease.OutQuad, 2);
        Tweener.AddTweenRotate(Furniture(room, "box", new Vector3(-3, -1.5f, 1)), "", new Vector3(0, 0, -5), 0.15f, Ease.OutQuad, 2);
        Tweener.AddTweenRotate(Furniture(room, "droplight", new Vector3(0, 4, 2)), "", new Vector3(0, 0, 10), 0.15f, Ease.OutQuad, 2);
        GameObject wall = Child(room, "wall");
        // The layer is set after Child, so only the wall carries ROOMLAYER; Room and its other
        // children keep layer 0.
        wall.layer = GameData.ROOMLAYER;
        wall.transform.localPosition = new Vector3(0, 1, 6);
        // A large, thin collider: 40 by 20 by 0.2.
        wall.AddComponent<BoxCollider>().size = new Vector3(40, 20, 0.2f);
        GameObject wallright = Child(room, "wallright");
        wallright.transform.localPosition = new Vector3(4.5f, 1.5f, 2);
        GameObject window = Child(wallright.transform, "window");
        // Local to wallright, which sits at (4.5, 1.5, 2), so the window's world position is that
        // offset plus WINDOW_POS.
        window.transform.localPosition = GameData.WINDOW_POS;
        // The window gets a Rigidbody with gravity turned off.
        window.AddComponent<Rigidbody>().useGravity = false;
    }

    static GameObject Furniture(Transform room, string name, Vector3 at)
    {
        GameObject go = Child(room, name);
        go.transform.localPosition = at;
        return go;
    }

    static void BuildManagers()
    {
        GameObject gameManager = new GameObject("GameManager");
        gameManager.AddComponent<AudioSource>();
        // The AudioSource is added before GameManager on the same object.
        gameManager.AddComponent<GameManager>().faces = new[] { new Sprite("baron_hurt"), new Sprite("child_hurt"), new Sprite("witch_hurt") };

        ResourceManager resources = new GameObject("ResourceManager").AddComponent<ResourceManager>();
        // Four weapon sprites in the order cross, knife, dart, bomb.
        resources.weapons = new[] { new Sprite("cross"), new Sprite("knife"), new Sprite("dart"), new Sprite("bomb") };
        resources.sound_bg = new AudioClip("bg");
        resources.sound_boomhit = new AudioClip("boomhit");
        resources.sound_crosshit = new AudioClip("crosshit");
        resources.sound_darthknifehit = new AudioClip("darthknifehit");
        resources.help = new[] { new AudioClip("help1"), new AudioClip("help2") };

        GameObject actions = new GameObject("ActionManager");
        // Makes children action1 through action{ACTION_NUMS}, one GameAction each, before
        // ActionManager is added to their parent.
        for (int i = 1; i <= GameData.ACTION_NUMS; i++)
            Child(actions.transform, "action" + i).AddComponent<GameAction>();
        actions.AddComponent<ActionManager>();

        new GameObject("WeaponManager").AddComponent<WeaponManager>();
        new GameObject("DaimonManager").AddComponent<DaimonManager>();
        new GameObject("ADManager").AddComponent<ADManager>();
    }

    static void BuildCanvas()
    {
        // The canvas root is on UILayer, and every screen and control below it inherits that layer
        // through Child.
        GameObject canvas = new GameObject("Canvas") { layer = UILayer };
        Transform c = canvas.transform;
        Child(c, "UILogo").AddComponent<UILogo>();
        GameObject mouse = Child(c, "Mouse");
        mouse.AddComponent<Mouse>();
        // Built and then deactivated, so the mouse starts hidden even though it is not made
        // through Hidden.
        mouse.SetActive(false);

        Transform start = Hidden(c, "UIGameStart").transform;
        // The first call creates ScoreBoard, Score and Text. The next line reuses ScoreBoard and
        // creates only Best and its Text.
        Child(start, "ScoreBoard/Score/Text").AddComponent<Text>();
        Child(start, "ScoreBoard/Best/Text").AddComponent<Text>();
        foreach (string button in new[] { "StartBtn", "ExitBtn", "ADsBtn", "RateBtn", "DandanBtn", "JijiaBtn" })
            Child(start, "ScoreBoard/" + button).AddComponent<Button>();
        start.gameObject.AddComponent<UIGameStart>();

        Transform pause = Hidden(c, "UIGamePause").transform;
        Child(pause, "MenuBtn").AddComponent<Button>();
        Child(pause, "ContinueBtn").AddComponent<Button>();
        pause.gameObject.AddComponent<UIGamePause>();

        Transform over = Hidden(c, "UIGameOver").transform;
        Child(over, "Kuang/ReviveBtn").AddComponent<Button>();
        // These are bare objects with no components, made under the ReviveBtn created just above.
        Child(over, "Kuang/ReviveBtn/Image");
        Child(over, "Kuang/ReviveBtn/Image1");
        Child(over, "Kuang/BackBtn").AddComponent<Button>();
        over.gameObject.AddComponent<UIGameOver>();

        BuildMain(Hidden(c, "UIMain").transform);

        Transform diamonds = Hidden(c, "UIBuyDiamond").transform;
        Child(diamonds, "DaiBox/Common/CloseBtn").AddComponent<Button>();
        for (int i = 1; i <= 3; i++)
            Child(diamonds, "DaiBox/Dai/dai" + i + "/ToggleChoose").AddComponent<Toggle>();
        diamonds.gameObject.AddComponent<UIBuyDiamond>();
        // No ease or count argument is given here, unlike the room tweens.
        Tweener.AddTweenMove(diamonds.gameObject, "", Vector3.zero, 0.3f);

        Transform weapons = Hidden(c, "UIBuyWeapon").transform;
        for (int i = 1; i <= 3; i++)
            Child(weapons, "WeaponBuy/weapon" + i + "/weaponPic/BuyBtn").AddComponent<Button>();
        Child(weapons, "BuyBox/Common/CloseBtn").AddComponent<Button>();
        weapons.gameObject.AddComponent<UIBuyWeapon>();
        Tweener.AddTweenMove(weapons.gameObject, "", Vector3.zero, 0.3f);

        // Added last, after every screen under the canvas exists.
        canvas.AddComponent<UIManager>();
    }

    static void BuildMain(Transform main)
    {
        // The button and rotation tween go on ReloadCross itself. The loop below reuses it by path
        // and adds Points with point1 to point9.
        GameObject reload = Child(main, "ReloadCross");
        reload.AddComponent<Button>();
        Tweener.AddTweenRotate(reload, "", new Vector3(0, 0, 15), 0.1f, Ease.OutQuad, 4);
        for (int i = 1; i <= 9; i++)
            Child(main, "ReloadCross/Points/point" + i);
        Child(main, "PauseBtn").AddComponent<Button>();
        Child(main, "WeaponChooseBtn").AddComponent<Button>();
        Child(main, "DaiBuy").AddComponent<Button>();
        // Sound starts on.
        Child(main, "ToggleSound").AddComponent<Toggle>().isOn = true;
        Child(main, "ClockScore/Clock/MinHand");
        Child(main, "ClockScore/Clock/HandWatch");
        // The score label starts at "0".
        Child(main, "ClockScore/Score/Text").AddComponent<Text>().text = "0";
        // FindChild is used because UIMain is already inactive, and GameObject.Find returns only
        // active objects.
        main.FindChild("ClockScore").gameObject.AddComponent<Clock>();
        GameObject hand = Child(main, "Hand");
        hand.transform.localPosition = new Vector3(160, 100, 0);
        hand.AddComponent<Hand>();
        Child(main, "Dai/Text").AddComponent<Text>();
        GameObject box = Child(main, "WeaponBox");
        // WeaponBox starts at x 1400. Its two tweens, with ids "out" and "back", go to x 1180 and
        // back to 1400.
        box.transform.localPosition = new Vector3(1400, 360, 0);
        Tweener.AddTweenMove(box, "out", new Vector3(1180, 360, 0), 0.3f);
        Tweener.AddTweenMove(box, "back", new Vector3(1400, 360, 0), 0.3f);
        for (int i = 1; i <= 4; i++)
            Child(main, "WeaponBox/Weapon" + i).AddComponent<Button>();
        // Only Weapon2 to Weapon4 get a num/Text label; Weapon1 has none.
        for (int i = 2; i <= 4; i++)
            Child(main, "WeaponBox/Weapon" + i + "/num/Text").AddComponent<Text>();
        main.gameObject.AddComponent<UIGameMain>();
    }

    static void BuildPrefabs()
    {
        // CROSSLAYER here is what Player.Hit looks for on copies of this prefab.
        GameObject cross = new GameObject("cross") { layer = GameData.CROSSLAYER };
        cross.AddComponent<SpriteRenderer>();
        cross.AddComponent<AudioSource>();
        cross.AddComponent<Rigidbody>();
        cross.AddComponent<Cross>();
        Host.Register(GameData.ROLE_CROSS, cross);

        foreach (string role in GameData.ROLENAMES)
        {
            GameObject go = new GameObject(role);
            go.AddComponent<AudioSource>();
            // For a role named R, this gives sprites R_body, R_head and R_hand, plus a shared
            // blood sprite. Sorting orders run from 0 for the body to 3 for the blood, so the
            // blood is drawn on top.
            Part(go, "bodyd", role + "_body", 0);
            Part(go, "head", role + "_head", 1);
            // Both hands use the same sprite and order, and each hand gets its own Animator.
            Part(go, "handL/hand", role + "_hand", 2).AddComponent<Animator>();
            Part(go, "handR/hand", role + "_hand", 2).AddComponent<Animator>();
            Part(go, "bloodkuang/blood", "blood", 3);
            go.AddComponent<Role>();
            Host.Register(GameData.RESOURCE_ROLE + role, go);
        }

        foreach (string effect in new[] { GameData.EFFECT_BLOOD, GameData.EFFECT_BOOM, GameData.EFFECT_CROSS, GameData.EFFECT_DARTHIT, GameData.EFFECT_KNIFE })
            Host.Register(effect, new GameObject(effect.Substring(GameData.RESOURCE_EFFECT.Length)));
        // Two empty objects registered under their own names.
        Host.Register("Chartboost", new GameObject("Chartboost"));
        Host.Register("AmazonIAPManager", new GameObject("AmazonIAPManager"));
    }

    static GameObject Part(GameObject role, string path, string sprite, int order)
    {
        GameObject part = Child(role.transform, path);
        SpriteRenderer renderer = part.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite(sprite);
        renderer.sortingOrder = order;
        return part;
    }

    static GameObject Hidden(Transform canvas, string name)
    {
        GameObject screen = Child(canvas, name);
        // SetActive(false) is called right after the object is created, so every screen starts
        // inactive.
        screen.SetActive(false);
        return screen;
    }

    /// <summary>The object at the path under parent, made with the parts of the path it lacks.</summary>
    static GameObject Child(Transform parent, string path)
    {
        // Each path segment is looked up with FindChild, which also finds inactive objects. A
        // missing segment is created with its parent's layer and moved under that parent. A later
        // change to a parent's layer does not reach children already made.
        foreach (string name in path.Split('/'))
        {
            Transform next = parent.FindChild(name);
            if (next == null)
            {
                next = new GameObject(name) { layer = parent.gameObject.layer }.transform;
                next.parent = parent;
            }
            parent = next;
        }
        return parent.gameObject;
    }
}
