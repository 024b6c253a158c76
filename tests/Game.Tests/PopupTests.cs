using UnityEngine;
using Xunit;
using static GameScene;

public class PopupTests
{
    [Fact]
    public void ADialogPopsUpAndItsButtonHidesItAndCallsBackBeforeItIsDestroyed()
    {
        GameObject root = Start();
        // The pause dialog as its prefab holds it: a panel with a Resume button.
        GameObject dialogObj = AddChild(root, "PauseDialog", Vector3.zero);
        UIPanel panel = dialogObj.AddComponent<UIPanel>();
        GameObject resume = AddBox(dialogObj, "Resume", Vector3.zero);
        PauseDialog dialog = dialogObj.AddComponent<PauseDialog>();
        resume.AddComponent<UIButton>().onClick.Add(new EventDelegate(dialog, "OnButtonClick"));
        int chosen = -1;
        dialog.clickCallback = (int value) => chosen = value;
        int shown = PopupBoxBase.PopupCount;

        dialog.Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
        Assert.Equal(shown + 1, PopupBoxBase.PopupCount);
        Assert.Equal(Vector3.zero, dialogObj.transform.localScale);
        Assert.Equal(0f, panel.alpha);
        Wait(0.5f);
        Assert.Equal(Vector3.one, dialogObj.transform.localScale);
        Assert.Equal(1f, panel.alpha);

        Tap(resume);
        Assert.Equal(shown, PopupBoxBase.PopupCount);
        Assert.Equal(-1, chosen);
        Wait(0.4f);
        Assert.Equal(1, chosen);
        Assert.True(dialogObj == null);
    }

    [Fact]
    public void AHideThatKeepsTheDialogCallsBackAndLeavesItShrunk()
    {
        GameObject root = Start();
        GameObject panelObj = AddChild(root, "TrainingLevelDialog", Vector3.zero);
        panelObj.transform.localScale = new Vector3(2f, 2f, 2f);
        PopupBoxBase box = panelObj.AddComponent<TrainingLevelDialog>();
        bool showed = false;
        box.Show(0.3f, () => showed = true, PopupBoxBase.PopupMode.ScaleOutback);
        Wait(0.5f);
        Assert.False(showed);
        Wait(0.3f);
        Assert.True(showed);
        Assert.Equal(new Vector3(2f, 2f, 2f), panelObj.transform.localScale);

        bool hidden = false;
        box.Hide(() => hidden = true, false);
        Wait(0.4f);
        Assert.True(hidden);
        Assert.True(panelObj != null);
        Assert.Equal(Vector3.zero, panelObj.transform.localScale);
    }
}
