/*
 * Component holding a coin count, which addCoin raises by the given value.
 */
using UnityEngine;

public class ShopCoinController : MonoBehaviour {

	public int coin = 0;

	public void addCoin(int value) {
		coin += value;
	}
}
