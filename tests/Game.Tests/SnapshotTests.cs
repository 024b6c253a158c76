// Tests of a page's photo button: the capture with its water mark, its view and the album.
using System.IO;
using System.Linq;
using Platform;
using UnityEngine;
using Xunit;

public class SnapshotTests
{
    [Fact]
    public void ThePhotoButtonCapturesTheScreenWithTheWaterMarkShowsItAndSavesItToTheAlbum()
    {
        TestPage page = TestPage.Build(PageNumber.P001);
        GameScene.Wait(0.2f);
        Assert.True(page.StartedFully);
        Assert.Null(GameObject.Find("UI Root/Snapshot/Box"));

        // The shot is taken half a second after the tap, with the banner hidden.
        GameScene.Tap(GameObject.Find("UI Root/Screen_TopLeft/GameMenu/Photo"));
        Assert.Null(GameObject.Find("UI Root/Snapshot/Box"));
        GameScene.Wait(0.6f);
        GameObject box = GameObject.Find("UI Root/Snapshot/Box");
        Texture2D shot = (Texture2D)box.transform.Find("Photo").GetComponent<Renderer>().material.mainTexture;
        Assert.Equal(1280, shot.width);
        Assert.Contains("UmengEvent(useCamera)", NativePlatform.Calls);
        Assert.Equal("HideBanner()", NativePlatform.Calls.Last(c => c.Contains("Banner")));
        Assert.Null(GameObject.Find("UI Root/Event Mask"));

        // The app's icon is stamped into the bottom right corner of the screen's picture.
        Assert.Equal(Color.white, shot.GetPixel(1279, 0));
        Assert.NotEqual(Color.white, shot.GetPixel(1263, 0));
        Assert.NotEqual(Color.white, shot.GetPixel(1279, 16));

        GameScene.Tap(box.transform.Find("Save").gameObject);
        Assert.Contains("SaveToAlbum(PrincessHorseClub, Photo1.png)", NativePlatform.Calls);
        Texture2D saved = new Texture2D(1, 1);
        Assert.True(saved.LoadImage(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "PrincessHorseClub", "Photo1.png"))));
        Assert.Equal(1280, saved.width);
        Assert.Equal(Color.white, saved.GetPixel(1279, 0));
        Assert.NotEqual(Color.white, saved.GetPixel(1263, 0));

        // Close hides the box, frees the picture and brings the banner back.
        GameScene.Tap(box.transform.Find("Close").gameObject);
        Assert.False(box.activeSelf);
        Assert.True(shot == null);
        Assert.StartsWith("ShowBanner", NativePlatform.Calls.Last(c => c.Contains("Banner")));
    }
}
