// Tests of a role's outfit written to and read back from role.plist.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test writes an outfit to an "export" folder under the persistent data path, clears the
/// saved outfit, and loads the folder into a second role of the same key.
/// </summary>
public class RolePlistTests
{
    [Fact]
    public void APrincessOutfitWrittenAsRolePlistIsPutOnByAnotherPrincessAndDeleted()
    {
        GameScene.Start();
        GameObject art = new GameObject("Art");
        PrincessRole painted = PrincessRole.Create("1001", art);
        painted.PutonDress("Hair", "Hair_05");
        painted.PutonDress("PrincessCoat", "Princess_coat_05");
        // The lipstick painting as SaveMakeUp leaves it in the data folder.
        Texture2D painting = new Texture2D(4, 4);
        painting.SetPixel(1, 2, Color.red);
        painting.Apply();
        // Saved before SaveRolePList so the painting is part of the export.
        GameUtils.SaveTextureToPersistent(painting, "lipstick");
        string export = Path.Combine(Application.persistentDataPath, "export");
        painted.SaveRolePList(export);

        // The saved outfit is cleared, so the other princess starts in the defaults.
        painted.ClearDressSave(painted.RoleKey);
        PrincessRole other = PrincessRole.Create("1001", art);
        Transform hair = other.transform.Find("Bip001/Bip001 Spine1/Bip001 Head/location_hair");
        Assert.Equal("hair_08", hair.GetChild(0).name);
        Assert.Null(other.transform.Find("Princess_coat_05"));

        other.LoadRolePList(export);
        // The loaded outfit is checked only after one tick.
        EngineLoop.Tick(0.02f);
        Assert.Equal("hair_05", hair.GetChild(0).name);
        Assert.NotNull(other.transform.Find("Princess_coat_05"));
        Texture2D lipstick = (Texture2D)other.transform.Find("lipstick").GetComponent<Renderer>().material.GetTexture("_MainTex");
        Assert.Equal(Color.red, lipstick.GetPixel(1, 2));
        // Only the lipstick mesh takes the saved painting; the eyeline texture must not have the
        // red pixel.
        Assert.NotEqual(Color.red, ((Texture2D)other.transform.Find("eyeline_R").GetComponent<Renderer>().material.GetTexture("_MainTex")).GetPixel(1, 2));

        other.DeleteRolePList(export);
        // Deleting removes the whole export folder.
        Assert.False(Directory.Exists(export));
    }

    [Fact]
    public void APrinceOutfitWrittenAsRolePlistIsPutOnByAnotherPrince()
    {
        GameScene.Start();
        GameObject art = new GameObject("Art");
        PrinceRole dressed = PrinceRole.Create("1002", art);
        dressed.PutonDress(PrinceRole.E_DressUpType.Hair_M, "Hair_M01");
        string export = Path.Combine(Application.persistentDataPath, "export");
        dressed.SaveRolePList(export);

        dressed.ClearDressSave(dressed.RoleKey);
        PrinceRole other = PrinceRole.Create("1002", art);
        Assert.NotNull(other.transform.Find("Prince_hair_01"));
        other.LoadRolePList(export);
        EngineLoop.Tick(0.02f);
        // Loading swaps the default hair for the exported one.
        Assert.Null(other.transform.Find("Prince_hair_01"));
        Assert.NotNull(other.transform.Find("hair_01"));
    }
}
