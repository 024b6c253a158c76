// Tests of the home page (MainPage).
using Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Builds the home page's scene by hand, drives it with GameScene's taps and waits, and checks the
/// page's objects, the sound player's mute flag and the calls NativePlatform records. BuildPage
/// must come first in each test, since it starts a fresh app and adds every object MainPage looks
/// up by name. Each test then waits ten frames (0.2 s) so the page can start before anything is
/// tapped. The Chinese test switches the texts' language through the nested Strings class and
/// restores English in a finally block.
/// </summary>
public class MainPageTests
{
    // The objects of the MainPage scene that its code looks up, and the page: the buttons under the
    // UI Root, the princess and the horse models under Art, and the Play button's particles.
    static MainPage BuildPage(string ownedProduct = null)
    {
        GameObject root = GameScene.Start();
        // The product is marked owned before MainPage is added, so the page already sees it as
        // bought when it starts; the store-button test depends on this order.
        if (ownedProduct != null)
        {
            NativePlatform.MarkOwned(ownedProduct);
        }
        string[] buttons = { "ForParents", "Sound", "Store", "Info", "MoreGame", "Play", "TitleVideo" };
        for (int i = 0; i < buttons.Length; i++)
        {
            // The buttons are spaced 180 units apart along y = -250, from ForParents at x = -540
            // to TitleVideo (i = 6) at x = 540; with 100 x 100 boxes none overlap, so each tap
            // hits only its own button.
            GameObject button = GameScene.AddBox(root, buttons[i], new Vector3(-540f + 180f * i, -250f, 0f));
            button.AddComponent<UISprite>();
            button.AddComponent<UIButton>();
        }
        // The Play test later expects this tween to be disabled once Play is tapped.
        GameObject.Find("UI Root/Play").AddComponent<TweenScale>();

        GameObject art = new GameObject("Art");
        AddModel(art, "princess", "princess");
        AddModel(art, "horse", "Horse");
        GameObject particles = new GameObject("PlayParticlesRoot");
        // playidle starts out playing and playin starts out inactive; tapping Play must reverse
        // them.
        GameScene.AddChild(particles, "playidle", Vector3.zero).AddComponent<ParticleSystem>().Play();
        GameScene.AddChild(particles, "playin", Vector3.zero).AddComponent<ParticleSystem>().gameObject.SetActive(false);

        return new GameObject("MainPage").AddComponent<MainPage>();
    }

    static void AddModel(GameObject parent, string model, string name)
    {
        // The models are real prefabs from Resources, renamed so they are found as Art/princess
        // and Art/Horse.
        GameObject go = (GameObject)Object.Instantiate(Resources.Load("Entities/Character/Prefab/" + model));
        go.name = name;
        go.transform.parent = parent.transform;
    }

