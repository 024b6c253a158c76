/*
 * Tells the player they lack coins and offers one of two ways on. SuperStart draws mRandomInt and
 * uses it to choose both the tip text key and the tip picture, and JudgeFunction reads the same
 * number. This way, what the dialog shows matches what BackMap does: with 0 it hides and then
 * opens BonusPointsDialog, and otherwise it loads the P006 scene.
 */
using UnityEngine;

public class CoinTipDialog : PopupBoxBase
{
	[HideInInspector]  public PMiniGame curGame;

	protected int mRandomInt;

	public CoinTipDialog()
	{
	}
	public static void ShowDialog(PMiniGame _game)
	{
		GameObject root_obj = GameObject.Find ("UI Root");
		GameObject dialog = NGUITools.AddChild (root_obj, Resources.Load ("UI/Utils/CoinTip") as GameObject);
		CoinTipDialog script = dialog.GetComponent<CoinTipDialog> ();
		script.Show ((null), PopupMode.ScaleOutbackWithAlpha);
		// curGame is set after Show; it is read only in the button handlers.
		script.curGame = _game;
	}

	protected override void SuperAwake()
	{
		base.SuperAwake ();
	}
	protected override void SuperStart()
	{
		base.SuperStart ();

		mRandomInt = WJUtils.RandomInt (2);
		string key = "CoinNotEnough_Label_" + mRandomInt;
		LabelAdapter label = WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "TextTips_txt").GetComponent<LabelAdapter> ();
		label.stringKey = key;
		label.Reset ();
		
		WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "GameTip").GetComponent<UISprite> ().spriteName = "CoinTip_" + mRandomInt;
	}

	protected void ShowBonusPointsDialog()
	{
		BonusPointsDialog.ShowDialog (curGame);
	}

	protected void JudgeFunction() 
	{
		if (mRandomInt == 0) {
			// Opening the bonus dialog is passed to Hide as its callback, so that step follows the
			// hide.
			this.Hide(ShowBonusPointsDialog);
		} else {
			curGame.GotoScene(PageNumber.P006.ToString(), "LoadingScene");
		}
	}

	public void OnButtonClick()
	{
		string tName = UIButton.current.name;
		if (tName == "Close") {
			this.Hide ();
		}else if(tName == "BackMap")
		{
			if(curGame)
			{
				JudgeFunction();
			}
		}else if(tName == "Cancel")
		{
			this.Hide();
		}
	}
}
