/*
 * Drives the built scene end to end by tapping transform paths and advancing the engine clock.
 * Each test starts from cleared PlayerPrefs, a hidden banner and a freshly built scene. The tests
 * then check the level grid, the picked model's mesh and motion, banner and interstitial ads,
 * saved progress, scroll flings and grid edits. Every helper reads the shared static scene, so
 * NewScene must run before any lookup. Tests that change PlayerPrefs call NewScene again so the
 * rebuilt scene reads the new values.
 */
using System;
using System.Linq;
using AdsMethod;
using KKSDK;
using MIVOBEX.Grids;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static GameObject scene;
    static MenuController Menu => MenuController.Instance;
    /// <summary>
    /// The last child under Game/LDR is taken as the current model.
    /// </summary>
    static Transform Model => scene.transform.Find("Game/LDR").Cast<Transform>().Last();
    static Mesh Mesh => Model.GetComponent<MeshFilter>().mesh;

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        AdsManager.instance.HideBanenr();
        NewScene();
    }

    static void NewScene()
    {
        // The old scene is destroyed first so that later Find calls cannot reach its objects.
        if (scene) UnityEngine.Object.Destroy(scene);
        scene = Program.BuildScene();
        Engine.Advance(0);
    }

    static bool Tap(string path) => Program.Tap(scene, path);
    /// <summary>
    /// The test fails when the tap on the cell's button does not land, which is when Tap returns
    /// false.
    /// </summary>
    static void Pick(int cell) => Assert.True(Tap($"Menu/Grid/Content/Cell {cell}/CellButton"));
    static string LevelName => scene.transform.Find("Game/LevelName").GetComponent<Text>().text;

    // Each cell's text, or its material's name.
    static string[] Cells(string child) => scene.transform.Find("Menu/Grid/Content").Cast<Transform>()
        .Select(c => c.Find(child).GetComponent<Text>()?.text ?? c.Find(child).GetComponent<Image>().material?.name).ToArray();

    [Fact]
    public void LaunchShowsOneGreyCellPerLevel()
    {
        Assert.Equal(new[] { "1", "2", "3" }, Cells("TitleText"));
        Assert.Equal(new[] { "Duck", "House", "Tree" }, Cells("LevelName"));
        Assert.Equal(new[] { "gray", "gray", "gray" }, Cells("Image"));
        Pick(1);
        // With prefs cleared, cell 1 does not open a level and the menu stays up.
        Assert.True(Menu.gameObject.activeSelf);
    }

    [Fact]
    public void PickingALevelShowsItsModelTurning()
    {
        Pick(0);
        Engine.Advance(0);
        Assert.False(Menu.gameObject.activeSelf);
        Assert.Equal("Duck", LevelName);
        Assert.True(AdsManager.instance.bannerShown);
        Assert.Equal(15, Mesh.triangles.Length);
        Assert.Equal("(0.00, 0.50, 11.00)", Model.position.ToString());
        Assert.Equal("(0.00, 0.00, 0.00)", Mesh.bounds.center.ToString());
        // The scale brings the mesh bounds to a radius of 0.2. For example, an extents magnitude
        // of 0.5 gives a scale of 0.4. The values are compared to 5 decimals.
        Assert.Equal(0.2f / Mesh.bounds.extents.magnitude, Model.localScale.x, 5);
        var before = Model.rotation;
        Engine.Advance(1);
        // One second of Advance adds 30 degrees of yaw, applied after the earlier rotation in the
        // model's own frame.
        Assert.Equal((before * Quaternion.Euler(0, 30, 0)).ToString(), Model.rotation.ToString());
    }

    [Fact]
    public void AnInterstitialShowsAtTheThirdAndFifthStartOnly()
    {
        var log = new System.IO.StringWriter();
        // Console output is captured so that ad events can be read from the log.
        Console.SetOut(log);
        for (int start = 0; start < 5; start++)
        {
            Pick(0);
            Tap("Game/Back");
        }
        // Splitting on the enter marker gives one chunk per start, and the text before the first
        // marker is dropped. A chunk counts as showing an interstitial when it holds the ad-start
        // log line.
        var ads = log.ToString().Split("[tga] enter").Skip(1).Select(start => start.Contains("插屏广告开始播放"));
        // Only the third and fifth starts, at indices 2 and 4, show the interstitial.
        Assert.Equal(new[] { false, false, true, false, true }, ads);
    }

    [Fact]
    public void TheHintColoursTheModelFromTheStandardPalette()
    {
        Pick(0);
        Assert.Equal(Color.gray, Mesh.colors[0]);
        Assert.True(Tap("Game/Hint"));
        Assert.Equal("RGBA(0.95, 0.80, 0.22, 1.00)", Mesh.colors[0].ToString());
        // Vertex 0 takes a palette colour while vertex 6 stays gray, so the hint colours only part
        // of the mesh.
        Assert.Equal(Color.gray, Mesh.colors[6]);
    }

    [Fact]
    public void WinningTheLastLevelLeadsToTheFirstAndIsKept()
    {
        // This is set before NewScene so that the rebuilt menu reads the unlock.
        PlayerPrefs.SetInt("UnlockLevel", 3);
        NewScene();
        Pick(2);
        Tap("Game/Skip");
        Engine.Advance(1.6f);
        // Next is not tappable at 1.6 s but is after another 0.1 s.
        Assert.False(Tap("Game/Win/Next"));
        Engine.Advance(0.1f);
        Assert.Equal(new[] { "Tree" }, PlayerPrefsX.GetStringArray("LevelsPlayed"));
        // The won level's cell image has no material, while the other cells stay gray.
        Assert.Equal(new[] { "gray", "gray", null }, Cells("Image"));
        Assert.True(Tap("Game/Win/Next"));
        Assert.Equal("Tree", LevelName);
        Assert.Equal(15, Mesh.triangles.Length);
        // Rebuilding shows that the cell state survives, because LevelsPlayed is kept in
        // PlayerPrefs.
        NewScene();
        Assert.Equal(new[] { "gray", "gray", null }, Cells("Image"));
    }

    [Fact]
    public void BackHidesTheBannerAndTheWinScreen()
    {
        Pick(0);
        Tap("Game/Skip");
        Tap("Game/Back");
        Assert.False(AdsManager.instance.bannerShown);
        Assert.True(Menu.gameObject.activeSelf);
        // The win screen is checked as hidden by its CanvasGroup alpha being 0.
        Assert.Equal(0, scene.transform.Find("Game/Win").GetComponent<CanvasGroup>().alpha);
        // Skipping level 0 made cell 1 open the game.
        Pick(1);
        Assert.False(Menu.gameObject.activeSelf);
    }

    [Fact]
    public void OnlyAFastFlingSwallowsTheNextTapUntilAnEnd()
    {
        // A fling of 300 leaves stoped false, while 400 sets it and swallows the next tap.
        // Scrolling to 0.5 keeps stoped set, and scrolling to the end at 1 clears it.
        Program.Fling(300);
        Assert.False(Menu.stoped);
        Program.Fling(400);
        Pick(0);
        Assert.True(Menu.gameObject.activeSelf);
        Program.Fling(400);
        Menu.menuGridAdapter.ScrollTo(0.5);
        Assert.True(Menu.stoped);
        Menu.menuGridAdapter.ScrollTo(1);
        Assert.False(Menu.stoped);
    }

    [Fact]
    public void GridEditsChangeTheCells()
    {
        // Removing from 1 leaves only "1", and inserting "3" at 0 gives "3", "1". SetItems then
        // replaces every cell.
        Menu.menuGridAdapter.RemoveItemsFrom(1, 2);
        Menu.menuGridAdapter.AddItemsAt(0, new[] { new MyGridItemModel { title = "3" } });
        Assert.Equal(new[] { "3", "1" }, Cells("TitleText"));
        Menu.menuGridAdapter.SetItems(new[] { new MyGridItemModel { title = "2" } });
        Assert.Equal(new[] { "2" }, Cells("TitleText"));
    }

    [Fact]
    public void AdsRootKeepsOnlyTheLastInterstitialCallback()
    {
        int first = 0, second = 0;
        AdsRoot.InterstitialCloseAddAction(() => first++);
        UnityEngine.Events.UnityAction last = () => second++;
        AdsRoot.InterstitialCloseAddAction(last);
        AdsRoot.ShowInterstitialAds();
        AdsRoot.InterstitialCloseRemoveAction(last);
        AdsRoot.ShowInterstitialAds();
        // The first callback never fires because the second add replaces it. After the remove, the
        // second show calls nothing.
        Assert.Equal((0, 1), (first, second));
    }
}