    static GameObject Find(string name)
    {
        // Searches every child of UI Root by name, so buttons of dialogs that appear under the
        // root, such as the about box's, are found without knowing their full path.
        return WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), name);
    }

    [Fact]
    public void TheHomePagesButtonsKeepTheSoundOpenTheirDialogsAndPlayGoesToTheMap()
    {
        BuildPage();
        GameScene.Wait(0.2f);
        Assert.NotNull(GameObject.Find("Art/homepage"));
        Assert.NotNull(GameObject.Find("Art/princess").GetComponent<PrincessRole>());
        Assert.NotNull(GameObject.Find("Art/Horse").GetComponent<HorseRole>());
        Assert.False(Find("TitleVideo").activeSelf);

        // Sound off and on again, kept by the sound player.
        UISprite sound = Find("Sound").GetComponent<UISprite>();
        // but_mic_o is the sprite while sound is on and but_mic_c while it is muted; two taps must
        // leave both the sprite and the mute flag as they started.
        Assert.Equal("but_mic_o", sound.spriteName);
        GameScene.Tap(sound.gameObject);
        Assert.True(WJSound2D.Mute);
        Assert.Equal("but_mic_c", sound.spriteName);
        GameScene.Tap(sound.gameObject);
        Assert.False(WJSound2D.Mute);
        Assert.Equal("but_mic_o", sound.spriteName);

        GameScene.Tap(Find("ForParents"));
        GameScene.Tap(Find("MoreGame"));
        // NativePlatform.Calls holds each platform call as one string with its arguments, so these
        // are exact matches.
        Assert.Contains("ShowForParentDialog(20180209phrc, http://studio.example/for_parents.html)", NativePlatform.Calls);
        Assert.Contains("ShowMoreGameDialog(20180209phrc, market://search?q=studiotech&c=apps)", NativePlatform.Calls);

        // The about box: like us, mail and rate reach the phone; close takes it away.
        GameScene.Tap(Find("Info"));
        // Gives the about box time to appear before its buttons are tapped.
        GameScene.Wait(0.5f);
        InfoDialog info = Object.FindObjectOfType<InfoDialog>();
        GameScene.Tap(Find("ButtonFacebook"));
        GameScene.Tap(Find("ButtonEmail"));
        GameScene.Tap(Find("ButtonRate"));
        Assert.Contains("OpenURL(http://www.facebook.com/ExampleGameStudio)", NativePlatform.Calls);
        Assert.Contains(NativePlatform.Calls, c => c.StartsWith("SendEMail(contact@studio.example|Feedback"));
        Assert.Contains(NativePlatform.Calls, c => c.StartsWith("PromptForRating("));
        GameScene.Tap(Find("ButtonClose"));
        GameScene.Wait(0.4f);
        // Uses Unity's overloaded == so that a destroyed dialog compares equal to null;
        // Assert.Null would not see this.
        Assert.True(info == null);

        GameScene.Tap(Find("Store"));
        Assert.NotNull(Object.FindObjectOfType<Store>());
        Object.FindObjectOfType<Store>().Hide();
        // The store must be gone before Play is tapped, or it could catch the tap.
        GameScene.Wait(0.4f);

        // Play: the button's particles burst, and the map follows a moment later.
        GameScene.Tap(Find("Play"));
        Assert.False(GameObject.Find("PlayParticlesRoot/playidle").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(GameObject.Find("PlayParticlesRoot/playin").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(Find("Play").GetComponent<TweenScale>().enabled);
        // Loading is checked as not going on at 1.4 s and again at 1.7 s, and by then the active
        // scene must already be MainScene.
        GameScene.Wait(1.4f);
        Assert.False(LoadingScene.IsLoading);
        GameScene.Wait(0.3f);
        Assert.False(LoadingScene.IsLoading);
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheStoreButtonIsGoneOnceEverythingIsBought()
    {
        // Owning the GetAll product, whose id comes from the store template, makes the page remove
        // its Store button, so Find returns null.
        BuildPage(StoreTemplate.Tem("GetAll").IapId);
        GameScene.Wait(0.2f);
        Assert.Null(Find("Store"));
    }

    // The game's texts are read in the settings' language on first use; this reads them again.
    class Strings : StringsTemplate
    {
        public static void ReadIn(SystemLanguage language)
        {
            TORVILOR.SettingReader.ScriptableObject.Language = language;
            // Clearing msIsInit and msData, inherited from StringsTemplate, makes the next text
            // lookup read the texts again in the newly set language.
            msIsInit = false;
            msData.Clear();
        }
    }

    [Fact]
    public void InChineseTheHomePageOpensWithItsTitleAndAPagesPhotoIsStamped()
    {
        // Set before BuildPage so the home page shows the Chinese title art homepagecn in place of
        // homepage.
        Strings.ReadIn(SystemLanguage.Chinese);
        try
        {
            MainPage home = BuildPage();
            GameScene.Wait(0.2f);
            Assert.NotNull(GameObject.Find("Art/homepagecn"));
            // Left, as a scene change would, so that its store callback goes with it.
            Object.Destroy(home.gameObject);
            GameScene.Wait(0.1f);

            // Builds P001 in a new fresh app, with the language still set to Chinese.
            TestPage.Build(PageNumber.P001);
            GameScene.Wait(0.2f);
            GameScene.Tap(GameObject.Find("UI Root/Screen_TopLeft/GameMenu/Photo"));
            GameScene.Wait(0.6f);
            Texture2D shot = (Texture2D)GameObject.Find("UI Root/Snapshot/Box/Photo").GetComponent<Renderer>().material.mainTexture;
            // GetPixel counts from the bottom left, so (1279, 0) is the bottom-right corner on the
            // 1280-wide screen; the photo must be white there.
            Assert.Equal(Color.white, shot.GetPixel(1279, 0));
        }
        finally
        {
            // Restores English so that later tests, which compare English texts such as the tips'
            // labels, still pass.
            Strings.ReadIn(SystemLanguage.English);
        }
    }
}
