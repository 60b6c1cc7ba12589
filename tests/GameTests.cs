using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Through the scene that the program builds, as the program joins the classes. The engine's
// state is static, so the tests share one class and never run in parallel.
public class GameTests
{
    static GameObject scene;

    public GameTests()
    {
        if (scene)
        {
            Object.Destroy(scene);
        }
        PlayerPrefs.DeleteAll();
        scene = Program.BuildScene();
        Engine.Advance(0);
    }

    static Transform Find(string path) => scene.transform.Find(path);
    static string Text(Transform t, string path) => t.Find(path).GetComponent<Text>().text;

    [Fact]
    public void LaunchShowsOneGreyCellPerLevel()
    {
        var cells = Find("Menu/Grid/Content").Cast<Transform>().ToArray();
        Assert.Equal(new[] { "1 Duck", "2 House", "3 Tree" }, cells.Select(c => Text(c, "TitleText") + " " + Text(c, "LevelName")));
        Assert.All(cells, c => Assert.Equal("gray", c.Find("Image").GetComponent<Image>().material.name));
    }
}
