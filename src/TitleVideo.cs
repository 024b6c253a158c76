/*
 * Shows the title movie page. SuperAwake finds the skip button (made fully transparent), the movie
 * and the touch cover (made inactive). After loading, the movie, sound and music start and the
 * cover is activated, so each tap toggles the skip button's fade. Tapping skip, or the movie
 * finishing, runs OnSkipClick, which moves to the main scene through the loading scene.
 */
using UnityEngine;
using DG.Tweening;
using MMT;

public class TitleVideo : PBase
{
	protected MobileMovieTexture mMovie;

	protected DragObject mSkip;
	protected DragObject mEvenCover;
	protected GameObject mTVbox;

	protected bool mIsShowSkip = false;

	protected override void SuperAwake()
	{
		base.SuperAwake();

		AutoInitEventMask();

		InitSkipButton();
		InitMovie();
		InitEvenCover();
	}


	protected override void SuperStart()
	{
		base.SuperStart();
	}

	protected override void OnFinishLoading()
	{
		base.OnFinishLoading();

		mMovie.Play();

		Common.PlaySoundEffect("CG:001");
		WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("BGM:Homepage").Name, 1);
		mEvenCover.gameObject.SetActive(true);
	}

	protected override void SuperDestroy()
	{
		base.SuperDestroy();
		WJSound2D.StopAllEffect();
	}

	protected override PageNumber GetPageNum()
	{
		return PageNumber.TitleVideo;
	}

	protected void InitSkipButton()
	{
		mSkip = GameObject.Find("Skip").AddComponent<DragObject>();
		mSkip.OnClick += OnSkipClick;
		mSkip.TouchEffectRotationBy = Vector3.zero;
		mSkip.TouchEffectPositionBy = Vector3.zero;
		mSkip.CanDragMove = false;
		var tSkipBtnTE = mSkip.GetComponent<UISprite>();
		tSkipBtnTE.alpha = 0;
	}

	protected void InitMovie()
	{
		mMovie = GameObject.Find("MovieTexture").GetComponent<MobileMovieTexture>();
		mMovie.onFinished += OnMovieFinish;

		float theOffsetX = 0;
		// The TV object is scaled from the screen aspect ratio; for 1920x1080, the rate is 1.778 ×
		// 2 ≈ 3.556 wide and 3.556 × 0.6 ≈ 2.133 high.
		float theScaleRate = (float)Screen.width / Screen.height * 2;

		theOffsetX = 0.6f;

		mTVbox = GameObject.Find("TV");
		mTVbox.transform.localPosition = Vector3.zero;
		mTVbox.transform.localScale = new Vector3(theScaleRate, theScaleRate * theOffsetX, 1);
	}

	protected void InitEvenCover()
	{
		mEvenCover = GameObject.Find("EventCover").GetComponent<DragObject>();

		mEvenCover.OnTouchBegin += (sender) =>
		{
			if (mIsShowSkip)
			{
				HideSkip();
			}
			else
			{
				ShowSkip();
			}
			sender.RemoveEventFocus();
			return false;
		};

		// Kept inactive until OnFinishLoading, so taps before the movie starts cannot show the
		// skip button.
		mEvenCover.gameObject.SetActive(false);
	}

	protected void ShowSkip()
	{
		mIsShowSkip = true;
		var theUISprite = mSkip.GetComponent<UISprite>();
		// Killing tweens by the sprite id stops a half-finished fade, so rapid taps never leave
		// two tweens fighting over alpha.
		DOTween.Kill(theUISprite);
		DOTween.To(() => theUISprite.alpha, value => theUISprite.alpha = value, 1f, 0.15f).SetEase(Ease.Linear).SetId(theUISprite);
	}

	protected void HideSkip()
	{
		mIsShowSkip = false;
		var theUISprite = mSkip.GetComponent<UISprite>();
		DOTween.Kill(theUISprite);
		DOTween.To(() => theUISprite.alpha, value => theUISprite.alpha = value, 0f, 0.15f).SetEase(Ease.Linear).SetId(theUISprite);
	}

	protected bool OnSkipClick(DragObject sender)
	{
		// A null sender means the movie finished by itself, so no button sound plays.
		if (sender != null)
		{
			Common.PlaySoundEffect("Common:button");
		}
		WJUtils.UmengEvent("animationskip");

		HideSkip();
		mSkip.enabled = false;
		GotoScene(PageNumber.MainScene.ToString(), "LoadingScene");
		// Unity's bool conversion treats a destroyed object as false, and clearing the field keeps
		// a later call from destroying the cover again.
		if (mEvenCover)
		{
			Destroy(mEvenCover.gameObject);
		}
		mEvenCover = null;

		return false;
	}

	protected void OnMovieFinish(MobileMovieTexture sender)
	{
		OnSkipClick(null);
	}
}
