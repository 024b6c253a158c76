/*
 * Info popup with buttons to close, open a social page, send a feedback email and rate the app.
 * ShowDialog creates it under "UI Root" with no first-run check. SuperAwake swaps the social
 * button's icon to "likeUs" when the configured language is Chinese.
 */
using System;
using UnityEngine;
using TORVILOR;

public class InfoDialog : PopupBoxBase
{
	/// <summary>
    /// Show
    /// </summary>
	public static void ShowDialog()
	{
		GameObject uiRoot = GameObject.Find("UI Root");
        GameObject box = NGUITools.AddChild(uiRoot, Resources.Load("UI/Common/Prefabs/InfoDialog") as GameObject);
        box.GetComponent<InfoDialog>().Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
	}

	protected override void SuperAwake()
	{
		base.SuperAwake();
		// Compares the enum's name in lower case, so only SystemLanguage.Chinese matches;
		// ChineseSimplified and ChineseTraditional do not.
		if (IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower() == "chinese")
		{
		    UIButton button = WJUtils.FindComponent<UIButton>(this.gameObject, "ButtonFacebook");
		    UISprite item = WJUtils.FindGameObjectByNameInAllChildren(button.gameObject, "ItemIcon").GetComponent<UISprite>();
		    item.spriteName = "likeUs";
		}
	}

	/// <summary>
	/// 点击按键
	/// </summary>
	public void OnButtonClick()
	{
		// Buttons are told apart by GameObject name, and an unmatched name does nothing.
		string name = UIButton.current.name;
		
		if (name == "ButtonClose")
		{
			Hide(null, true);
		}
		else if (name == "ButtonFacebook")
		{
			WJUtils.OpenURL("http://www.facebook.com/ExampleGameStudio");
		}
		else if (name == "ButtonEmail")
		{
			// The single argument holds the address and the subject separated by '|', with the app
			// version name appended to the subject.
			WJUtils.SendEMail("contact@studio.example|Feedback about Princess Horse Racing!(Android) V" + WJUtils.GetThisAppVerName());
		}
		else if (name == "ButtonRate")
		{
		    WJUtils.PromptForRating(string.Empty, "If you like this game please rate it to keep free updates coming. Thanks!", "https://play.google.com/store/apps/details?id=com.example.princesshorseclub", false);
		}
	}
}
