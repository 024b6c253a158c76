/*
 * Builds the home screen and drives its buttons. On awake it wires NGUI button handlers, shows the
 * current mute state on the sound button and sets up the princess, the horse and a Spine title
 * animation. On start it plays the home music, and once loading finishes it repeats a voice tip.
 * The store button is removed once a purchase is reported, either during setup or later through
 * the store callback, which is unsubscribed on destroy.
 */
using UnityEngine;

/// <summary>
/// 主页
/// </summary>
public class MainPage : PBase
{
	protected UISprite mSoundSpr;
	protected UIButton mSoundBtn;
	protected bool mIsPlayVideo;
	protected Spine.Unity.SkeletonAnimation mHomepageSkeleton;

	protected override void SuperAwake()
	{
		base.SuperAwake();
		InitHudEvents();
		// Must run after InitHudEvents, because that is where mSoundSpr and mSoundBtn are
		// assigned.
		ResetSoundDisplay();
		InitCharacter();
	}

	protected override void SuperStart()
	{
		base.SuperStart();
		WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("BGM:Homepage").Name, 1f);
	}

	protected override void OnFinishLoading()
	{
		base.OnFinishLoading();
		// The tip first plays after 0.5 seconds and then every 8 seconds. It is invoked by method
		// name, so renaming OnTipSound stops it without a compile error.
		InvokeRepeating("OnTipSound", 0.5f, 8f);
	}

	protected override void SuperDestroy()
	{
		base.SuperDestroy();
		WJSound2D.StopAllEffect();
		// This handler is only added when no purchase exists yet. Removing a handler that was
		// never added has no effect on a C# event, so this line is harmless either way.
		Store.OnStorePurchasedCallback -= OnStoreCallback;
	}

	protected override PageNumber GetPageNum()
	{
		return PageNumber.MainPage;
	}

	/// <summary>
	///  初始化显示面板上的按钮
	/// </summary>
	protected void InitHudEvents()
	{
		UIButton btn;
		// Each button below is looked up by name under "UI Root".
		GameObject root = GameObject.Find("UI Root");

		//家长引导页
		btn = WJUtils.FindComponent<UIButton>(root, "ForParents");
		// The normal sprite and the sprite currently shown both come from the same string entry.
		// This way the localized image appears at once and stays after the button changes state.
		btn.normalSprite = StringsTemplate.Tem("ForParents").text;
		btn.GetComponent<UISprite>().spriteName = StringsTemplate.Tem("ForParents").text;
		// EventDelegate binds the handler by its method name string, so that name must match the
		// method exactly.
		btn.onClick.Add(new EventDelegate(this, "OnClickForparents"));

		//声音
		btn = WJUtils.FindComponent<UIButton>(root, "Sound");
		btn.onClick.Add(new EventDelegate(this, "OnClickSound"));

		//内购
		btn = WJUtils.FindComponent<UIButton>(root, "Store");
		// If the purchase is already owned, the button is destroyed. Otherwise it opens the store
		// and listens for later purchases.
		if (Common.IsInAppPurchased()) {
			Destroy(btn.gameObject);
		} else {
			btn.onClick.Add(new EventDelegate(this, "OnClickStore"));
			Store.OnStorePurchasedCallback += OnStoreCallback;
		}

		//关于我们
		btn = WJUtils.FindComponent<UIButton>(root, "Info");
		btn.onClick.Add(new EventDelegate(this, "OnClickInfo"));

		//更多游戏
		btn = WJUtils.FindComponent<UIButton>(root, "MoreGame");
		btn.normalSprite = StringsTemplate.Tem("MoreGame").text;
		btn.GetComponent<UISprite>().spriteName = StringsTemplate.Tem("MoreGame").text;
		btn.onClick.Add(new EventDelegate(this, "OnClickMoreGame"));

		//获取声音按钮的精灵和按钮
		mSoundSpr = WJUtils.FindComponent<UISprite>(root, "Sound");
		mSoundBtn = WJUtils.FindComponent<UIButton>(root, "Sound");

		//开始游戏
		btn = WJUtils.FindComponent<UIButton>(root, "Play");
		btn.onClick.Add(new EventDelegate(this, "OnClickPlay"));

		//动画按钮
		btn = WJUtils.FindComponent<UIButton>(root, "TitleVideo");
		btn.onClick.Add(new EventDelegate(this, "OnClickTitleVideo"));
		btn.gameObject.SetActive(false);
	}

	/// <summary>
	/// 重置声音的显示状态
	/// </summary>
	protected void ResetSoundDisplay()
	{
		// When muted the sprite is "but_mic_c", otherwise "but_mic_o". The shown sprite is then
		// set to match.
		mSoundBtn.normalSprite = WJSound2D.Mute ? "but_mic_c" : "but_mic_o";
		mSoundSpr.spriteName = mSoundBtn.normalSprite;
	}

	/// <summary>
	/// 初始化角色
	/// </summary>
	protected void InitCharacter()
	{
		GameObject art = GameObject.Find("Art");

		//初始化公主
		GameObject princessObj =
			WJUtils.FindGameObjectByNameInAllChildren(art, "princess");
		// Adds a role component to the princess object. It then disables every SpringSkeleton
		// under her, and does the same for the horse below.
		princessObj.AddComponent<PrincessRole>();
		TORVILOR.SpringSkeleton[] springs =
			princessObj.GetComponentsInChildren<TORVILOR.SpringSkeleton>();
		for (int i = 0; i < springs.Length; i++)
			springs[i].SetEnable(false);

		//马
		GameObject horseObj =
			WJUtils.FindGameObjectByNameInAllChildren(art, "Horse");
		horseObj.AddComponent<HorseRole>();
		springs = horseObj.GetComponentsInChildren<TORVILOR.SpringSkeleton>();
		for (int i = 0; i < springs.Length; i++)
			springs[i].SetEnable(false);

		//初始化主页动画角色
		string path = "Spine/MainPage/" +
			StringsTemplate.Tem("HomepageTitle").text;
		mHomepageSkeleton = WJUtils.InstantiatePrefab(path, art).
			GetComponent<Spine.Unity.SkeletonAnimation>();
		// The title animation gets a fixed world position and is scaled to 0.8 on every axis.
		mHomepageSkeleton.transform.position = new Vector3(0.22f, 2.72f, 0);
		mHomepageSkeleton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
	}

	/// <summary>
	/// 家长引导
	/// </summary>
	protected void OnClickForparents()
	{
		WJUtils.ShowForParentDialog("20180209phrc",
			"http://studio.example/for_parents.html");
	}

	/// <summary>
	/// 点击声音按键
	/// </summary>
	protected void OnClickSound()
	{
		// Flips the global mute flag, then redraws the icon so it matches the new state.
		WJSound2D.Mute = !WJSound2D.Mute;
		ResetSoundDisplay();
	}

	/// <summary>
	/// 点击关于按钮
	/// </summary>
	protected void OnClickInfo()
	{
		InfoDialog.ShowDialog();
	}

	/// <summary>
	/// 点击内购按键
	/// </summary>
	protected void OnClickStore()
	{
		Store.ShowMainStore();
	}

	/// <summary>
	/// 点击更多游戏按钮
	/// </summary>
	protected void OnClickMoreGame()
	{
		WJUtils.UmengEvent("moregame");
		WJUtils.ShowMoreGameDialog("20180209phrc",
			"market://search?q=studiotech&c=apps");
	}

	/// <summary>
	/// 开始游戏
	/// </summary>
	protected void OnClickPlay()
	{
		// Stops the idle particle, then activates and plays the "playin" particle.
		GameObject particles = GameObject.Find("PlayParticlesRoot");
		WJUtils.FindGameObjectByName(particles, "playidle").
			  GetComponent<ParticleSystem>().Stop();
		GameObject particle = WJUtils.FindGameObjectByName(particles, "playin");
		particle.SetActive(true);
		particle.GetComponent<ParticleSystem>().Play();

		TweenScale tween = GameObject.Find("Play").GetComponent<TweenScale>();
		// Turns off the Play button's scale tween so it stops pulsing once it has been pressed.
		tween.enabled = false;
		// The scene change waits 1.5 seconds so the particle effect can be seen. It is called by
		// method name.
		Invoke("GotoMainScene", 1.5f);
	}

	protected void GotoMainScene()
	{
		// The main scene is opened by its page name and passes through "LoadingScene".
		GotoScene(PageNumber.MainScene.ToString(), "LoadingScene");
	}

	/// <summary>
	/// 播放动画
	/// </summary>
	protected void OnClickTitleVideo()
	{
		WJUtils.UmengEvent("animation");
		mIsPlayVideo = true;
		GotoScene(PageNumber.TitleVideo.ToString(), "LoadingScene");
	}

	/// <summary>
	/// 内购回调
	/// </summary>
	protected void OnStoreCallback()
	{
		// The button is destroyed only when Common reports the purchase as owned.
		if (Common.IsInAppPurchased()) {
			GameObject root = GameObject.Find("UI Root");
			UIButton btn = WJUtils.FindComponent<UIButton>(root, "Store");
			Destroy(btn.gameObject);
		}
	}

	/// <summary>
	/// 提示语音播放
	/// </summary>
	protected void OnTipSound()
	{
		Common.PlaySoundEffect("CG:010");
	}
}
