/*
 * xUnit tests of PurchaseInappHandler: each test builds a GameObject carrying a ShopCoinController
 * and a handler, starts it, then taps a pack button by number. They check where the pack's coins
 * go: to a given callback, or to the shop when the callback is null.
 */
using System.Collections.Generic;
using OnePF;
using UnityEngine;
using Xunit;

// The scene as the start joins it; the handler's instance and the plugin's events are static, so each test
// leaves the handler disabled, its GameObject destroyed and the store unpaid.
public class PurchaseInappHandlerTests : System.IDisposable
{
	GameObject scene = new GameObject();
	ShopCoinController shop;
	PurchaseInappHandler handler;
	/// <summary>
	/// Collects each value the handler passes to the callback given as given.Add.
	/// </summary>
	List<int> given = new List<int>();

	public PurchaseInappHandlerTests()
	{
		shop = scene.AddComponent<ShopCoinController>();
		handler = scene.AddComponent<PurchaseInappHandler>();
		// Start is sent only once both components exist.
		scene.SendMessage("Start");
	}

	public void Dispose()
	{
		// The stub's Destroy only marks the object and its components, so OnDisable has to be sent
		// here.
		scene.SendMessage("OnDisable");
		Object.Destroy(scene);
		OpenIAB.storePays = false;
	}

	[Theory]
	[InlineData(0, 1000)]
	[InlineData(1, 3500)]
	[InlineData(2, 8000)]
	[InlineData(3, 13000)]
	[InlineData(4, 40000)]
	[InlineData(9, 40000)]
	public void PaidPackGivesItsCoinsToTheCallback(int button, int coins)
	{
		OpenIAB.storePays = true;
		handler.Purchase(given.Add, button);
		Assert.Equal(new[] { coins }, given);
		// When a callback is given, the shop's own coin count must stay at zero.
		Assert.Equal(0, shop.coin);
	}

	[Fact]
	public void WithoutCallbackTheShopGetsTheCoinsAndThePurchaseIsConsumed()
	{
		string consumed = null;
		System.Action<Purchase> onConsumed = p => consumed = p.Sku;
		OpenIABEventManager.consumePurchaseSucceededEvent += onConsumed;
		OpenIAB.storePays = true;
		handler.Purchase(null, 1);
		// The event is static, so the handler is removed right away to keep it from outliving this
		// test.
		OpenIABEventManager.consumePurchaseSucceededEvent -= onConsumed;
		Assert.Equal(3500, shop.coin);
		Assert.Equal("brainbox_product_gmp_299", consumed);
	}

	[Fact]
	public void UnpaidPurchaseGivesNoCoins()
	{
		// storePays is still false, so the stub reports the purchase as failed.
		handler.Purchase(given.Add, 0);
		Assert.Empty(given);
		Assert.Equal(0, shop.coin);
	}

	[Fact]
	public void SecondHandlerDestroysItsOwnGameObject()
	{
		GameObject second = new GameObject();
		second.AddComponent<PurchaseInappHandler>();
		second.SendMessage("Start");
		// The implicit bool of a destroyed GameObject is false.
		Assert.False(second);
		Assert.Same(handler, PurchaseInappHandler.mInstance);
	}

	[Fact]
	public void AfterOnDisablePaidPurchaseGivesNoCoins()
	{
		// Dispose sends OnDisable again later, so the handler gets it twice.
		scene.SendMessage("OnDisable");
		OpenIAB.storePays = true;
		handler.Purchase(given.Add, 0);
		Assert.Empty(given);
	}
}
