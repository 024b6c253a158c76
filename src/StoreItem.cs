/*
 * Drives one purchasable entry in a store screen, identified by its GameObject name, which must
 * match a StoreTemplate key. Start finds the enclosing Store, caches the UI parts, wires the click
 * to OnClickBuy and registers the item in the store's StoreItems list. OnClickBuy starts an in-app
 * purchase; its callback plays sounds, grants coins for GetAll and forwards the result to the
 * store. OnDoRefresh redraws the icon and switches between the price label and the purchased
 * marker.
 */
using UnityEngine;

public class StoreItem : DirtyObject
{
	protected UISprite mBackground;
	protected UILabel mPrice;
	protected UISprite mPurchased;

	protected UIButton mButton;

	public Store TargetStore;
	
	private void Start ()
	{
		TargetStore = NGUITools.FindInParents<Store>(gameObject);

		mBackground = GetComponent<UISprite>();
		mPrice = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Price").GetComponent<UILabel>();
		mPurchased = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Purchased").GetComponent<UISprite>();
		
		mButton = GetComponent<UIButton>();

		mButton.onClick.Add(new EventDelegate(this, "OnClickBuy"));
		TargetStore.StoreItems.Add(this);
	}
	
	protected void OnClickBuy()
	{
		StoreTemplate item = StoreTemplate.Tem(gameObject.name);
		// The callback does not check callbackTag or callbackValue itself; it passes both to the
		// store after playing the sounds.
		WJUtils.InAppPurchase(9002, item.IapId, delegate(int callbackTag, string callbackValue) {
			Common.PlaySoundEffect("Common:013");
			string iapName = gameObject.name;
			if (iapName == "GetAll")
			{
				Common.PlaySoundEffect("Common:015");
				Singleton<GameProgressData>.Instance.ChangeCoins(300);
			}
			else if (iapName == "NoAds")
			{
				Common.PlaySoundEffect("Common:014");
			}
			else if (iapName == "Spa")
			{
				Common.PlaySoundEffect("Common:014");
			}
			else if (iapName == "TakePhotos")
			{
				Common.PlaySoundEffect("Common:014");
			}
			else if (iapName == "CleanHouse")
			{
				Common.PlaySoundEffect("Common:014");
			}
			else if (iapName == "HorseDress")
			{
				Common.PlaySoundEffect("Common:014");
			}
			else if (iapName == "HorseFood")
			{
				Common.PlaySoundEffect("Common:014");
			}
			else if (iapName == "PrincessDress")
			{
				Common.PlaySoundEffect("Common:014");
			}
			TargetStore.OnNotifyIapCallback(callbackTag, callbackValue);
			
			WJUtils.UmengEvent("purchased", new string[] { iapName });
		});
	}

	protected override void OnDoRefresh()
	{
		base.OnDoRefresh();

		// Assumes a template exists for this name; a null result throws at item.Icon.
		StoreTemplate item = StoreTemplate.Tem(gameObject.name);
		mBackground.spriteName = item.Icon;
		mBackground.MakePixelPerfect();
		mButton.disabledSprite = item.Icon;
		mButton.normalSprite = item.Icon;
		mButton.hoverSprite = item.Icon;
		mButton.pressedSprite = item.Icon;
		
		bool isPurchased = false;
		// A key outside these eight logs an error and leaves isPurchased false, so the item shows
		// its price and stays clickable.
		switch(item.key)
		{
		case "GetAll":
			isPurchased = Common.IsInAppPurchased();
			break;
		case "NoAds":
			isPurchased = WJUtils.IsAdsRemoved();
			break;
		case "Spa":
			isPurchased = Common.IsSpaPurchased();
			break;
		case "TakePhotos":
			isPurchased = Common.IsTakePhotosPurchased();
			break;
		case "CleanHouse":
			isPurchased = Common.IsCleanHousePurchased();
			break;
		case "HorseDress":
			isPurchased = Common.IsHorseDressPurchased();
			break;
		case "HorseFood":
			isPurchased = Common.IsHorseFoodPurchased();
			break;
		case "PrincessDress":
			isPurchased = Common.IsPrincessDressPurchased();
			break;
		default:
			Debug.LogError("商店项名字错误，不是一个商店项！！！");
			break;
		}

		Collider collider = gameObject.GetComponent<Collider>();
		// A purchased item loses its collider so it can no longer be clicked, and its price label
		// is hidden.
		if (isPurchased)
		{
			collider.enabled = false;
			mPurchased.gameObject.SetActive(true);
			mPrice.gameObject.SetActive(false);
		}
		else
		{
			collider.enabled = true;
			mPurchased.gameObject.SetActive(false);
			mPrice.gameObject.SetActive(true);
			mPrice.text = Common.GetProductPriceByIapId(item.IapId);
		}
	}
}
