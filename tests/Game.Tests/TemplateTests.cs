// Tests of the game's tables: each sign-in reward and each scroll list row resolves to what it
// names.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class TemplateTests
{
    [Fact]
    public void EverySignInRewardIdResolvesThroughScrollItemTemplateToItsIcon()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        EngineLoop.SetDataFolder(folder);
        EngineLoop.Restart();
        GameObject boxes = new GameObject("RewardsContainer");
        for (int i = 0; i < 8; i++)
        {
            new GameObject("RewardsBox_" + i).transform.parent = boxes.transform;
        }
        RewardsContainer rewards = new RewardsContainer();
        rewards.InitRewards(boxes);

        Assert.Equal(8, rewards.mTagList.Count);
        foreach (KeyValuePair<int, string> idKey in rewards.IdKeyDic)
        {
            // Coins show the gold icon; a food or dress shows the icon of its scroll item.
            if (SignRewardsTemplate.Tem(idKey.Value).Type != "Coin")
            {
                ScrollItemTemplate item = ScrollItemTemplate.Tem(idKey.Value);
                Assert.NotNull(item);
                Assert.False(string.IsNullOrEmpty(item.Icon), idKey.Value);
            }
        }
    }

    [Fact]
    public void EveryScrollItemNamesAStoreProductAndTheDressThatItPutsOn()
    {
        foreach (ScrollItemTemplate item in ScrollItemTemplate.Lis())
        {
            // The lists read the product of every row, locked or not.
            Assert.NotNull(StoreTemplate.Tem(item.LockType));
            Assert.Equal(string.Empty, item.LevelCondition);
            // Where the coin store is shown a locked item is sold for coins; at no price it would be free.
            Assert.True(!item.IsLocked || item.Costed > 0, item.key);
            if (item.LockType == "PrincessDress" || item.LockType == "HorseDress" || item.LockType == "CleanHouse")
            {
                Assert.Equal(item.Type, DressupTemplate.Tem(item.key).Type);
            }
            if (item.LockType == "PrincessDress")
            {
                PrincessRole.ConversionDressUpToEnum(item.Type);
            }
            if (item.LockType == "HorseDress")
            {
                HorseRole.ConversionDressUpToEnum(item.Type);
            }
        }
    }
}
