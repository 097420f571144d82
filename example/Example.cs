#:project ../src/Assembly-CSharp.csproj
// The start: does Unity's part for one scene, then taps the coin-pack buttons whose numbers are given.
using UnityEngine;

GameObject shop = new GameObject();
shop.AddComponent<ShopCoinController>();
PurchaseInappHandler handler = shop.AddComponent<PurchaseInappHandler>();
shop.SendMessage("Start");
foreach (string button in args)
	handler.Purchase(null, int.Parse(button));
shop.SendMessage("OnDisable");
