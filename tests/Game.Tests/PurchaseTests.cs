// Tests of the purchase checks (Common.Is*Purchased) over the billing stand-in, which answers
// unpaid.
using System.IO;
using Platform;
using Xunit;

public class PurchaseTests
{
    [Fact]
    public void PartsStayLockedOnTheStandInUntilATestMarksThemOwned()
    {
        UnityEngine.EngineLoop.SetDataFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        UnityEngine.EngineLoop.Restart();
        Assert.False(Common.IsInAppPurchased());
        Assert.False(Common.IsSpaPurchased());
        Assert.False(Common.IsPrincessDressPurchased());

        // One part bought opens that part only; everything needs "GetAll" or all six parts.
        NativePlatform.MarkOwned(StoreTemplate.Tem("Spa").IapId);
        Assert.True(Common.IsSpaPurchased());
        Assert.False(Common.IsTakePhotosPurchased());
        Assert.False(Common.IsInAppPurchased());

        NativePlatform.MarkOwned(StoreTemplate.Tem("GetAll").IapId);
        Assert.True(Common.IsInAppPurchased());
        Assert.True(Common.IsTakePhotosPurchased());
        Assert.True(Common.IsCleanHousePurchased());
        Assert.True(Common.IsHorseDressPurchased());
        Assert.True(Common.IsHorseFoodPurchased());
        Assert.True(Common.IsPrincessDressPurchased());
    }
}
