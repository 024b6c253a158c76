using System.IO;
using UnityEngine;
using Xunit;

public class UtilsTests
{
    [Fact]
    public void FindsAGrandchildByNameButOnlyChildrenDirectly()
    {
        EngineLoop.SetDataFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        EngineLoop.Restart();
        var root = new GameObject("CoinsPanel");
        var icon = new GameObject("coinsIcon");
        icon.transform.parent = root.transform;
        var label = new GameObject("CoinsLab");
        label.transform.parent = icon.transform;
        label.SetActive(false);

        Assert.Same(label, root.FindGameObjectByNameInAllChildren("CoinsLab"));
        Assert.Null(WJUtils.FindGameObjectByName(root, "CoinsLab"));
        Assert.Null(root.FindGameObjectByNameInAllChildren("AddCoins"));
    }
}
