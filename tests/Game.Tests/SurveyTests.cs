// Tests of the first map's gender and age surveys.
using Platform;
using UnityEngine;
using Xunit;
using static GameScene;

public class SurveyTests
{
    static void TapButton(string name)
    {
        Tap(WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), name));
    }

    [Fact]
    public void TheFirstMapAsksGenderThenAgeAndTheAnswersAreKeptSoTheyAreNotAskedAgain()
    {
        MapTests.StartMap(true);
        MapTests.WaitForSlide();
        TapButton("ButtonGirl");
        Wait(1f);
        Assert.Null(GameObject.Find("GenderSurveyDialog(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("First_GenderSurveyDialog_Show"));
        Assert.Contains("UmengEvent(genderEN, girl)", NativePlatform.Calls);

        // A leading zero is not typed and the age has two digits at most; OK shows once one is typed.
        GameObject ok = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("AgeSurveyDialog(Clone)"), "ButtonOK");
        TapButton("Number_0");
        Assert.False(ok.activeSelf);
        TapButton("Number_1");
        TapButton("Number_2");
        TapButton("Number_3");
        Assert.Equal("12", WJUtils.FindComponent<UILabel>(GameObject.Find("AgeSurveyDialog(Clone)"), "AgeValueLab").text);
        TapButton("ButtonOK");
        Wait(0.5f);
        Assert.Null(GameObject.Find("AgeSurveyDialog(Clone)"));
        Assert.Contains("UmengEvent(ageEN, 12)", NativePlatform.Calls);

        // After a restart of the app neither question is asked again.
        EngineLoop.Restart();
        BuildScene();
        GenderSurveyDialog.ShowDialog();
        AgeSurveyDialog.ShowDialog();
        Assert.Null(GameObject.Find("GenderSurveyDialog(Clone)"));
        Assert.Null(GameObject.Find("AgeSurveyDialog(Clone)"));
    }
}
