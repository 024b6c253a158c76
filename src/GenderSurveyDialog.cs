/*
 * Shows a one-time popup that asks whether the child is a girl or a boy, then chains into the age
 * survey. ShowDialog creates the popup only while "First_GenderSurveyDialog_Show" is 0, and
 * SuperStart fills in the localized labels. Either choice button sends an analytics event with
 * "girl" or "boy". The event key depends on whether the settings language is Chinese. The button
 * then hides the popup and passes ShowAgeSurveyDialog as the hide callback.
 */
using UnityEngine;
using TORVILOR;

/// <summary>
/// 性别调查表
/// </summary>
public class GenderSurveyDialog : PopupBoxBase
{
	/// <summary>
	/// 孩子性别
	/// </summary>
	private string mGenderStr = string.Empty;
	
	/// <summary>
    /// Show
    /// </summary>
	public static void ShowDialog()
	{
	    string key = "First_GenderSurveyDialog_Show";
	    if (PlayerPrefs.GetInt(key, 0) == 0)
        {
    		GameObject uiRoot = GameObject.Find("UI Root");
            GameObject box = NGUITools.AddChild(uiRoot, Resources.Load("UI/Common/Prefabs/GenderSurveyDialog") as GameObject);
            box.GetComponent<GenderSurveyDialog>().Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
        }
	}
	
	protected override void SuperAwake()
	{
		base.SuperAwake();
	}

	protected override void SuperStart()
	{
		base.SuperStart();
		
		GameObject uiTitle = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "GenderSurveyTitle");
		uiTitle.GetComponent<UILabel>().text = MessageTemplate.Tem("Survey:GenderSurveyTitle").Text;
		
		GameObject uiContent = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "GenderSurveyContent");
		uiContent.GetComponent<UILabel>().text = MessageTemplate.Tem("Survey:GenderSurveyContent").Text;
		
		GameObject girlTextLabel = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "GirlTextLab");
		girlTextLabel.GetComponent<UILabel>().text = MessageTemplate.Tem("Survey:GirlTextLab").Text;
		
		GameObject boyTextLabel = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "BoyTextLab");
		boyTextLabel.GetComponent<UILabel>().text = MessageTemplate.Tem("Survey:BoyTextLab").Text;
	}

	/// <summary>
	/// 点击按键
	/// </summary>
	public void OnButtonClick()
	{
		string name = UIButton.current.name;
		
		// Only ButtonGirl and ButtonBoy are handled; a click from any other button name does
		// nothing.
		if (name == "ButtonGirl")
		{
		    mGenderStr = "girl";
		    
		    // Umeng
            string langKey = IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language == SystemLanguage.Chinese ? "genderCN" : "genderEN";
            WJUtils.UmengEvent(langKey, mGenderStr);

            // The gender flag is written inside ShowAgeSurveyDialog and not here, so it is saved
            // only when that callback runs.
            ED_Void callBack = ShowAgeSurveyDialog;
            this.Hide(callBack, true);
		}
		else if (name == "ButtonBoy")
		{
		    mGenderStr = "boy";
		    
		    // Umeng
            string langKey = IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language == SystemLanguage.Chinese ? "genderCN" : "genderEN";
            WJUtils.UmengEvent(langKey, mGenderStr);

            ED_Void callBack = ShowAgeSurveyDialog;
            this.Hide(callBack, true);
		}
	}
	
	/// <summary>
	/// Opens the age survey, which checks its own flag, then marks the gender survey as done and
	/// saves PlayerPrefs.
	/// </summary>
	protected void ShowAgeSurveyDialog()
	{
	    AgeSurveyDialog.ShowDialog();
		PlayerPrefs.SetInt("First_GenderSurveyDialog_Show", 1);
		PlayerPrefs.Save();
	}
}
