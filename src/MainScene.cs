/*
 * Runs the main hub scene: a scrolling row of eight animated buildings that open other scenes, a
 * princess and a horse that step through animations when tapped, and a coins package that travels
 * a spline from time to time. SuperStart calls Initialize, which finds scene objects by name, sets
 * building labels for the language, hides lock panels for bought items and subscribes to static
 * store events that SuperDestroy removes. OnFinishLoading then slides the grid in over 3 seconds.
 * Only when that slide ends is input unblocked and the survey, sign-in UI or tutorial shown. The
 * coins package cycles through SetCoinsPackageEnable, OnCoinsPackageStart, and then either the
 * spline-end callback or a tap that plays a reward video and grants coins.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using TORVILOR;
using Spine;
using Spine.Unity;
using UnityEngine;

public class MainScene : PMiniGame
{
	/// <summary>
	/// Delay in seconds that SetCoinsPackageEnable passes to Invoke before the coins package is
	/// started again.
	/// </summary>
	public float coinsPackageInterval = 60f;

	protected XMScrollview mSceneScrollview;

	protected Transform mScrollviewSubTransform;

	protected GameObject mArtRootEventMask;

	protected SplineMotion mCoinsPackageSplineMotion;

	protected List<Spline> mSplinePathList;

	protected List<SkeletonAnimation> mBuildingSkeletonList;

	protected SignInManager mSignInManager;

	/// <summary>
	/// Current "mainpagestate" value sent to the horse Animator; the tap handler cycles it through
	/// 1, 2, 3.
	/// </summary>
	protected int horseAnimationIndex;

	/// <summary>
	/// Current "mainpagestate" value sent to the princess Animator; the tap handler cycles it
	/// through 1 to 5.
	/// </summary>
	protected int princessAnimationIndex;

	/// <summary>
	/// Position where the coins package was tapped, converted into UI camera space; FlyCoins later
	/// uses it as the starting point of the coins.
	/// </summary>
	protected Vector3 mAddCoinsOrigin = Vector3.zero;

	private void Update()
	{
	}

	protected override void SuperAwake()
	{
		base.SuperAwake();
		PlayerCoins playerCoins = PlayerCoins.CreateCoinsLabel();
		Transform transform = WJUtils.FindGameObjectByNameInAllChildren(playerCoins.gameObject, "CoinsBackGroud").transform;
		// Only the label background's y changes, to -68; x and z are kept.
		transform.localPosition = new Vector3(transform.localPosition.x, -68f, transform.localPosition.z);
	}

	protected override void SuperStart()
	{
		base.SuperStart();
		Initialize();
	}

	protected override void OnFinishLoading()
	{
		base.OnFinishLoading();
		SetCoinsPackageEnable(true);
		InvokeRepeating("OnRandomMusic", 1f, 10f);
		// The rank dialog appears only when the race left a nonzero total that differs from the
		// saved one. For example, saved 10 and race 25 shows RankDialog(10, 25) and then saves 25,
		// so the same change is not shown again.
		if (Singleton<GameProgressData>.Instance.g_RaceBonusPoints != 0)
		{
			int g_RaceBonusPoints = Singleton<GameProgressData>.Instance.g_RaceBonusPoints;
			if (g_RaceBonusPoints != Singleton<GameProgressData>.Instance.GetBonusPoints())
			{
				RankDialog.ShowDialog(Singleton<GameProgressData>.Instance.GetBonusPoints(), g_RaceBonusPoints);
				Singleton<GameProgressData>.Instance.SaveBonusPoints(g_RaceBonusPoints);
			}
		}
		// Initialize placed the grid at x -17, so this tween slides it to 17. Until it finishes,
		// the scroll spring stays off and the event mask blocks taps. Resetting the pull point
		// afterwards makes the spring rest at the new position rather than the old one.
		mScrollviewSubTransform.DOLocalMoveX(17f, 3f).SetEase(Ease.InOutCubic).onComplete = delegate
		{
			mSceneScrollview.springEnable = true;
			mSceneScrollview.ResetPullPoint();
			mArtRootEventMask.SetActive(false);
			// Skipped once this instance has created a sign-in UI, so a second one is never
			// created here.
			if (mSignInManager == null)
			{
				// On the first run the flag is cleared, the gender survey replaces the sign-in UI
				// and the race bonus state string is seeded.
				if (Singleton<GameProgressData>.Instance.IsFirstRunMainScene())
				{
					Singleton<GameProgressData>.Instance.DisenableFirstRunMainScene();
					GenderSurveyDialog.ShowDialog();
					string raceBonusPoints = "4|0,5|0,6|0";
					Singleton<GameProgressData>.Instance.SetRaceBonusPointsState(raceBonusPoints);
				}
				else
				{
					mSignInManager = SignInManager.CreateSignInUI(OnCloseSignIn);
				}
				// The mini-game tutorial takes priority; the race tutorial also registers
				// notifications and logs an analytics event.
				if (Singleton<GameProgressData>.Instance.IsFirstRunMiniGame())
				{
					MiniGameNewbieTutorial();
				}
				else if (Singleton<GameProgressData>.Instance.GetRaceNewbieTutorial())
				{
					RaceNewbieTutorial();
					WJUtils.UmengEvent("byNotification");
					WJUtils.RegisterNotification();
				}
			}
		};
	}

	protected override void OnExit()
	{
		base.OnExit();
	}

	protected override void SuperDestroy()
	{
		base.SuperDestroy();
		// Removes the handlers added in Initialize, so the static Store events no longer call into
		// this destroyed scene.
		Store.OnStorePurchasedCallback -= OnNotifyPurchased;
		Store.OnHide -= OnNotifyStoreHide;
	}

	protected override PageNumber GetPageNum()
	{
		return PageNumber.MainScene;
	}

	/// <summary>
	/// Rebuilds the popup menu on each call, destroying any earlier instance first so only one
	/// "GameMenu" exists.
	/// </summary>
	protected override void AutoInitLeftTopButton()
	{
		if (mGameMenu != null)
		{
			Destroy(mGameMenu);
		}
		mGameMenu = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load("UI/Common/Prefabs/PopupMenu") as GameObject);
		mGameMenu.name = "GameMenu";
		PopupMenu component = mGameMenu.GetComponent<PopupMenu>();
		component.OnClickTakePhoto += OnClickTakePhoto;
		component.OnClickGoHome += OnClickGoMainPage;
		component.OnMenuOpen += OnPopupMenuOpen;
		component.OnMenuClose += OnPopupMenuClose;
		// The localized "MoreGame" text is used as a sprite name, so both the sprite and the
		// button's normal state show the image for the current language.
		string text = StringsTemplate.Tem("MoreGame").text;
		UIButton component2 = WJUtils.FindGameObjectByNameInAllChildren(component.gameObject, "but_mgame").GetComponent<UIButton>();
		UISprite component3 = WJUtils.FindGameObjectByName(component2.gameObject, "but_mgame").GetComponent<UISprite>();
		component3.spriteName = text;
		component2.normalSprite = text;
	}

	protected void OnPopupMenuOpen()
	{
		// The coins label is hidden while the popup menu is open and shown again when it closes.
		PlayerCoins.Instance.gameObject.SetActive(false);
	}

	protected void OnPopupMenuClose()
	{
		PlayerCoins.Instance.gameObject.SetActive(true);
	}

	protected void OnClickGoMainPage()
	{
		GotoScene(PageNumber.MainPage.ToString(), "LoadingScene");
	}

	/// <summary>
	/// Passed to CreateSignInUI. When sign-in closes, it starts the pending tutorial with the same
	/// priority as OnFinishLoading.
	/// </summary>
	protected void OnCloseSignIn()
	{
		if (Singleton<GameProgressData>.Instance.IsFirstRunMiniGame())
		{
			MiniGameNewbieTutorial();
		}
		else if (Singleton<GameProgressData>.Instance.GetRaceNewbieTutorial())
		{
			RaceNewbieTutorial();
			WJUtils.UmengEvent("byNotification");
			WJUtils.RegisterNotification();
		}
	}

	protected void Initialize()
	{
		GameObject gameObject = GameObject.Find("UI Root");
		GameObject gameObject2 = GameObject.Find("Art");
		GameObject gameObject3 = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "RankBtn");
		// The handler is bound by the method name string, so renaming OnClickRankDialog silently
		// breaks the button.
		gameObject3.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickRankDialog"));
		mSceneScrollview = WJUtils.FindGameObjectByName(gameObject2, "XMScrollView").GetComponent<XMScrollview>();
		mSceneScrollview.springEnable = false;
		mScrollviewSubTransform = WJUtils.FindGameObjectByName(mSceneScrollview.gameObject, "lsv__Grid").transform;
		mScrollviewSubTransform.localPosition = new Vector3(-17f, mScrollviewSubTransform.localPosition.y, mScrollviewSubTransform.localPosition.z);
		mArtRootEventMask = WJUtils.FindGameObjectByNameInAllChildren(gameObject2, "Main_BackGround_EventMask");
		mArtRootEventMask.SetActive(true);
		mCoinsPackageSplineMotion = WJUtils.FindGameObjectByName(gameObject2, "CoinsPackage").GetComponent<SplineMotion>();
		mCoinsPackageSplineMotion.Reset();
		mCoinsPackageSplineMotion.onCallback += CoinsPackageSplineMotionEnd;
		mCoinsPackageSplineMotion.GetComponent<XMNGUIEventDelegate>().OnClick += OnCoinsPackageClick;
		mSplinePathList = new List<Spline>();
		// Exactly three paths are expected, named CoinsPackagePath_0 to _2, because
		// SetCoinsPackageEnable picks one with RandomInt(3).
		for (int i = 0; i < 3; i++)
		{
			Spline component = WJUtils.FindGameObjectByName(gameObject2, "CoinsPackagePath_" + i).GetComponent<Spline>();
			mSplinePathList.Add(component);
		}
		GameObject gameObject4 = WJUtils.FindGameObjectByNameInAllChildren(gameObject2, "BuildingRoot");
		mBuildingSkeletonList = new List<SkeletonAnimation>();
		// Buildings are named "001" to "008", so list index j holds building "00"+(j+1). Index 2
		// is "003", 6 is "007" and 7 is "008". Later code relies on these indices.
		for (int j = 0; j < 8; j++)
		{
			SkeletonAnimation component2 = WJUtils.FindGameObjectByName(gameObject4, "00" + (j + 1)).GetComponent<SkeletonAnimation>();
			component2.loop = true;
			component2.AnimationName = "aniIdle";
			XMNGUIEventDelegate component3 = component2.GetComponent<XMNGUIEventDelegate>();
			component3.OnClick += ClickBuildingCallBack;
			mBuildingSkeletonList.Add(component2);
			Material material = WJUtils.FindGameObjectByName(component2.gameObject, "SceneLabelName").GetComponent<Renderer>().material;
			string text = string.Empty;
			// Chinese uses the Chinese texture folder and every other language uses English. For
			// example, j = 0 loads SceneLabelName_d_01.
			text = ((TORVILOR.IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language != SystemLanguage.Chinese) ? ("Entities/MainScene/Texture/English/SceneLabelName_d_0" + (j + 1)) : ("Entities/MainScene/Texture/Chinese/SceneLabelName_d_0" + (j + 1)));
			material.SetTexture("_MainTex", Resources.Load<Texture>(text));
		}
		// At startup, lock panels are hidden without effects for items already bought;
		// OnNotifyStoreHide handles purchases made later.
		if (Common.IsSpaPurchased())
		{
			WJUtils.FindGameObjectByName(mBuildingSkeletonList[2].gameObject, "LockPanel").SetActive(false);
		}
		if (Common.IsTakePhotosPurchased())
		{
			WJUtils.FindGameObjectByName(mBuildingSkeletonList[4].gameObject, "LockPanel").SetActive(false);
		}
		if (Common.IsCleanHousePurchased())
		{
			WJUtils.FindGameObjectByName(mBuildingSkeletonList[7].gameObject, "LockPanel").SetActive(false);
		}
		Store.OnStorePurchasedCallback += OnNotifyPurchased;
		Store.OnHide += OnNotifyStoreHide;
		GameObject gameObject5 = WJUtils.FindGameObjectByNameInAllChildren(gameObject2, "princess");
		GameObject gameObject6 = WJUtils.FindGameObjectByNameInAllChildren(gameObject2, "Horse");
		SpringSkeleton[] componentsInChildren = gameObject5.GetComponentsInChildren<SpringSkeleton>();
		SpringSkeleton[] componentsInChildren2 = gameObject6.GetComponentsInChildren<SpringSkeleton>();
		for (int k = 0; k < componentsInChildren.Length; k++)
		{
			componentsInChildren[k].DynamicRatio = 0f;
		}
		for (int l = 0; l < componentsInChildren2.Length; l++)
		{
			componentsInChildren2[l].DynamicRatio = 0f;
		}
		gameObject5.GetComponent<XMNGUIEventDelegate>().OnClick += delegate(XMNGUIEventDelegate sender)
		{
			// Cycles 1→2→3→4→5→1; the first tap, from 0, gives 1.
			princessAnimationIndex = princessAnimationIndex % 5 + 1;
			sender.GetComponent<Animator>().SetInteger("mainpagestate", princessAnimationIndex);
		};
		gameObject6.GetComponent<XMNGUIEventDelegate>().OnClick += delegate(XMNGUIEventDelegate sender)
		{
			// Cycles 1→2→3→1 in the same way.
			horseAnimationIndex = horseAnimationIndex % 3 + 1;
			sender.GetComponent<Animator>().SetInteger("mainpagestate", horseAnimationIndex);
		};
	}

	protected void OnRandomMusic()
	{
		// Called by InvokeRepeating every 10 seconds, starting 1 second after loading finishes.
		Common.PlaySoundEffect("Home:001");
	}

	protected void MiniGameNewbieTutorial()
	{
		// Leaves only building index 1 ("002") tappable and also blocks the princess and horse, so
		// the finger and mask point at the single active target.
		for (int i = 0; i < 8; i++)
		{
			if (i != 1)
			{
				mBuildingSkeletonList[i].GetComponent<BoxCollider>().enabled = false;
			}
		}
		GameObject gameObject = GameObject.Find("Art");
		WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Mini_Finger").gameObject.SetActive(true);
		WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Main_BackGround_MiniMask").gameObject.SetActive(true);
		WJUtils.FindGameObjectByNameInAllChildren(gameObject, "princess").GetComponent<BoxCollider>().enabled = false;
		WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Horse").GetComponent<BoxCollider>().enabled = false;
	}

	protected void RaceNewbieTutorial()
	{
		// Same pattern as the mini-game tutorial, but building index 6 ("007"), which opens the
		// bonus dialog, is the only one left tappable.
		for (int i = 0; i < 8; i++)
		{
			if (i != 6)
			{
				mBuildingSkeletonList[i].GetComponent<BoxCollider>().enabled = false;
			}
		}
		GameObject gameObject = GameObject.Find("Art");
		WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Race_Finger").gameObject.SetActive(true);
		WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Main_BackGround_RaceMask").gameObject.SetActive(true);
		WJUtils.FindGameObjectByNameInAllChildren(gameObject, "princess").GetComponent<BoxCollider>().enabled = false;
		WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Horse").GetComponent<BoxCollider>().enabled = false;
	}

	protected void OnNotifyPurchased()
	{
	}

	/// <summary>
	/// Runs when the store closes. Each bought item whose lock panel is still visible is unlocked
	/// with a particle effect at the panel's position. The activeSelf check makes the effect play
	/// only the first time.
	/// </summary>
	protected void OnNotifyStoreHide()
	{
		if (Common.IsSpaPurchased())
		{
			GameObject gameObject = WJUtils.FindGameObjectByName(mBuildingSkeletonList[2].gameObject, "LockPanel");
			if (gameObject.activeSelf)
			{
				gameObject.SetActive(false);
				ParticleSystem particleSystem = Common.ShowParticles("Particles/communal/unlock_building", mBuildingSkeletonList[2].gameObject, false, false);
				particleSystem.transform.localPosition = gameObject.transform.localPosition;
			}
		}
		if (Common.IsTakePhotosPurchased())
		{
			GameObject gameObject2 = WJUtils.FindGameObjectByName(mBuildingSkeletonList[4].gameObject, "LockPanel");
			if (gameObject2.activeSelf)
			{
				gameObject2.SetActive(false);
				ParticleSystem particleSystem2 = Common.ShowParticles("Particles/communal/unlock_building", mBuildingSkeletonList[4].gameObject, false, false);
				particleSystem2.transform.localPosition = gameObject2.transform.localPosition;
			}
		}
		// This is the last check, so returning early here only skips the clean-house unlock.
		if (!Common.IsCleanHousePurchased())
		{
			return;
		}
		GameObject gameObject3 = WJUtils.FindGameObjectByName(mBuildingSkeletonList[7].gameObject, "LockPanel");
		if (gameObject3.activeSelf)
		{
			gameObject3.SetActive(false);
			ParticleSystem particleSystem3 = Common.ShowParticles("Particles/communal/unlock_building", mBuildingSkeletonList[7].gameObject, false, false);
			particleSystem3.transform.localPosition = gameObject3.transform.localPosition;
		}
	}

	protected void SetCoinsPackageEnable(bool _isEnable)
	{
		// Any pending start is cancelled first, so repeated calls never stack timers.
		CancelInvoke("OnCoinsPackageStart");
		if (_isEnable)
		{
			mCoinsPackageSplineMotion.spline = mSplinePathList[WJUtils.RandomInt(3)];
			Invoke("OnCoinsPackageStart", coinsPackageInterval);
		}
		else
		{
			// Disabling only turns off the tap collider; it does not stop a package that is
			// already moving.
			mCoinsPackageSplineMotion.GetComponent<BoxCollider>().enabled = false;
		}
	}

	protected void OnCoinsPackageStart()
	{
		// The package shows only when ads are not removed, a reward video is ready and no tutorial
		// is pending. Otherwise the method returns without showing it or scheduling another
		// attempt.
		if (!Common.IsAdsRemoved() && GameUtils.IsGetFreeRewardVideoReady() && !Singleton<GameProgressData>.Instance.IsFirstRunMiniGame() && !Singleton<GameProgressData>.Instance.GetRaceNewbieTutorial())
		{
			mCoinsPackageSplineMotion.gameObject.SetActive(true);
			mCoinsPackageSplineMotion.GetComponent<BoxCollider>().enabled = true;
			mCoinsPackageSplineMotion.isRun = true;
		}
	}

	protected void ClickBuildingCallBack(XMNGUIEventDelegate sender)
	{
		// The collider stays off during the 0.8-second feedback (0.15 + 0.15 + 0.5) to ignore
		// repeated taps. The callback turns it back on.
		sender.GetComponent<BoxCollider>().enabled = false;
		SkeletonAnimation component = sender.GetComponent<SkeletonAnimation>();
		component.loop = true;
		component.AnimationName = "aniClick";
		float x = component.transform.localScale.x;
		// DOScale with a float sets all three axes. For example, x = 2 shrinks the building to 1.5
		// and then restores it to 2.
		float b = x - 0.5f;
		Sequence sequence = DOTween.Sequence();
		sequence.Append(component.transform.DOScale(b, 0.15f));
		sequence.Append(component.transform.DOScale(x, 0.15f));
		sequence.AppendInterval(0.5f);
		sequence.AppendCallback(delegate
		{
			// The tapped GameObject's name, such as "003", becomes the building name.
			ClickBuilding(sender.name);
			sender.GetComponent<BoxCollider>().enabled = true;
		});
		Common.PlaySoundEffect("Particles:choice");
	}

	protected void ClickBuilding(string buildingName)
	{
		// "007" returns to idle and opens the bonus dialog in place. Any other name loads scene
		// "P" + name, so "003" goes to "P003" through LoadingScene.
		if (buildingName == "007")
		{
			SkeletonAnimation skeletonAnimation = mBuildingSkeletonList[6];
			skeletonAnimation.AnimationName = "aniIdle";
			BonusPointsDialog.ShowDialog(this);
		}
		else
		{
			GotoScene("P" + buildingName, "LoadingScene");
		}
	}

	protected void OnCoinsPackageClick(XMNGUIEventDelegate sender)
	{
		mCoinsPackageSplineMotion.Reset();
		mCoinsPackageSplineMotion.gameObject.SetActive(false);
		if (GameUtils.IsGetFreeRewardVideoReady())
		{
			// The tap position goes from the main camera's world space to screen space, then into
			// UI camera world space at the near clip plane, so the coins start where the package
			// was.
			Vector3 vector = Camera.main.WorldToScreenPoint(sender.transform.position);
			vector = UICamera.mainCamera.ScreenToWorldPoint(vector);
			vector.z = UICamera.mainCamera.nearClipPlane;
			mAddCoinsOrigin = vector;
			GameUtils.PlayGetFreeRewardVideo("CoinsGetFreeReward", CoinsGetFreeRewardCallBack);
		}
		else
		{
			// With no video ready, the package is rescheduled instead of paying out.
			SetCoinsPackageEnable(true);
		}
	}

	protected void CoinsPackageSplineMotionEnd(SplineMotion splineMotion)
	{
		mCoinsPackageSplineMotion.Reset();
		SetCoinsPackageEnable(true);
	}

	protected void CoinsGetFreeRewardCallBack()
	{
		// The finish runs 0.2 seconds after the video callback; cancelling first keeps repeated
		// callbacks down to a single payout.
		CancelInvoke("OnCoinsGetFreeRewardFinish");
		Invoke("OnCoinsGetFreeRewardFinish", 0.2f);
	}

	protected void OnCoinsGetFreeRewardFinish()
	{
		// The int overload of Random.Range excludes the upper bound, so the reward is 5 to 30
		// coins.
		int rewardCoins = UnityEngine.Random.Range(5, 31);
		FlyCoins.CreateCoins(mAddCoinsOrigin, PlayerCoins.Instance.coinsIconTF.position, rewardCoins);
		// The package is moved back to a fixed world start position before the next run is
		// scheduled.
		mCoinsPackageSplineMotion.gameObject.transform.position = new Vector3(-60f, 3.8f, 15f);
		SetCoinsPackageEnable(true);
		WJUtils.UmengEvent("opengold");
	}

	protected void OnClickRankDialog()
	{
		// Shows only the current bonus points, with no previous value to compare.
		RankDialog.ShowDialog(Singleton<GameProgressData>.Instance.GetBonusPoints());
	}
}
