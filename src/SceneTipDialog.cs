/*
 * A popup that asks whether to go from the current mini-game to the next one. ShowDialog creates
 * the prefab under UI Root, stores both games and shows the popup. It also points the popup's
 * label at a text key built from the next page's name.
 */
using UnityEngine;

/// <summary>
/// 场景提示窗
/// </summary>
public class SceneTipDialog : PopupBoxBase
{
	/// <summary>
	/// 当前关卡
	/// </summary>
	[HideInInspector]
	public PMiniGame curGame;

	/// <summary>
	/// 下一关卡
	/// </summary>
	[HideInInspector]
	public PageNumber nextMiniGame;

	/// <summary>
	/// 显示提示框
	/// </summary>
	public static void ShowDialog(PMiniGame cur, PageNumber nextGame)
	{
		GameObject root = GameObject.Find("UI Root");
		GameObject obj = NGUITools.AddChild(root,
			Resources.Load("UI/Utils/SceneTipDialog") as GameObject);
		SceneTipDialog dialog = obj.GetComponent<SceneTipDialog>();
		dialog.curGame = cur;
		dialog.nextMiniGame = nextGame;
		dialog.Show(null, PopupMode.ScaleOutbackWithAlpha);

		// For example, nextGame MainScene gives the key "SceneTipContent_MainScene".
		string key = "SceneTipContent_" + nextGame.ToString();
		LabelAdapter label = obj.GetComponentInChildren<LabelAdapter>();
		label.stringKey = key;
		label.Reset();
	}

	protected override void SuperAwake()
	{
		base.SuperAwake();
	}

	/// <summary>
	/// 按下按钮
	/// </summary>
	public void OnButtonClick()
	{
		// The action is chosen by the clicked button's name.
		string name = UIButton.current.name;
		if (name == "Close")
			Hide(null, true);
		else if (name == "YesBtn")
		{
			// Without a current game, YesBtn does nothing. The Unity object check also treats a
			// destroyed game as missing.
			if (curGame)
			{
				curGame.GotoScene(nextMiniGame.ToString(), "LoadingScene");
			}
		}
		else if (name == "NoBtn")
			Hide(null, true);
	}
}
