/*
 * Shows the player's coin total in a label capped at 99999 and animates changes. Update compares
 * the saved total with the label and with the last total seen, then tweens the number from the old
 * value to the new one over 1.5 seconds. The add button opens the coin store. When the store is
 * removed, it plays a reward video that grants 100 coins.
 */
using UnityEngine;
using DG.Tweening;
using System.Globalization;

public class PlayerCoins : MonoBehaviour
{
	static PlayerCoins _instance;
	UILabel coinsLab;
	UIButton addCoinsBtn;
	int tempCoins;
	int LastCoinsCount;
	Tween CoinsTween;
	public Transform coinsIconTF;

	/// <summary>
	/// Every write also refreshes the label, clamped to 99999 and grouped; for example, 12345 shows
	/// as "12,345" under en-US.
	/// </summary>
	int TempCoins
	{
		get{
			return tempCoins;
		}
		set{
			tempCoins = value;
			coinsLab.text = string.Format("{0:N0}", Mathf.Min (99999, tempCoins));
		}
	}

	void Start ()
	{
		coinsLab = WJUtils.FindGameObjectByNameInAllChildren (gameObject, "CoinsLab").GetComponent<UILabel> ();
		coinsIconTF = WJUtils.FindGameObjectByNameInAllChildren (gameObject, "coinsIcon").transform;
		addCoinsBtn = WJUtils.FindGameObjectByNameInAllChildren (gameObject, "AddCoins").GetComponent<UIButton> ();
		addCoinsBtn.onClick.Add (new EventDelegate (this, "OnClickAddCoins"));
		if (GameUtils.IsCoinsAdsRemoved () &&GameUtils.IsCoinsStoreRemoved ()) {
			addCoinsBtn.gameObject.SetActive (false);
		} else {
			addCoinsBtn.gameObject.SetActive (true);
		}
		// Records the current total so that no count-up plays on start.
		LastCoinsCount = Singleton<GameProgressData>.Instance.GetCoins ();
		UpdateCoinLab ();
	}

	void Update ()
	{
		// The displayed number is read back from the label with the separators of the culture that
		// wrote it, so the label must only ever hold values in that format.
		int curCoins = int.Parse (coinsLab.text, NumberStyles.AllowThousands, CultureInfo.CurrentCulture);
		int coins = Singleton<GameProgressData>.Instance.GetCoins ();
		// Once both the total and the label are at the cap, nothing on screen can change.
		if (coins >= 99999 && curCoins == 99999) {
			return;
		}
		// The LastCoinsCount check keeps a running tween from restarting every frame. For example,
		// with a last total of 100 and a new total of 250, the label counts from 100 to 250, and
		// OnComplete then sets the exact value.
		if (curCoins != coins && LastCoinsCount != coins) {
			TempCoins = Mathf.Min (99999, LastCoinsCount);
			LastCoinsCount = coins;
			CoinsTween.Kill (false);
			CoinsTween = DOTween.To (() => TempCoins, (temp) => {
				TempCoins = temp;
			}, Mathf.Min (99999, coins), 1.5f);
			CoinsTween.SetEase (Ease.Linear);
			CoinsTween.OnComplete (() => UpdateCoinLab ());
		}
	}

	/// <summary>
	/// Reuses an instance already in the scene if there is one; otherwise spawns the panel under
	/// Screen_TopLeft.
	/// </summary>
	public static PlayerCoins Instance {
		get {
            if (!_instance)
            {
                _instance = FindObjectOfType<PlayerCoins>();

                if (!_instance)
                {
					_instance = CreateCoinsLabel();
                }
            }
			
			return _instance;
		}
	}

	public static PlayerCoins CreateCoinsLabel()
	{
		if (!_instance) 
		{
			GameObject go = WJUtils.InstantiatePrefab("UI/Utils/CoinsPanel", GameObject.Find ("Screen_TopLeft"));
			go.transform.localPosition = new Vector3 (220, -2, 0);
			_instance = go.AddComponent<PlayerCoins> ();
		}
		return _instance;
	}

	public void UpdateCoinLab ()
	{
		coinsLab.text = string.Format("{0:N0}", Mathf.Min (99999, Singleton<GameProgressData>.Instance.GetCoins ()));
	}

	/// <summary>
	/// Opens the store first. A reward video plays only when the store is removed, ads are allowed
	/// and a video is ready.
	/// </summary>
	protected void OnClickAddCoins ()
	{
		if (!GameUtils.IsCoinsStoreRemoved ()) {
			CoinStore.ShowDialog ();
		} else {
			if (!GameUtils.IsCoinsAdsRemoved () && GameUtils.IsGetFreeRewardVideoReady ()) {
				GameUtils.PlayGetFreeRewardVideo ("AddCoins", OnGetFreeRewardVideoCallBack);
			}
		}
	}

	protected void OnGetFreeRewardVideoCallBack ()
	{
		Singleton<GameProgressData>.Instance.ChangeCoins (100);
	}

	void SetTempCoins (int temp)
	{
		TempCoins = temp;
	}
}
