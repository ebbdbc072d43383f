// Stand-in for Unity's scene files (not Unity's code): builds each scene's GameObjects in code, with
// their names, tags, children in the order the scripts index them, components and wired fields.
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Maps each scene name to the method that builds it. The names must match exactly the ones
    /// used when a scene is loaded, including "Victory Scene" with its space. Scene_Test1 and
    /// Scene_Test2 share PrototypeRoom, so both build the same objects.
    /// </summary>
    public static void Register()
    {
        SceneManager.RegisterBuilder("Title", Title);
        SceneManager.RegisterBuilder("EloShop", EloShop);
        SceneManager.RegisterBuilder("Basic_Scene", BasicScene);
        SceneManager.RegisterBuilder("Artifact_Selection_Scene", ArtifactScene);
        SceneManager.RegisterBuilder("Boss_Battle", BossBattle);
        SceneManager.RegisterBuilder("Victory Scene", VictoryScene);
        SceneManager.RegisterBuilder("Scene_Test1", PrototypeRoom);
        SceneManager.RegisterBuilder("Scene_Test2", PrototypeRoom);
    }

    /// <summary>What `look` adds for scenes with a world to show.</summary>
    public static void Describe(StringBuilder sb)
    {
        // Only Basic_Scene and Boss_Battle add lines. In every other scene `look` ends with the
        // button list.
        var scene = SceneManager.GetActiveScene().name;
        if (scene == "Basic_Scene") DescribeFloor(sb);
        if (scene == "Boss_Battle") DescribeArena(sb);
    }

    // The boss arena: who stands where, in world units.
    static void DescribeArena(StringBuilder sb)
    {
        // This scans every active object in creation order, not just the Canvas tree, because the
        // boss, player, targets and lances live outside it.
        foreach (var go in Engine.AllObjects.Where(g => g.activeInHierarchy))
        {
            // The tests run in order, so an object named Boss is reported as "boss" even if it is
            // tagged Player. Objects that match no test are skipped.
            string what = go.name == "Boss" ? "boss" : go.CompareTag("Player") ? "player"
                : go.GetComponent<Targets_Script>() != null ? "target" : go.GetComponent<Lance_Script>() != null ? "lance" : null;
            if (what == null) continue;
            var p = go.transform.position;
            // The invariant culture keeps the decimal point fixed whatever the machine's locale. A
            // position of (1.5, -2) prints as "at 1.50 -2.00".
            sb.AppendLine(what + " " + go.name + " at " + p.x.ToString("0.00", CultureInfo.InvariantCulture) + " " + p.y.ToString("0.00", CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Maps the tag of the object a ray hits to one map letter. A tag that is not in this table
    /// prints as '?' in DescribeFloor.
    /// </summary>
    static readonly System.Collections.Generic.Dictionary<string, char> FloorLetters = new System.Collections.Generic.Dictionary<string, char>
    {
        { "Uncover", '#' }, { "Locked", 'X' }, { "Floor", '.' }, { "Enemy", 'E' }, { "Key", 'K' }, { "Door", 'D' },
        { "Chest", 'C' }, { "Item", 'I' }, { "Shop", 'S' }, { "Trap", 'T' }, { "Bomb", 'B' },
    };

    // The floor as the player sees it: what lies on top of each cell, the player as P.
    static void DescribeFloor(StringBuilder sb)
    {
        // If no object is tagged Player, nothing is appended, not even the legend.
        var player = GameObject.FindGameObjectWithTag("Player");
        if (player == null) return;
        sb.AppendLine("floor (P you, # covered, X locked, . empty, E enemy, K key, D door, C chest, I item, S shop, T trap):");
        var enemies = new System.Collections.Generic.List<string>();
        // Rows go from y 2 down to -2 so that the highest row prints first. Columns go from x -2
        // to 2, giving a 5×5 grid of integer cells around the world origin.
        for (int y = 2; y >= -2; y--)
        {
            sb.Append("  ");
            for (int x = -2; x <= 2; x++)
            {
                // Each cell is probed by a ray that starts at z -10 and points along +z through
                // the cell's centre. The letter comes from whichever collider that call returns.
                var hit = Physics2D.GetRayIntersection(new Ray(new Vector3(x, y, -10), Vector3.forward));
                char c = hit ? (FloorLetters.TryGetValue(hit.transform.tag, out var letter) ? letter : '?') : ' ';
                // The player's position is rounded to the nearest cell, so (0.6, -1.4) lands on
                // (1, -1). The 'P' replaces whatever letter the ray found there.
                if (Mathf.RoundToInt(player.transform.position.x) == x && Mathf.RoundToInt(player.transform.position.y) == y) c = 'P';
                // Enemy and item details are collected and printed after the grid. Only the tag
                // chooses the branch, so an Enemy-tagged hit must carry InitializeEnemy, and an
                // Item-tagged hit must carry Items_Display_InDungeon.
                if (hit && hit.transform.CompareTag("Enemy"))
                    enemies.Add("enemy at " + x + "," + y + " HP " + hit.transform.GetComponent<InitializeEnemy>().enemy.HP);
                else if (hit && hit.transform.CompareTag("Item"))
                    enemies.Add("item at " + x + "," + y + ": " + hit.transform.GetComponent<Items_Display_InDungeon>().item.Name);
                sb.Append(c);
            }
            // This ends a row: a two-space indent followed by five cell characters.
            sb.AppendLine();
        }
        foreach (var e in enemies) sb.AppendLine(e);
    }

    // ---- building blocks ----
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        // SetParent with false keeps the new object's local position at zero under its parent. The
        // active flag is applied only after parenting.
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static T Obj<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        // This returns the added component, not the GameObject; callers reach the object through
        // .gameObject.
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static TextMeshProUGUI Label(string name, Transform parent, string text = "")
    {
        // The text defaults to empty, and Screen.Look leaves out labels whose text is blank.
        var label = Obj<TextMeshProUGUI>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>A button whose onClick calls target.method(), as the scene file wires it.</summary>
    public static Button Btn(string name, Transform parent, Object target, string method)
    {
        // Every button also gets an Image. With a null target no listener is added, so a caller
        // can wire one after the component it calls exists, as Ware and SmallInventoryPrefab do.
        var button = Obj<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        // A persistent listener is copied by Engine.MapValue through CloneMapped. In an
        // instantiated copy of a prefab, the listener therefore calls the copied component rather
        // than the original.
        if (target != null) button.onClick.AddPersistentListener(target, method);
        return button;
    }

    public static Image Img(string name, Transform parent, string sprite = null)
    {
        var image = Obj<Image>(name, parent);
        // The sprite name defaults to the object name, so Img("GoldIcon", t) asks Assets for the
        // sprite "GoldIcon".
        image.sprite = Assets.Sprite(sprite ?? name);
        return image;
    }

    public static Slider SliderObj(string name, Transform parent, float min = 0, float max = 1)
    {
        var slider = Obj<Slider>(name, parent);
        slider.minValue = min;
        slider.maxValue = max;
        return slider;
    }

    /// <summary>An input field as TextMeshPro lays it out: child 0 the text area with caret, placeholder and, at 2, the typed text.</summary>
    public static TMP_InputField InputObj(string name, Transform parent)
    {
        // The children are Caret at 0, Placeholder at 1 and Text at 2. Placeholder and Text are
        // both disabled, so Look skips them as labels and shows the field only on its own "input"
        // line.
        var field = Obj<TMP_InputField>(name, parent);
        var area = Obj("Text Area", field.transform);
        Obj("Caret", area.transform);
        Obj<TextMeshProUGUI>("Placeholder", area.transform).enabled = false;
        field.textComponent = Obj<TextMeshProUGUI>("Text", area.transform);
        field.textComponent.enabled = false;
        return field;
    }

    /// <summary>FloorManager as every scene has it: with Characters_Ref, Items_Ref, an AudioSource and a SaveManager beside it.</summary>
    static FloorManager Manager(GameObject canvas)
    {
        // FloorManager, Characters_Ref, Items_Ref and the AudioSource all sit on this one object.
        // SaveManager is a separate child of the canvas.
        var managerObj = Obj("FloorManager", canvas.transform);
        var manager = managerObj.AddComponent<FloorManager>();
        var characters = managerObj.AddComponent<Characters_Ref>();
        characters.Adventurer = Assets.Character("Adventurer");
        characters.GoldSeeker = Assets.Character("Gold Seeker");
        characters.TheQueen = Assets.Character("Queen");
        characters.Jester = Assets.Character("Jester");
        var items = managerObj.AddComponent<Items_Ref>();
        items.Moms_Soup = Assets.Item("001");
        items.ValentineCake = Assets.Item("002");
        items.BerserkerPotion = Assets.Item("003");
        items.Bonfire = Assets.Item("004");
        items.ClearSightedPotion = Assets.Item("005");
        items.Bomb = Assets.Item("006");
        items.InvisiblityPotion = Assets.Item("008");
        managerObj.AddComponent<AudioSource>();
        Obj<SaveManager>("SaveManager", canvas.transform);
        manager.Canvas_Ref = canvas;
        manager.mixer = Assets.Mixer;
        // The list has five entries and only the first starts unlocked, while four characters are
        // wired above.
        manager.Unlocked_Character = new System.Collections.Generic.List<bool> { true, false, false, false, false };
        manager.Close_Floor = Obj<Animator>("CloseFloor", canvas.transform);
        // The Close_Floor animator starts disabled.
        manager.Close_Floor.enabled = false;
        return manager;
    }

    /// <summary>Prefabs are kept under an inactive root, as assets the scene refers to.</summary>
    static Transform Prefabs()
    {
        // The root is created inactive and has no parent. Everything built under it is therefore
        // inactive in the hierarchy and is skipped by Engine.Build's Awake pass.
        return Obj("Prefabs", null, false).transform;
    }

    static Sprite[] Sprites(string prefix, int count)
    {
        var sprites = new Sprite[count];
        // Sprite names are numbered from 1, so Sprites("Frame", 3) asks for Frame1, Frame2 and
        // Frame3.
        for (int i = 0; i < count; i++) sprites[i] = Assets.Sprite(prefix + (i + 1));
        return sprites;
    }

    static void Title()
    {
        var canvas = Obj("Canvas");
        var starter = canvas.AddComponent<Start_game_Script>();
        // Master_Mobile is the canvas itself, and the fade animator is a child of it.
        starter.Master_Mobile = canvas;
        starter.FTB_Animator = Obj<Animator>("FadeToBlack", canvas.transform);
        Label("Title", canvas.transform, "Pellaria");
        // The Start button calls OpenGame on the Start_game_Script that sits on the canvas.
        Btn("Start", canvas.transform, starter, "OpenGame");
    }
}
