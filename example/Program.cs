// Plays Unity's part: builds the scene that Unity would load, plays frames, and takes typed taps.
using System;
using System.Linq;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using KKSDK;
using MIVOBEX.Grids;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using YAspace;

/// <summary>
/// Runs the game as text: Main builds the scene once, then each input line gives one command, after
/// which one more frame is played and the active tree is printed with the banner state.
/// </summary>
public static class Program
{
    /// <summary>
    /// Makes a new object under parent, or at the top when parent is null, and returns its T; for
    /// Transform that is the one every new object already has, so no second one is added.
    /// </summary>
    static T Add<T>(string name, Component parent) where T : Component, new()
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent?.transform);
        return made.GetComponent<T>() ?? made.AddComponent<T>();
    }

    // Built inactive, then set active, so every Awake runs after the fields are set.
    public static GameObject BuildScene()
    {
        var root = Add<Transform>("Root", null);
        // AddComponent and SetParent wake an object only when it is active in the hierarchy, so
        // while the root is off nothing below it wakes during the build.
        root.gameObject.SetActive(false);
        var sound = Add<AudioSource>("Sound", root).gameObject.AddComponent<SoundController>();
        (sound.winSound, sound.btnSound) = (new AudioClip { name = "win" }, new AudioClip { name = "button" });

        var ui = Add<GamingUI>("Game", root);
        ui.levelAsset = Resources.Load<TextAsset>("Levels");
        ui.ldrController = Add<LDRcontroller>("LDR", ui);
        var model = ui.ldrController.modelPrefab = Add<MeshFilter>("Model", ui.ldrController).gameObject;
        // The prefab stays off and is never shown itself; LDRcontroller.StartGame clones it and
        // switches the copy on.
        model.SetActive(false);
        model.AddComponent<CenterPivot>();
        model.AddComponent<SelfRotate>().rotateSpeed = new Vector3(0, 30, 0);
        ui.levelName = Add<Text>("LevelName", ui);
        ui.gameWinUI = Add<CanvasGroup>("Win", ui);
        ui.winIcon = Add<Image>("Icon", ui.gameWinUI);
        ui.buttonNext = Add<CanvasGroup>("Next", ui.gameWinUI);
        // Both start transparent and refusing taps, so Tap turns down Game/Win/Next and anything
        // else under Win until these flags change.
        foreach (var hidden in new[] { ui.gameWinUI, ui.buttonNext }) (hidden.alpha, hidden.blocksRaycasts) = (0, false);
        ui.buttonNext.gameObject.AddComponent<Button>().onClick.AddListener(ui.StartNextLevel);
        ui.starParticle = Add<ParticleSystem>("Stars", ui.gameWinUI);
        ui.triParticle = Add<ParticleSystem>("Triangles", ui.gameWinUI);
        var hint = Add<BtnShowHint>("Hint", ui);
        hint.gameObject.AddComponent<Button>().onClick.AddListener(ui.ShowTint);
        Add<NextFind>("NextFind", ui);
        Add<Button>("Skip", ui).onClick.AddListener(() => ui.GameWin(true));
        Add<Button>("Back", ui).onClick.AddListener(ui.BackToMenu);

        var menu = Add<MenuController>("Menu", root);
        var grid = menu.menuGridAdapter = Add<MenuGridAdapter>("Grid", menu);
        grid.grayMat = new Material { name = "gray" };
        ui.menuContent = Add<Transform>("Content", grid).gameObject;
        var cell = Add<Transform>("Cell", null);
        // The cell prefab has no parent and stays off, so it is neither printed nor tapped, and
        // its behaviours wake only in the copies the grid makes from it.
        cell.gameObject.SetActive(false);
        foreach (var name in new[] { "TitleText", "LevelName" }) Add<Text>(name, cell);
        foreach (var name in new[] { "BackgroundImage", "Image", "Lock" }) Add<Image>(name, cell);
        Add<Image>("Lock2", cell.Find("Lock"));
        cell.Find("Image").gameObject.AddComponent<ImageLoader>();
        Add<CellBtn>("CellButton", cell);
        grid.Parameters = new GridParams { cellPrefab = cell.gameObject, content = ui.menuContent.transform };

        // Switching the root on wakes the objects in build order: Sound, then Game and its
        // children, then Menu; each Start waits for the first frame.
        root.gameObject.SetActive(true);
        // Hidden only after the root is switched on, so BtnShowHint's Awake has already set its
        // Instance; if it were hidden first, it would not wake until shown.
        hint.gameObject.SetActive(false);
        return root.gameObject;
    }

    // The list, moving at that speed, is touched.
    public static void Fling(float speed)
    {
        // The list is given the speed first, so StopMovement finds it moving, as a touch on a
        // moving list would.
        MenuController.Instance.menuGridAdapter.Velocity = new Vector3(0, speed, 0);
        MenuController.Instance.menuGridAdapter.StopMovement();
    }

    // As in Unity, only an active object takes taps, and not under a CanvasGroup that blocks them.
    public static bool Tap(GameObject root, string path)
    {
        var target = root.transform.Find(path);
        for (var t = target; t != null; t = t.parent)
        {
            // An object with no CanvasGroup gives null here, which is not false, so only a
            // CanvasGroup that blocks taps stops the walk to the top.
            if (!t.gameObject.activeSelf || t.GetComponent<CanvasGroup>()?.blocksRaycasts == false) return false;
        }
        // A path that leads nowhere gives null, so no handler runs and false comes back; otherwise
        // every click handler on the target is called, so a Button and a CellBtn on one object
        // would both act.
        foreach (var handler in target?.GetComponents<IPointerClickHandler>() ?? []) handler.OnPointerClick(new PointerEventData());
        return target != null;
    }

    /// <summary>
    /// Writes the tree depth first, two spaces per level; an inactive object is left out, along
    /// with everything below it.
    /// </summary>
    static void Print(Transform t, string indent)
    {
        if (!t.gameObject.activeSelf) return;
        Console.WriteLine(indent + t.name + string.Concat(t.GetComponents<Component>().Select(c => c switch
        {
            Text text => $" \"{text.text}\"",
            Image i when i.enabled => $" [image {i.sprite?.name}, material {i.material?.name}, alpha {i.color.a:F2}]",
            CanvasGroup g => $" [alpha {g.alpha:F2}{(g.blocksRaycasts ? "" : ", no taps")}]",
            ParticleSystem { isPlaying: true } => " [playing]",
            MeshFilter { mesh: Mesh m } => $" [{m.triangles.Length / 3} triangles at {t.position}, scale {t.localScale}, rotation {t.rotation}, colour {m.colors[0]}]",
            _ => "",
        })));
        foreach (Transform child in t) Print(child, indent + "  ");
    }

    public static void Main()
    {
        var root = BuildScene();
        // The loop starts with an empty line, so the first pass only plays a frame and prints the
        // scene as built; it ends when input runs out.
        for (string line = ""; line != null; line = Console.ReadLine())
        {
            string[] words = line.Split(' ', 2);
            // The last part is parsed, so a bare "wait" tries to parse its own name, fails, and
            // falls through to the help line; "wait 1.5" gives 1.5.
            bool number = float.TryParse(words[^1], out float value);
            switch (words[0])
            {
                case "": break;
                case "tap" when words.Length == 2:
                    if (!Tap(root, words[1])) Console.WriteLine("nothing there takes a tap");
                    break;
                case "wait" when number: Engine.Advance(value); break;
                case "fling" when number: Fling(value); break;
                case "scroll" when number: MenuController.Instance.menuGridAdapter.ScrollTo(value); break;
                default: Console.WriteLine("commands: tap PATH, wait SECONDS, fling SPEED, scroll POSITION"); break;
            }
            // One more frame runs after every command, blank ones included, so Start calls and the
            // effects of a tap show in the printout.
            Engine.Advance(0);
            Print(root.transform, "");
            Console.WriteLine("banner " + (AdsManager.instance.bannerShown ? "shown\n" : "hidden\n"));
        }
        PlayerPrefs.Save();
    }
}
