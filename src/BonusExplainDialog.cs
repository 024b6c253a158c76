/*
 * Shows the race bonus dialog after a page is played. It adds the prefab under the UI root and
 * draws each bonus slot from the saved race bonus state, a comma list of "page|flag" entries where
 * flag "1" means done. It then flies a heart from a caller-given point to the dialog's Heart
 * object, and when the heart lands it marks this page done in the state and fills that slot's bar.
 * ShowDialog fills mSceneEnum and mHeartOrigin, and SuperStart caches the heart and its target
 * position; OnShowed and ChangeRaceBonusPointsState rely on both. When there is nothing to mark,
 * or when the bar's fill ends, the dialog closes itself three seconds later.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class BonusExplainDialog : PopupBoxBase
{
	[HideInInspector]  public PageNumber mSceneEnum;
	[HideInInspector]  public Vector3 mHeartOrigin;

	protected GameObject mHeartObj;
	protected Vector3 mHeartTargetPos;
	/// <summary>
	/// Slot bar that ChangeRaceBonusPointsState started filling; bonusProgressBarFinish reads it to
	/// switch that slot's icon and toggle.
	/// </summary>
	protected BonusProgressBar mChangeBonusProgressBar;

	public BonusExplainDialog()
	{
	}
	/// <summary>
	/// The fields are set right after AddChild and before Show, so OnShowed, passed as the show
	/// callback, sees the caller's scene and heart start point.
	/// </summary>
	public static void ShowDialog(PageNumber _sceneEnum, Vector3 heartOrigin)
	{
		GameObject root_obj = GameObject.Find ("UI Root");
		GameObject dialog = NGUITools.AddChild (root_obj, Resources.Load ("UI/Utils/BonusExplainDialog") as GameObject);
		BonusExplainDialog script = dialog.GetComponent<BonusExplainDialog> ();
		script.mSceneEnum = _sceneEnum;
		script.mHeartOrigin = heartOrigin;
		script.Show (script.OnShowed, PopupMode.ScaleOutbackWithAlpha);
	}

	protected override void SuperAwake()
	{
		base.SuperAwake ();
	}
	protected override void SuperStart()
	{
		base.SuperStart ();

		string pageNumberState = Singleton<GameProgressData>.Instance.GetRaceBonusPointsState ();
		
		// Entry i drives the child BonusProgressBar_i, so slot order follows the saved order. For
		// example, a first entry "4|1" gives BonusProgressBar_0 a full bar, a ticked toggle and
		// sprite "PageNumber4_on".
		string[] strArray = pageNumberState.Split (',');
		for (int i=0; i<strArray.Length; i++) {
			string[] pageStateArray = strArray[i].Split('|');
			
			GameObject bonusProgressBarObj = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "BonusProgressBar_" + i);
			BonusProgressBar progressBar = bonusProgressBarObj.GetComponent<BonusProgressBar>();
			UISprite icon = WJUtils.FindGameObjectByName(bonusProgressBarObj, "icon").GetComponent<UISprite>();
			ToggleItem tItem = WJUtils.FindGameObjectByName(bonusProgressBarObj, "ToggleItem").GetComponent<ToggleItem>();
			
			if(pageStateArray[1] == "1")
			{
				progressBar.SetCurProgressBarValue(1);
				icon.spriteName = "PageNumber" + pageStateArray[0] + "_on";
				tItem.SetToggle(true);
			}else
			{
				progressBar.SetCurProgressBarValue(0);
				icon.spriteName = "PageNumber" + pageStateArray[0] + "_off";
				tItem.SetToggle(false);
			}
		}
		
		mHeartObj = WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "Heart");
		// The Heart's position in the prefab is the flight target; OnShowed first moves it to
		// mHeartOrigin and then flies it back here.
		mHeartTargetPos = mHeartObj.transform.position;
	}
	
	/// <summary>
	/// Runs from the bar's changeFinish event once its fill tween ends. It turns the slot sprite
	/// from the _off name to the _on name, ticks the toggle and schedules the close.
	/// </summary>
	protected void bonusProgressBarFinish()
	{
		UISprite icon = WJUtils.FindGameObjectByName (mChangeBonusProgressBar.gameObject, "icon").GetComponent<UISprite> ();
		string iconName = icon.spriteName;
		iconName = iconName.Replace ("_off", "_on");
		icon.spriteName = iconName;
		
		ToggleItem tItem = WJUtils.FindGameObjectByName (mChangeBonusProgressBar.gameObject, "ToggleItem").GetComponent<ToggleItem> ();
		tItem.SetToggle (true);

		Invoke ("AutoClose", 3f);
	}
	protected void AutoClose()
	{
		this.Hide ();
	}

	public void OnShowed()
	{
		mHeartObj.transform.position = mHeartOrigin;
		mHeartObj.SetActive (true);
		// Waits 0.5 s and then flies for 0.8 s; the state change starts only on completion, so the
		// bar fills after the heart arrives.
		mHeartObj.transform.DOMove (mHeartTargetPos, 0.8f).SetDelay(0.5f).SetEase (Ease.InOutSine).OnComplete(delegate() {
			mHeartObj.SetActive (false);
			this.ChangeRaceBonusPointsState();
		});
	}

	public void ChangeRaceBonusPointsState()
	{
		int targetPageNumber = (int)mSceneEnum;
		string pageStateRaceBonusPoints = Singleton<GameProgressData>.Instance.GetRaceBonusPointsState ();
		// With no saved state there is nothing to mark, so the dialog just closes after three
		// seconds.
		if (pageStateRaceBonusPoints == string.Empty) {
			Invoke ("AutoClose", 3f);
			return;
		}

		// Searches for this page's unfinished entry; if the page is already done or not listed,
		// nothing is saved and the dialog closes.
		string toFind = targetPageNumber.ToString () + "|0";
		int findIndex = pageStateRaceBonusPoints.IndexOf (toFind);
		if (findIndex != -1) {
			string changeEnd = targetPageNumber.ToString () + "|1";
			string changeRaceBonus = pageStateRaceBonusPoints.Replace(toFind, changeEnd);
			Singleton<GameProgressData>.Instance.SetRaceBonusPointsState(changeRaceBonus);
			
			// The slot index counts each entry, comma included, as four characters. For example,
			// in "4|1,7|0,9|0" the match "7|0" starts at 4, giving slot 1.
			int tIndex = findIndex / 4;
			BonusProgressBar bonusProgressBar = WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "BonusProgressBar_" + tIndex).GetComponent<BonusProgressBar> ();
			// Subscribing before IncreaseValue lets the tween's end reach bonusProgressBarFinish;
			// the field below is set right away, before the tween finishes on a later frame.
			bonusProgressBar.changeFinish += this.bonusProgressBarFinish;
			bonusProgressBar.IncreaseValue (1);
			mChangeBonusProgressBar = bonusProgressBar;

		} else {
			Invoke ("AutoClose", 3f);
		}
	}
	
	public void OnButtonClick()
	{
		string tName = UIButton.current.name;
		if (tName == "Close") {
			this.Hide ();
		}
	}
}
