/*
 * Drives a daily sign-in reward screen. CreateSignInUI returns null if today's record is already
 * stored; otherwise it builds the prefab, keeps the previous record in mLastSignInfo and saves
 * today's record before Start runs InitSignIn. The player opens boxes through OnRewardsClick,
 * which spends CanOpenCount; when it reaches zero, the setter greys out the unopened boxes, and a
 * reward video adds one more open. The finish and all-rewards buttons open every remaining box
 * through OpenAllBox. IsPlayingOpenBoxDic marks boxes still animating or paying out, and Update
 * hides the close button until none are.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TORVILOR;
using UnityEngine;

public class SignInManager : MonoBehaviour
{
	public delegate void OnCloseSignIn();

	protected OnCloseSignIn onCloseSignIn;
	protected SignInfo mLastSignInfo;
	protected RewardsContainer mRewardsContainer;

	protected UIButton closeBtn;
	protected UIButton moreRewardsBtn;
	protected UIButton finishBtn;
	protected UIButton allRewardsBtn;
	protected GameObject mSignScene;
	protected LabelAdapter mNoticeLab;

	protected RandomIdleController mRandomIdleController;
	protected AnimatorEntity OldAnimatorEntity;

	/// <summary>
	/// True on the record with mTimes 4 or when ads are reported removed; in that mode all opens
	/// are granted at once and no video is offered.
	/// </summary>
	protected bool noNeedWatchVideo;

	protected bool canWatchVideo;
	protected bool finish;

	protected int OpenedCount;

	protected bool FinishBtnClicked;
	protected bool AllRewardsBtnClicked;
	protected bool needRewards = true;

	/// <summary>
	/// Keyed by box tag; true from the click until the reward is delivered, read by IsPlayingAni.
	/// </summary>
	protected Dictionary<int, bool> IsPlayingOpenBoxDic;

	protected int boxIndex;

	protected bool HasBoxSoundPlayed;

	/// <summary>
	/// Starts at 1 and is never driven below zero, because OnRewardsClick only decrements while it
	/// is positive.
	/// </summary>
	protected int mCanOpenCount = 1;

	protected int CanOpenCount
	{
		get { return mCanOpenCount; }
		// Every assignment, including ++ and --, refreshes the box masks through SetAsh, so the
		// grey state always follows the count.
		set
		{
			mCanOpenCount = value;
			SetAsh(mCanOpenCount == 0);
		}
	}

	protected string[] RandomIdleArr = new string[] { "aniIdle01", "aniSide" };
	protected bool isOpened = true;

	private void Start()
	{
		InitSignIn();
	}

	private void Update()
	{
		if (!noNeedWatchVideo && !finish)
		{
			// The video button appears only once free opens are used up (canWatchVideo is set by
			// SetAsh), fewer than 8 boxes are open and a video is ready.
			moreRewardsBtn.gameObject.SetActive(canWatchVideo && OpenedCount < 8 && GameUtils.IsGetFreeRewardVideoReady());
		}
		closeBtn.gameObject.SetActive(mCanOpenCount == 0 && !IsPlayingAni());
		finishBtn.gameObject.SetActive(!noNeedWatchVideo && mCanOpenCount == 0 && OpenedCount < 8 && !FinishBtnClicked);
	}

	protected void InitSignIn()
	{
		GameObject uiRoot = GameObject.Find("UI Root");
		uiRoot.transform.localPosition = Vector3.left * 900;
		Camera mGetRewardsCamera = WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "Camera").GetComponent<Camera>();
		mGetRewardsCamera.farClipPlane = 5;
		mGetRewardsCamera.transform.localPosition = Vector3.back * 1000;

		transform.localPosition = Vector3.forward * 450;

		IsPlayingOpenBoxDic = new Dictionary<int, bool>();

		PlayerCoins.CreateCoinsLabel();

		mNoticeLab = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "NoticeLab").GetComponent<LabelAdapter>();
		mSignScene = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "SignInScene");

		mRewardsContainer = new RewardsContainer();
		mRewardsContainer.OnClick += OnRewardsClick;
		mRewardsContainer.InitRewards(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "RewardsContainer"));
		// The rewards container must be initialised first, because setting CanOpenCount below runs
		// SetAsh, which reads mRewardsContainer.mTagList.
		InitSignDays(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "SignDaysContaiter"));

		closeBtn = WJUtils.FindComponent<UIButton>(gameObject, "CloseBtn");
		closeBtn.onClick.Add(new EventDelegate(CloseSignInBtn));

		moreRewardsBtn = WJUtils.FindComponent<UIButton>(gameObject, "MoreRewardsBtn");
		moreRewardsBtn.GetComponentInChildren<UILabel>().text = StringsTemplate.Tem("SignMoreRewardsBtn").text;
		moreRewardsBtn.onClick.Add(new EventDelegate(MoreRewardsBtn));

		finishBtn = WJUtils.FindComponent<UIButton>(gameObject, "FinishBtn");
		finishBtn.GetComponentInChildren<UILabel>().text = StringsTemplate.Tem("SignFinishBtn").text;
		finishBtn.onClick.Add(new EventDelegate(FinishBtn));

		allRewardsBtn = WJUtils.FindComponent<UIButton>(gameObject, "AllRewardsBtn");
		allRewardsBtn.GetComponentInChildren<UILabel>().text = StringsTemplate.Tem("SignAllRewardsBtn").text;
		allRewardsBtn.onClick.Add(new EventDelegate(AllRewardsBtn));

		WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Title_Gift").GetComponentInChildren<UILabel>().text = StringsTemplate.Tem("SignTitle").text;

		closeBtn.gameObject.SetActive(false);
		var tAdsRemoved = false;
		// Common.IsAdsRemoved is only consulted while GameUtils reports that ads are not removed.
		if (!GameUtils.IsAdsRemoved())
		{
			tAdsRemoved = Common.IsAdsRemoved();
		}

		noNeedWatchVideo = mLastSignInfo.mTimes == 4 || tAdsRemoved;

		if (noNeedWatchVideo)
		{
			moreRewardsBtn.gameObject.SetActive(false);
			finishBtn.gameObject.SetActive(false);
			// Eight opens in advance; this assignment also runs SetAsh(false), leaving every
			// unopened box clickable.
			CanOpenCount = 8;
		}
		else
		{
			allRewardsBtn.gameObject.SetActive(false);
		}

		InitHorse();
	}

	protected void InitSignDays(GameObject SignDaysParent)
	{
		var tTimes = mLastSignInfo.mTimes;

		// Days with index up to mTimes show as signed, and the day equal to mTimes (below 4) gets
		// the current-day markers; for mTimes 1, day_0 is signed, day_1 is current, and day_2 and
		// day_3 are unsigned.
		for (var i = 0; i < 4; i++)
		{
			var theDayObj = SignDaysParent.transform.Find("day_" + i);
			if (i <= tTimes)
			{
				theDayObj.Find("Signed_No").gameObject.SetActive(false);
				WJUtils.FindGameObjectByNameInAllChildren(theDayObj.gameObject, "arrow_No").SetActive(false);
				if (tTimes < 4 && i == tTimes)
				{
					WJUtils.FindGameObjectByNameInAllChildren(theDayObj.gameObject, "signLogo").SetActive(false);
					WJUtils.FindGameObjectByNameInAllChildren(theDayObj.gameObject, "arrow_No").SetActive(true);
					WJUtils.FindGameObjectByNameInAllChildren(theDayObj.gameObject, "arrow_Yes").SetActive(false);
				}
			}
			else
			{
				theDayObj.Find("Signed_Yes").gameObject.SetActive(false);
				WJUtils.FindGameObjectByNameInAllChildren(theDayObj.gameObject, "arrow_Yes").SetActive(false);
			}
			theDayObj.Find("dayLab").GetComponent<UILabel>().text = StringsTemplate.Tem("SignDays_0" + (i + 1)).text;
		}

		WJUtils.FindGameObjectByNameInAllChildren(gameObject, "AllBoxLab").GetComponent<UILabel>().text = StringsTemplate.Tem("SignOpenAllNotice").text;
		WJUtils.FindGameObjectByNameInAllChildren(gameObject, "day5").GetComponent<UILabel>().text = StringsTemplate.Tem("SignDays_05").text;
	}

	protected void InitHorse()
	{
		var tGameObj = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Signhorse");
		tGameObj.AddComponent<HorseRole>();
		var springs = tGameObj.GetComponentsInChildren<SpringSkeleton>();
		foreach (var item in springs)
		{
			item.SetScale(0.26041666f);
		}

		OldAnimatorEntity = tGameObj.AddComponent<AnimatorEntity>();
		mRandomIdleController = tGameObj.AddComponent<RandomIdleController>();
		mRandomIdleController.isEnable = true;

		// Each trigger plays one of the two idle clips at random and re-arms the controller;
		// Random.Range(5, 8) on ints yields 5, 6 or 7, giving an interval of 10, 12 or 14.
		mRandomIdleController.OnTrigger = () =>
		{
			OldAnimatorEntity.PlayAnimation(RandomIdleArr[UnityEngine.Random.Range(0, RandomIdleArr.Length)]);
			mRandomIdleController.isEnable = true;
			mRandomIdleController.intervalTime = UnityEngine.Random.Range(5, 8) * 2;
		};
	}

	public static SignInManager CreateSignInUI(OnCloseSignIn callBack = null)
	{
		var tSignInfo = GetSignInfo();
		// An equal date means today's record is already saved, so no screen is built and callers
		// must handle null.
		if (tSignInfo.mDate == DateTime.Today)
		{
			return null;
		}
		var theGameObj = WJUtils.InstantiatePrefab("UI/Utils/SignIn", GameObject.Find("Screen_Center"));
		var sM = theGameObj.AddComponent<SignInManager>();

		sM.mLastSignInfo = tSignInfo;

		// Saving happens before InitSignIn, but mLastSignInfo already holds the previous record,
		// so the UI still shows the streak as it stood before today.
		sM.ChangeDays();

		sM.onCloseSignIn = callBack;

		return sM;
	}

	public static SignInfo GetSignInfo()
	{
		var tSignInfo = GameProgressData.Instance.GetSignInfo();
		// The stored text is year/month/day, an underscore, then the streak count; malformed text
		// makes int.Parse or the indexing throw.
		var tStrArr = tSignInfo.Split('_');
		var tStrArr2 = tStrArr[0].Split('/');
		var tYear = int.Parse(tStrArr2[0]);
		var tMonth = int.Parse(tStrArr2[1]);
		var tDay = int.Parse(tStrArr2[2]);
		var tDate = new DateTime(tYear, tMonth, tDay);
		// The count is kept only if the stored date is exactly yesterday; any older record yields
		// 0.
		return new SignInfo(tDate, tDate.AddDays(1) == DateTime.Today ? int.Parse(tStrArr[1]) : 0);
	}

	protected void CloseSignInBtn()
	{
		Common.PlaySoundEffect("Common:button");
		mSignScene.SetActive(false);
		if (onCloseSignIn != null)
		{
			onCloseSignIn();
		}
	}

	protected void MoreRewardsBtn()
	{
		Common.PlaySoundEffect("Common:button");
		// AddOpenCount runs as the completion callback of the reward video.
		GameUtils.PlayGetFreeRewardVideo("SignIn", AddOpenCount);
		WJUtils.UmengEvent("opengift");
	}

	protected void FinishBtn()
	{
		Common.PlaySoundEffect("Common:button");
		FinishBtnClicked = true;
		// With needRewards false, boxes opened from here on are revealed without paying out
		// anything.
		needRewards = false;
		finish = true;
		moreRewardsBtn.gameObject.SetActive(false);
		StartCoroutine(OpenAllBox());
	}

	protected void AllRewardsBtn()
	{
		Common.PlaySoundEffect("Common:button");
		allRewardsBtn.gameObject.SetActive(false);
		StartCoroutine(OpenAllBox());
	}

	protected bool IsPlayingAni()
	{
		foreach (var sender in IsPlayingOpenBoxDic)
		{
			if (sender.Value)
			{
				return true;
			}
		}
		return false;
	}

	protected void AddOpenCount()
	{
		CanOpenCount++;
		// After the increment the count is at least 1, so the notice switches to
		// ChoiceAnotherGift.
		mNoticeLab.Reset(CanOpenCount == 0 ? "ComeBackTomorrow" : "ChoiceAnotherGift");
	}

	protected bool OnRewardsClick(DragObject sender)
	{
		isOpened = true;
		// mTagList holds the tags of unopened boxes; a tag not found leaves isOpened true, and the
		// click does nothing.
		for (var i = 0; i < mRewardsContainer.mTagList.Count; i++)
		{
			if (mRewardsContainer.mTagList[i] == sender.Tag)
			{
				mRewardsContainer.mTagList.RemoveAt(i);
				isOpened = false;
				break;
			}
		}

		// OpenAllBox reads isOpened after each call to decide how long to wait before the next
		// box.
		if (isOpened)
		{
			return false;
		}

		if (!IsPlayingOpenBoxDic.ContainsKey(sender.Tag))
		{
			IsPlayingOpenBoxDic.Add(sender.Tag, true);
		}

		if (CanOpenCount > 0)
		{
			CanOpenCount--;
		}
		mNoticeLab.Reset(CanOpenCount == 0 ? "ComeBackTomorrow" : "ChoiceAnotherGift");

		var ani = sender.GetComponentInChildren<Animator>();
		ani.SetInteger("aniInt", 1);

		// The open sound plays at most once per half second, however many boxes open together;
		// SetBoxSoundState clears the flag.
		if (!HasBoxSoundPlayed)
		{
			HasBoxSoundPlayed = true;
			Common.PlaySoundEffect("Common:018");
			Invoke("SetBoxSoundState", .5f);
		}

		StartCoroutine(CloseAni(ani, sender));

		return false;
	}

	protected IEnumerator CloseAni(Animator ani, DragObject sender)
	{
		yield return new WaitForSeconds(1.2f);

		ani.gameObject.SetActive(false);

		var theKey = mRewardsContainer.IdKeyDic[sender.Tag];
		// Keys starting with Horse reveal RewardIcon_1 and all others RewardIcon_0; coin keys also
		// get their amount formatted with thousands separators, such as 1500 shown as 1,500 in an
		// English culture.
		var myUiSprite = sender.transform.Find("RewardIcon_" + (theKey.StartsWith("Horse") ? 1 : 0)).GetComponent<UISprite>();
		var isCoin = theKey.StartsWith("Coin");
		if (isCoin)
		{
			sender.transform.Find("RewardLab").GetComponent<UILabel>().text = string.Format("{0:N0}", SignRewardsTemplate.Tem(theKey).Number);
		}
		myUiSprite.spriteName = isCoin ? "Icon_Gold" : ScrollItemTemplate.Tem(theKey).Icon;
		myUiSprite.color = new Color(1, 1, 1, 1);

		OpenedCount++;

		if (needRewards)
		{
			var theRT = SignRewardsTemplate.Tem(theKey);
			// The playing flag for coin rewards clears only when the flying coins finish, while
			// food and newly bought dress items clear it at once.
			switch (theRT.Type)
			{
				case "Coin":
					FlyCoins.CreateCoins(sender.transform.position, PlayerCoins.Instance.coinsIconTF.position, theRT.Number, Vector3.one, PlayerCoins.Instance.gameObject,
						() =>
					{
						if (IsPlayingOpenBoxDic.ContainsKey(sender.Tag))
						{
							IsPlayingOpenBoxDic[sender.Tag] = false;
						}
					});
					break;

				case "Food":
					GameProgressData.Instance.ChangeFood(theRT.key, theRT.Number);
					if (IsPlayingOpenBoxDic.ContainsKey(sender.Tag))
					{
						IsPlayingOpenBoxDic[sender.Tag] = false;
					}
					break;

				case "Dress":
					// A dress item that is already owned pays out its CoinValue in coins instead.
					if (GameProgressData.Instance.IsPurchasedByCoin(theRT.key))
					{
						FlyCoins.CreateCoins(sender.transform.position, PlayerCoins.Instance.coinsIconTF.position, theRT.CoinValue, Vector3.one, PlayerCoins.Instance.gameObject,
							() =>
						{
							if (IsPlayingOpenBoxDic.ContainsKey(sender.Tag))
							{
								IsPlayingOpenBoxDic[sender.Tag] = false;
							}
						});
					}
					else
					{
						GameProgressData.Instance.PurchasedByCoin(theRT.key);
						if (IsPlayingOpenBoxDic.ContainsKey(sender.Tag))
						{
							IsPlayingOpenBoxDic[sender.Tag] = false;
						}
					}

					break;
			}
		}
		else
		{
			if (IsPlayingOpenBoxDic.ContainsKey(sender.Tag))
			{
				IsPlayingOpenBoxDic[sender.Tag] = false;
			}
		}
	}

	protected IEnumerator OpenAllBox()
	{
		var colls = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "RewardsContainer").GetComponentsInChildren<Collider>();
		foreach (Collider c in colls)
		{
			// Colliders are turned off so the player cannot click boxes while the automatic
			// opening runs.
			c.enabled = false;
		}
		var dragArr = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "RewardsContainer").GetComponentsInChildren<DragObject>();
		for (int i = 0; i < dragArr.Length; i++)
		{
			OnRewardsClick(dragArr[i]);
			// Waits half a second after each box it actually opened, and only one frame for boxes
			// that were already open.
			yield return (isOpened) ? null : new WaitForSeconds(.5f);
		}
		yield return new WaitForSeconds(4);
		CloseSignInBtn();
	}

	protected void SetAsh(bool isAshState)
	{
		// At zero remaining opens, unopened boxes get a 0.4 alpha black mask and lose their
		// colliders; otherwise the mask drops to 0.005 alpha and clicks are re-enabled.
		canWatchVideo = isAshState;
		var dragArr = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "RewardsContainer").GetComponentsInChildren<DragObject>();
		for (var i = 0; i < dragArr.Length; i++)
		{
			var isOpenState = true;
			for (var j = 0; j < mRewardsContainer.mTagList.Count; j++)
			{
				if (mRewardsContainer.mTagList[j] == dragArr[i].Tag)
				{
					isOpenState = false;
				}
			}

			if (!isOpenState)
			{
				dragArr[i].transform.Find("RewardMask").GetComponent<UISprite>().color = new Color(0, 0, 0, isAshState ? 0.4f : 0.005f);
				dragArr[i].GetComponent<Collider>().enabled = !isAshState;
			}
		}
	}

	protected void SetBoxSoundState()
	{
		HasBoxSoundPlayed = false;
	}

	protected void ChangeDays()
	{
		if (mLastSignInfo.mDate.AddDays(1) == DateTime.Today)
		{
			// The streak wraps after the fifth day: a stored count of 2 saves 3, and a count of 4
			// saves 0; a record from before yesterday restarts at 1.
			var dayInt = (mLastSignInfo.mTimes + 1) % 5;
			GameProgressData.Instance.SaveSignInfo(DateTime.Today.Year + "/" + DateTime.Today.Month + "/" + DateTime.Today.Day + "_" + dayInt);
		}
		else
		{
			GameProgressData.Instance.SaveSignInfo(DateTime.Today.Year + "/" + DateTime.Today.Month + "/" + DateTime.Today.Day + "_" + 1);
		}
	}
}
