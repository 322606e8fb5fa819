/*
 * Buys a special item through the store and, once paid, records the purchase, grants that item's
 * effect and saves.
 */
using UnityEngine;

/// <summary>
/// スペシャルアイテムの課金。ストアに問い合わせて、支払われたらアイテムの効果を与える。
/// </summary>
public class AppPurchaseManager : SingletonMonoBehaviour<AppPurchaseManager> {

	/// <summary>
	/// index は ItemManager.SPECIAL_ITEM_ID の番号
	/// </summary>
	public void BuyItem(int index) {
		// Set while the store call is out; the callback clears it whether or not payment went
		// through.
		PopUpManager.IsConnectingShop = true;
		Store.Purchase(ItemManager.SPECIAL_ITEM_ID[index], paid => {
			PopUpManager.IsConnectingShop = false;
			// 支払われなければ何もしない。購入を頼んだダイアログ（倒産ダイアログなど）は開いたまま
			if (!paid) {
				return;
			}
			// Recorded for every paid index; an index outside 0 to 4 gets only this and the save.
			DataManager.PuchaseItem();
			switch (index) {
			case 0:
				DataManager.BuyStarterSet();
				break;
			case 1:
				DataManager.Buy400Boost();
				break;
			case 2:
				DataManager.Buy2000Boost();
				break;
			case 3:
				DataManager.BuyCamera();
				break;
			case 4:
				DataManager.BuyKSK();
				break;
			}
			DataManager.SaveData();
		});
	}

	/// <summary>
	/// 購入の復元をストアに頼む
	/// </summary>
	public void restoreItem() {
		Store.Restore(restored => {
			if (restored) {
				DataManager.PuchaseItem();
				DataManager.SaveData();
			}
		});
	}
}
