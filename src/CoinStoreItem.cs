/*
 * Drives one button of the coin store. In Start it finds its parent CoinStore, caches its sprite,
 * price label and button, wires the click to a purchase and adds itself to the store's item list.
 * A click starts an in-app purchase for the StoreTemplate row named like this GameObject; the
 * callback grants coins for the two coin packages and hands the result to the store. OnDoRefresh
 * redraws the item from the same row and hides the price of anything already bought.
 */
using UnityEngine;

public class CoinStoreItem : DirtyObject
{
	protected UISprite mBackground;
	protected UILabel mPrice;
	protected UIButton mButton;

	public CoinStore TargetStore;
	
	private void Start()
	{
		TargetStore = NGUITools.FindInParents<CoinStore>(this.gameObject);
		
		mBackground = this.GetComponent<UISprite>();
		mPrice = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Price").GetComponent<UILabel>();
		mButton = this.GetComponent<UIButton>();
		mButton.onClick.Add(new EventDelegate(this, "OnClickBuy"));

		TargetStore.StoreItems.Add(this);
	}
	protected void OnClickBuy()
	{
		StoreTemplate temp = StoreTemplate.Tem(new object[] { gameObject.name });
		
		// The callback plays a sound and then grants coins by GameObject name: Package_0 adds 300,
		// Package_1 adds 1000, and other items add none. In every case the store then gets the
		// callback tag and value.
		WJUtils.InAppPurchase(9002, temp.IapId, delegate(int callbackTag, string callbackValue) { 
			Common.PlaySoundEffect("Common:013");
			
			switch (gameObject.name) {
			case "Package_0":{
				Common.PlaySoundEffect("Common:014");
				Singleton<GameProgressData>.Instance.ChangeCoins(300);
				break;
			}
			case "Package_1":{
				Common.PlaySoundEffect("Common:014");
				Singleton<GameProgressData>.Instance.ChangeCoins(1000);
				break;
			}
			}
			
			TargetStore.OnNotifyIapCallback(callbackTag, callbackValue);
		});
	}
	
	protected override void OnDoRefresh()
	{
		base.OnDoRefresh();

		// Looks the row up by GameObject name, as OnClickBuy does, so the name must be a
		// StoreTemplate key.
		StoreTemplate storeTemp = StoreTemplate.Tem (new object[]{ name });

		mBackground.spriteName = storeTemp.Icon;
		mBackground.MakePixelPerfect ();

		mButton.disabledSprite = storeTemp.Icon;
		mButton.normalSprite = storeTemp.Icon;
		mButton.hoverSprite = storeTemp.Icon;
		mButton.pressedSprite = storeTemp.Icon;
		
		bool purchased = false;
		// Each key has its own ownership check; an unknown key logs an error and counts as not
		// bought.
		if (storeTemp.key == "GetAll") {
			purchased = Common.IsInAppPurchased();
		}else if(storeTemp.key == "NoAds")
		{
			purchased = WJUtils.IsAdsRemoved();
		}else if(storeTemp.key == "Spa")
		{
			purchased = Common.IsSpaPurchased();
		}else if(storeTemp.key == "TakePhotos")
		{
			purchased = Common.IsTakePhotosPurchased();
		}else if(storeTemp.key == "CleanHouse")
		{
			purchased = Common.IsCleanHousePurchased();
		}else if(storeTemp.key == "HorseDress")
		{
			purchased = Common.IsHorseDressPurchased();
		}else if(storeTemp.key == "HorseFood")
		{
			purchased = Common.IsHorseFoodPurchased();
		}else if(storeTemp.key == "PrincessDress")
		{
			purchased = Common.IsPrincessDressPurchased();
		}else
		{
			Debug.LogError("商店项名字错误，不是一个商店项！！！");
		}
		
		Collider cider = this.gameObject.GetComponent<Collider>();
		// Bought items lose their collider so they take no clicks and show no price; the others
		// show the store price for their IapId.
		if (purchased) {
			cider.enabled = false;
			mPrice.gameObject.SetActive(false);
		} else {
			cider.enabled = true;
			mPrice.gameObject.SetActive(true);
			mPrice.text = Common.GetProductPriceByIapId(storeTemp.IapId);
		}
	}
}
