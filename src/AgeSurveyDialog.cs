/*
 * Shows a one-time popup that asks for a child's age through an on-screen keypad and reports the
 * value that was entered. ShowDialog creates the prefab under "UI Root" only while the PlayerPrefs
 * flag "First_AgeSurveyDialog_Show" is 0. SuperStart fills in the localized labels and hides the
 * OK button. OnButtonClick then edits mAgeStr from the digit and delete buttons. On OK it sends an
 * analytics event, sets the flag to 1 and hides the popup, so later ShowDialog calls do nothing.
 */
using System;
using UnityEngine;
using TORVILOR;

/// <summary>
/// 年龄调查表
/// </summary>
public class AgeSurveyDialog : PopupBoxBase
{
	private UILabel mAgeLabel;
	private GameObject mButtonOkObj;
	
	/// <summary>
	/// 孩子年龄
	/// </summary>
	private string mAgeStr = string.Empty;
	
	/// <summary>
    /// Show
    /// </summary>
	public static void ShowDialog()
	{
	    string key = "First_AgeSurveyDialog_Show";
	    // GetInt returns 0 when the key was never saved, so the dialog keeps appearing until OK is
	    // pressed once.
	    if (PlayerPrefs.GetInt(key, 0) == 0)
        {
    		GameObject uiRoot = GameObject.Find("UI Root");
            GameObject box = NGUITools.AddChild(uiRoot, Resources.Load("UI/Common/Prefabs/AgeSurveyDialog") as GameObject);
            box.GetComponent<AgeSurveyDialog>().Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
        }
	}

	protected override void SuperAwake()
	{
		base.SuperAwake();
	}

	protected override void SuperStart()
	{
		base.SuperStart();
		
		GameObject uiTitle = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "AgeSurveyTitle");
		uiTitle.GetComponent<UILabel>().text = MessageTemplate.Tem("Survey:AgeSurveyTitle").Text;
		
		GameObject uiContent = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "AgeSurveyContent");
		uiContent.GetComponent<UILabel>().text = MessageTemplate.Tem("Survey:AgeSurveyContent").Text;
		
		GameObject ageTextLabel = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "AgeTextLab");
		ageTextLabel.GetComponent<UILabel>().text = MessageTemplate.Tem("Survey:AgeTextLab").Text;
		
        GameObject okTextLabel = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "OKTextLab");
		okTextLabel.GetComponent<UILabel>().text = MessageTemplate.Tem("Survey:OKTextLab").Text;
		
		mAgeLabel = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "AgeValueLab").GetComponent<UILabel>();
		mAgeLabel.text = mAgeStr;
		
		mButtonOkObj = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "ButtonOK");
		// OK starts hidden because mAgeStr starts empty; a digit press turns it on and delete
		// turns it off again.
		mButtonOkObj.SetActive(false);
	}

	/// <summary>
	/// 点击按键
	/// </summary>
	public void OnButtonClick()
	{
		// The action is chosen by the name of the GameObject that fired the click, so the prefab's
		// button names must match these strings.
		string name = UIButton.current.name;
		
		if (name == "ButtonOK")
		{
		    // Umeng
            string langKey = IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language == SystemLanguage.Chinese ? "ageCN" : "ageEN";
            WJUtils.UmengEvent(langKey, mAgeStr);
		    
			PlayerPrefs.SetInt("First_AgeSurveyDialog_Show", 1);
			PlayerPrefs.Save();
			Hide(null, true);
		}
		else if (name == "ButtonDelete")
		{
			mAgeStr = string.Empty;
			mAgeLabel.text = mAgeStr;
			
			mButtonOkObj.SetActive(false);
		}
		else if (name.StartsWith("Number_"))
		{
			// Caps the age at two digits, and a third press is ignored but still shows OK.
			// Example: "1" then "2" gives "12", and a later "5" leaves "12".
			if (mAgeStr.Length < 2)
			{
				// The digit is the text after the first underscore, e.g. "Number_7" gives "7".
				string number = name.Split('_')[1];
				// A leading zero is dropped, so pressing "0" first keeps the string empty and OK
				// hidden; a "0" after another digit is appended, e.g. "10".
				if (mAgeStr.Length == 0 && number == "0")
				{
					mAgeStr = string.Empty;
				}
				else
				{
					mAgeStr += name.Split('_')[1];
					mButtonOkObj.SetActive(true);
				}
			}
			else
			{
				mButtonOkObj.SetActive(true);
			}
			
			mAgeLabel.text = mAgeStr;
		}
	}
}
