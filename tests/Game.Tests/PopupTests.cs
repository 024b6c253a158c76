using UnityEngine;
using Xunit;
using static GameScene;

public class PopupTests
{
    [Fact]
    public void ADialogPopsUpAndItsButtonHidesItAndCallsBackBeforeItIsDestroyed()
    {
        Start();
        int chosen = -1;
        int shown = PopupBoxBase.PopupCount;

        // The race's pause dialog, from its view.
        PauseDialog.ShowDialog(null, (int value) => chosen = value);
        PauseDialog dialog = Object.FindObjectOfType<PauseDialog>();
        GameObject dialogObj = dialog.gameObject;
        UIPanel panel = dialog.GetComponent<UIPanel>();
        Assert.Equal(shown + 1, PopupBoxBase.PopupCount);
        Assert.Equal(Vector3.zero, dialogObj.transform.localScale);
        Assert.Equal(0f, panel.alpha);
        Wait(0.5f);
        Assert.Equal(Vector3.one, dialogObj.transform.localScale);
        Assert.Equal(1f, panel.alpha);

        Tap(dialogObj.transform.Find("Resume").gameObject);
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
