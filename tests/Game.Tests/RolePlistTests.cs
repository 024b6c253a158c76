using System.Collections.Generic;
using System.IO;
using defined.RoleManage;
using UnityEngine;
using Xunit;

public class RolePlistTests
{
    // A princess with the parts of her Awake that need no prefab: her dress slots, all empty, and
    // her paintable make-up layers.
    class Princess : PrincessRole
    {
        protected override void SuperAwake()
        {
            mCurrentDresses = new Dictionary<E_DressUpType, string>();
            for (int i = 1; i < (int)E_DressUpType.Count; i++)
            {
                mCurrentDresses.Add((E_DressUpType)i, string.Empty);
            }
            InitMakeUp();
        }
    }

    static Princess BuildPrincess()
    {
        GameObject princess = new GameObject("princess");
        foreach (string layer in new[] { "eyeline_R", "eyeline_L", "eyeshadow_R", "eyeshadow_L", "blusher_R", "blusher_L", "lipstick" })
        {
            GameObject go = new GameObject(layer);
            go.transform.parent = princess.transform;
            go.AddComponent<MeshRenderer>().material.SetTexture("_MainTex", new Texture2D(4, 4));
            go.AddComponent<XMCanvas>();
        }
        return princess.AddComponent<Princess>();
    }

    [Fact]
    public void AnOutfitWrittenAsRolePlistIsPutOnByAnotherPrincess()
    {
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        EngineLoop.SetDataFolder(folder);
        EngineLoop.Restart();
        Princess painted = BuildPrincess();
        // The lipstick painting as SaveMakeUp leaves it in the data folder.
        Texture2D painting = new Texture2D(4, 4);
        painting.SetPixel(1, 2, Color.red);
        painting.Apply();
        GameUtils.SaveTextureToPersistent(painting, "lipstick");
        string export = Path.Combine(folder, "export");
        painted.SaveRolePList(export);

        Princess other = BuildPrincess();
        other.LoadRolePList(export);
        Texture2D lipstick = (Texture2D)other.transform.Find("lipstick").GetComponent<Renderer>().material.GetTexture("_MainTex");
        Assert.Equal(Color.red, lipstick.GetPixel(1, 2));
        Texture2D eyeline = (Texture2D)other.transform.Find("eyeline_R").GetComponent<Renderer>().material.GetTexture("_MainTex");
        Assert.NotEqual(Color.red, eyeline.GetPixel(1, 2));
    }
}
