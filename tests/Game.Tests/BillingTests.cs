using UnityEngine;
using User.Iab;

// The shop's purchase flow, joined as ShopForAndroid joins it: Start inits IabService, "Yes" calls
// BuyCurrentItem, Update runs IabService and hands the result to EndBoughtItem. The stand-in store answers
// unpaid, so the purchase ends cancelled and nothing is granted.
public class BillingTests
{
	[Fact]
	public void PurchaseEndsCancelledWithNothingGranted()
	{
		string serverUrl = EngineHost.ServerUrl;
		EngineHost.ServerUrl = "http://127.0.0.1:9";	// online (no request is made)
		var magic = SaveManager.magicPoint;
		var removeAds = SaveManager.GetItemCount(GL_ITEM_TYPE.REMOVE_ADS);
		GL_BOUGHT_TYPE shown = GL_BOUGHT_TYPE.MAX;

		IabService.Init();
		IabService.ClearResult();
		ItemShopPage page = new ItemShopPage(0, -1, 0f, 10f);
		page.boughtCallBackFunc = (index, useType) => shown = (GL_BOUGHT_TYPE)index;
		page.SelectItem(0);
		page.BuyCurrentItem("20240101000000000");
		for (int i = 0; i < 20 && IabService.GetResult() == IabService.IAP_RESULT.IAP_RESULT_NONE; i++) {
			IabService.IabUpdate();
		}

		IabService.IAP_RESULT result = IabService.GetResult();
		EngineHost.ServerUrl = serverUrl;
		Assert.Equal(IabService.IAP_RESULT.IAP_RESULT_CANCEL, result);
		page.EndBoughtItem(GL_BOUGHT_TYPE.CANCEL);
		Assert.Equal(GL_BOUGHT_TYPE.CANCEL, shown);
		Assert.Equal(magic, SaveManager.magicPoint);
		Assert.Equal(removeAds, SaveManager.GetItemCount(GL_ITEM_TYPE.REMOVE_ADS));
	}
}
