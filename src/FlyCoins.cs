using UnityEngine;
using DG.Tweening;

/// <summary>
/// Coins that fly between two UI points: from a reward to the coin counter, or from the counter to
/// an item bought with coins (0 coins). The coins are paid when the flight starts, so leaving the
/// page mid-flight loses none; the counter (PlayerCoins) then counts up to the new balance.
/// </summary>
public class FlyCoins
{
    public const int MinCoinSprites = 5;
    public const int MaxCoinSprites = 10;

    public static void CreateCoins(Vector3 from, Vector3 to, int coins)
    {
        CreateCoins(from, to, coins, Vector3.one, PlayerCoins.Instance.gameObject, null);
    }

    /// <summary>
    /// The flying coins are copies of the counter's coin icon, put under parent and scaled by
    /// scale; callback runs when the last one arrives.
    /// </summary>
    public static void CreateCoins(Vector3 from, Vector3 to, int coins, Vector3 scale, GameObject parent, ED_Void callback)
    {
        if (coins != 0)
        {
            Singleton<GameProgressData>.Instance.ChangeCoins(coins);
        }

        GameObject coinIcon = PlayerCoins.Instance.coinsIconTF.gameObject;
        // One coin sprite per coin, between 5 and 10 of them.
        int count = Mathf.Clamp(coins, MinCoinSprites, MaxCoinSprites);

        for (int i = 0; i < count; i++)
        {
            GameObject coin = NGUITools.AddChild(parent, coinIcon);
            coin.name = "FlyCoin";
            coin.transform.position = from;
            coin.transform.localScale = scale;

            bool isLast = i == count - 1;
            coin.transform.DOMove(to, 0.6f).SetDelay(i * 0.06f).SetEase(Ease.InOutSine).OnComplete(delegate ()
            {
                GameObject.Destroy(coin);

                if (isLast && callback != null)
                {
                    callback();
                }
            });
        }
    }
}
