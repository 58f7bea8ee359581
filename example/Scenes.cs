// The game's scenes, built in code as the Unity editor would have saved them: only the objects,
// names, fields and click handlers that the scripts use, with blank named placeholder art.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>What a click on each object calls, as the scene's click trigger would.</summary>
    public static readonly Dictionary<GameObject, Action> Clicks = new Dictionary<GameObject, Action>();
    /// <summary>
    /// These are read only when the Benchmark scene is built, so Program sets them before that
    /// scene begins.
    /// </summary>
    public static int SpawnType;
    public static int NumberOfNPC = 12;

    /// <summary>
    /// Each category with its sprite field and toggle count for girl 1 and girl 2 (0: she has none),
    /// in the order the girls declare their lists.
    /// </summary>
    static readonly (string Name, string Sprites, int Girl1, int Girl2)[] Categories =
    {
        ("Hair", "Hairs", 6, 6), ("Dress", "Dresses", 7, 7), ("Shirt", "Shirts", 7, 7),
        ("Pan", "Pans", 7, 7), ("Shoe", "Shoes", 7, 7), ("Glass", "Glasses", 2, 0),
        ("Top", "Tops", 8, 7), ("Hand", "Hands", 2, 4), ("Neck", "Necks", 5, 4), ("Ear", "Ears", 2, 3),
    };

    /// <summary>
    /// Has to run before Player.Begin, whose lookup by name fails for a scene that was never
    /// registered.
    /// </summary>
    public static void Register()
    {
        Add("Loading", () => Make("Loading").AddComponent<loading>());
        Add("Menu", Menu);
        Add("SelectScene", SelectScene);
        Add("GameScene", GameScene);
        Add("Benchmark", Benchmark);
    }

    /// <summary>
    /// Each builder is wrapped so that it empties Clicks first, which stops handlers for the
    /// unloaded scene's objects from lingering. Make then refills Clicks as the new scene is built.
    /// </summary>
    static void Add(string name, Action build) => Player.Scenes[name] = () =>
    {
        Clicks.Clear();
        build();
    };

    static void Menu()
    {
        // The handlers below are bound to methods of this scene's own Control instance.
        var control = NewControl();
        control.Girl1 = Make("Girl1", x: -12, y: -2.06f);
        control.Girl2 = Make("Girl2", x: 12, y: -2.01f);
        control.startBtn = Make("startBtn", active: false, click: control.SelectState);
        control.soundBtn = Make("soundBtn").AddComponent<Toggle>();
        control.soundBtn.onValueChanged.AddListener(on => control.MuteSound());
        Make("setBtn", click: () => control.ShowSetBoard(false));
        // Boards start inactive and their buttons are made as their children, so those buttons
        // count as inactive until their board is shown.
        control.setBoard = Make("setBoard", active: false);
        Make("privacyBtn", control.setBoard, click: control.PrivacyURL);
        Make("noAdsBtn", control.setBoard, click: () => control.ShowAdBoard(false));
        Make("closeSetBtn", control.setBoard, click: () => control.ShowSetBoard(true));
        control.adBoard = Make("adBoard", active: false);
        Make("closeAdBtn", control.adBoard, click: () => control.ShowAdBoard(true));
        Make("moreBtn", click: control.MoreGames);
        Make("quitBtn", click: () => control.HitExitBoard(false));
        control.exitBoard = Make("exitBoard", active: false);
        Make("yesBtn", control.exitBoard, click: control.QuitGame);
        Make("noBtn", control.exitBoard, click: () => control.HitExitBoard(true));
        Make("PromoAds").AddComponent<Ads>();
    }

    static void SelectScene()
    {
        var control = NewControl();
        control.themBtn1 = Make("themBtn1", click: control.SelectTheme1);
        control.themBtn2 = Make("themBtn2", click: control.SelectTheme2);
    }

    static void GameScene()
    {
        var control = NewControl();
        control.bedRoom = Make("bedRoom");
        control.exitBtn = Make("exitBtn", click: control.BackMenu);
        control.Girl1 = Make("Girl1", x: -4.24f, y: -2.06f);
        control.Girl2 = Make("Girl2", x: 4.57f, y: -2.01f);
        control.GirlList1 = Make("GirlList1");
        control.GirlList2 = Make("GirlList2");
        control.doneBtn1 = Make("doneBtn1", active: false);
        control.doneBtn2 = Make("doneBtn2", active: false);
        // The girls, their lists and the done buttons already sit in Control's fields. Girl then
        // fills each girl component's fields by reflection.
        Girl(1, control.Girl1.AddComponent<girl1>(), control.GirlList1, control.doneBtn1);
        Girl(2, control.Girl2.AddComponent<girl2>(), control.GirlList2, control.doneBtn2);
        control.pointBoard1 = Make("pointBoard1", active: false);
        // The score texts are children of the inactive point boards, so each shows only with its
        // board.
        control.result1Text = Make("result1Text", control.pointBoard1).AddComponent<TextMeshProUGUI>();
        control.pointBoard2 = Make("pointBoard2", active: false);
        control.result2Text = Make("result2Text", control.pointBoard2).AddComponent<TextMeshProUGUI>();
        control.Fireworks = Make("Fireworks", active: false, x: -4.82f);
        control.moreBtn = Make("moreBtn", active: false, click: control.MoreGames);
        control.replayBtn = Make("replayBtn", active: false, click: control.BackMenu);
    }

    /// <summary>
    /// Gives girl n her body parts, one toggle list a category (toggles named like "Hair1-0", each
    /// with a blank sprite of that name), the pages of two lists, the arrows and the done button.
    /// </summary>
    static void Girl(int n, MonoBehaviour girl, GameObject lists, GameObject doneBtn)
    {
        var type = girl.GetType();
        // Binds the named method on this girl instance. CreateDelegate throws if she has no method
        // of that name that matches Action.
        Action Handler(string method) => (Action)Delegate.CreateDelegate(typeof(Action), girl, method);
        var pages = new List<GameObject>();
        foreach (var (name, sprites, girl1Count, girl2Count) in Categories)
        {
            // A count of 0 skips the category for that girl, so girl 2 gets no Glass part, list or
            // toggles.
            var count = n == 1 ? girl1Count : girl2Count;
            if (count == 0)
            {
                continue;
            }
            var part = Make(name + n, girl.gameObject);
            part.AddComponent<SpriteRenderer>();
            // The part field is optional here. The list, sprite, page and done fields below are
            // required, because GetField gives null for an undeclared field and SetValue on null
            // throws.
            type.GetField(name)?.SetValue(girl, part);
            var list = Make(name + "List" + n, lists);
            var group = list.AddComponent<ToggleGroup>();
            var art = new Sprite[count];
            for (var i = 0; i < count; i++)
            {
                // E.g. Hair1-3 is girl 1's fourth hair toggle; a click switches it on in its group
                // and then calls her HairOn.
                var toggle = Make($"{name}{n}-{i}", list, click: Handler(name + "On")).AddComponent<Toggle>();
                toggle.group = group;
                // Each sprite shares its toggle's name, so show and the tests can tell which
                // option is worn.
                art[i] = new Sprite { name = toggle.name };
            }
            // Field names follow the category: Hair gives hairList and the sprite array Hairs.
            type.GetField(name.ToLowerInvariant() + "List").SetValue(girl, list);
            type.GetField(sprites).SetValue(girl, art);
            pages.Add(list);
        }
        // Fills five pages of two lists each, in Categories order. Girl 1's ten lists fill all
        // five, but girl 2 has nine, so her List5 holds Ear alone.
        for (var page = 0; page < 5; page++)
        {
            type.GetField("List" + (page + 1)).SetValue(girl, pages.Skip(page * 2).Take(2).ToArray());
        }
        type.GetField("doneBtn" + n).SetValue(girl, doneBtn);
        // Registered here because the done button was made before the girl's component existed to
        // bind to.
        Clicks[doneBtn] = Handler("DoneChange");
        // The arrows are children of the lists object, so deactivating that object deactivates the
        // arrows too.
        Make("next" + n, lists, click: Handler("NextList"));
        Make("back" + n, lists, click: Handler("BackList"));
    }

    static void Benchmark()
    {
        var benchmark = Make("Benchmark").AddComponent<Benchmark03>();
        benchmark.SpawnType = SpawnType;
        benchmark.NumberOfNPC = NumberOfNPC;
        // A named placeholder material lets a TextMesh label report its material by name.
        benchmark.TheFont = new Font { name = "blank", material = new Material { name = "blank font material" } };
    }

    static Control NewControl()
    {
        var gameObject = Make("Control");
        gameObject.AddComponent<AudioSource>();
        var control = gameObject.AddComponent<Control>();
        // A named clip, so each button sound prints as "sound button".
        control.buttonsd = new AudioClip { name = "button" };
        control.curtain = Make("curtain");
        // The curtain's Animator holds the nextmv flag that show and the tests read.
        control.curtain.AddComponent<Animator>();
        return control;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0,
        Action click = null)
    {
        // Constructing the object registers it in the loaded scene. Making it with active false
        // also makes every child later made under it inactive in the hierarchy.
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.localPosition = new Vector3(x, y);
        gameObject.SetActive(active);
        if (click != null)
        {
            Clicks[gameObject] = click;
        }
        return gameObject;
    }
}
