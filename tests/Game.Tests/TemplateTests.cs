// Tests of the game's tables: each scroll list row resolves to what it names.
using Xunit;

public class TemplateTests
{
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
