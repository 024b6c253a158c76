/*
 * Shows the three race bonus tasks and creates them the first time. When the saved race bonus
 * state is empty, it shuffles the candidate pages and saves the first three as "page|0" entries.
 * Each entry fills the child Item_i with an on or off icon, a toggle, a full or empty bar and, for
 * unfinished tasks, a Go button wired by name to OnClickGo_i, which loads that page through
 * curGame via the loading scene. BonusExplainDialog later reads the same state and maps entries to
 * slots in the same order. SuperStart also moves the UI camera and turns off the horse's spring
 * bones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TORVILOR;

public class BonusPointsDialog : PopupBoxBase
{
	[HideInInspector]  public PMiniGame curGame;

	/// <summary>
	/// Page per slot, filled in SuperStart; its size of three means the state can hold at most
	/// three entries.
	/// </summary>
	protected PageNumber[] mPageNumberArray = new PageNumber[3];

	public BonusPointsDialog()
	{
	}
	public static void ShowDialog(PMiniGame cur)
	{
		GameObject root_obj = GameObject.Find ("UI Root");
		GameObject dialog = NGUITools.AddChild (root_obj, Resources.Load ("UI/Utils/BonusPointsDialog") as GameObject);
		BonusPointsDialog script = dialog.GetComponent<BonusPointsDialog> ();
		script.curGame = cur;
		// No show callback is passed; all setup happens in SuperStart.
		script.Show ((null), PopupMode.ScaleOutbackWithAlpha);
	}

	protected override void SuperAwake()
	{
		base.SuperAwake ();		
	}
	protected override void SuperStart()
	{
		base.SuperStart ();

		GameObject uiRootObj = GameObject.Find ("UI Root");
		Camera uiCamera = WJUtils.FindGameObjectByNameInAllChildren (uiRootObj, "Camera").GetComponent<Camera> ();
		uiCamera.farClipPlane = 5;
		uiCamera.transform.localPosition = Vector3.back * 1500;  

		// 生成随机数
		if (Singleton<GameProgressData>.Instance.GetRaceBonusPointsState() == string.Empty) {
			List<int> randArray = RandBonusPointsList();
			// Only the first three shuffled pages are kept, each with flag 0, joined into
			// comma-separated "page|0" entries.
			string raceBonusPointsState = randArray [0] + "|0," + randArray [1] + "|0," + randArray [2] + "|0";
			Singleton<GameProgressData>.Instance.SetRaceBonusPointsState (raceBonusPointsState);
		}

		string pageNumberState = Singleton<GameProgressData>.Instance.GetRaceBonusPointsState ();

		string[] strArray = pageNumberState.Split (',');
		for (int i=0; i<strArray.Length; i++) {
			string[] pageStateArray = strArray[i].Split('|');

			GameObject item = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Item_" + i);
			UISprite icon = WJUtils.FindGameObjectByName(item, "Icon").GetComponent<UISprite>();
			ToggleItem tItem = WJUtils.FindGameObjectByName(item, "ToggleItem").GetComponent<ToggleItem>();
			BonusProgressBar progressBar = WJUtils.FindGameObjectByName(item, "BonusProgressBar").GetComponent<BonusProgressBar>();
			UIButton gotoButton = WJUtils.FindGameObjectByName(item, "Go").GetComponent<UIButton> ();

			// Finished tasks show a full bar and a greyed Go button with its collider off, and
			// they get no click handler.
			if (pageStateArray[1] == "1") {
				icon.spriteName = "PageNumber" + pageStateArray[0] + "_on";
				tItem.SetToggle(true);

				progressBar.SetCurProgressBarValue(1);
				gotoButton.normalSprite = "goto_off";
				gotoButton.GetComponent<UISprite>().spriteName = "goto_off";
				gotoButton.GetComponent<BoxCollider>().enabled = false;
			} else {
				icon.spriteName = "PageNumber" + pageStateArray[0] + "_off";
				tItem.SetToggle(false);

				progressBar.SetCurProgressBarValue(0);
				gotoButton.normalSprite = "goto_on";
				gotoButton.GetComponent<UISprite>().spriteName = "goto_on";
				gotoButton.GetComponent<BoxCollider>().enabled = true;
				// EventDelegate finds the handler by name, so slot i needs a method named
				// OnClickGo_i; only 0, 1 and 2 exist.
				gotoButton.onClick.Add(new EventDelegate(this, "OnClickGo_" + i));
			}

			// The page is stored as a PageNumber so the Go handlers can turn it back into a member
			// name for the scene.
			int pageIndex = int.Parse(pageStateArray[0]);
			PageNumber pNumber = (PageNumber)pageIndex;
			mPageNumberArray[i] = pNumber;
		}

		GameObject horseObj = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Horse");
		SpringSkeleton[] skeletonArray = horseObj.GetComponentsInChildren<SpringSkeleton>();
		for(int i=0; i<skeletonArray.Length; i++)
		{
			// Each spring bone gets the horse's world x scale and is then disabled.
			skeletonArray[i].SetScale(horseObj.transform.lossyScale.x);
			skeletonArray[i].SetEnable(false);
		}
	}

	/// <summary>
	/// Returns every candidate page in random order: five pages, or six when the spa is bought,
	/// since only then is P007 added. The caller takes the first three.
	/// </summary>
	protected List<int> RandBonusPointsList()
	{
		List<int> randArray = null;
		randArray = new List<int> ();
		if (Common.IsSpaPurchased ()) {
			randArray.Add ((int)PageNumber.P007);
		}
		randArray.Add ((int)PageNumber.P005);
		randArray.Add ((int)PageNumber.P006);
		randArray.Add ((int)PageNumber.P008);
		randArray.Add ((int)PageNumber.P010);
		randArray.Add ((int)PageNumber.P012);
		// 打乱顺序
		GameUtils.RandomSort<int>(randArray);

		return randArray;
	}

	protected void OnClickGo_0()
	{
		// The scene name is the enum member name of the page in that slot.
		curGame.GotoScene(mPageNumberArray[0].ToString(), "LoadingScene");
	}
	protected void OnClickGo_1()
	{
		curGame.GotoScene(mPageNumberArray[1].ToString(), "LoadingScene");
	}
	protected void OnClickGo_2()
	{
		curGame.GotoScene(mPageNumberArray[2].ToString(), "LoadingScene");
	}

	public void OnButtonClick()
	{
		string tName = UIButton.current.name;
		if (tName == "Close") {
			this.Hide ();
		}else if(tName == "YesBtn")
		{
			// Does nothing when curGame was not given. Otherwise YesBtn always goes to P007,
			// whatever the slots hold.
			if(curGame)
			{
				curGame.GotoScene(PageNumber.P007.ToString(), "LoadingScene");
			}
		}
	}
}
